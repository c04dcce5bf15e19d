/*
 * Joins array elements into comma-separated text and shuffles arrays or lists in place. Both
 * randomize methods hand the same object to one Fisher–Yates shuffle.
 */
using System.Collections.Generic;

namespace EduUtils.Common {
    public static class ArrayUtils {

        public static string ArrayToString<T>(T[] array) {
            return string.Join(", ", array);
        }

        public static void randomize<T>(ref T[] array) {
            shuffle(array);
        }

        public static void randomizeList<T>(ref List<T> list) {
            shuffle(list);
        }

        // Shuffles in place.
        static void shuffle<T>(IList<T> items) {
            for (int i = items.Count - 1; i > 0; i--) {
                // The int overload of Range excludes its upper bound, so j runs over 0..i and an
                // item may stay where it is.
                int j = UnityEngine.Random.Range(0, i + 1);
                T swap = items[i];
                items[i] = items[j];
                items[j] = swap;
            }
        }
    }
}
