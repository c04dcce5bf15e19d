using System.Collections.Generic;

namespace EduUtils.Common {
    public static class ArrayUtils {

        public static string ArrayToString<T>(T[] array) {
            return string.Join(", ", array);
        }

        // Shuffles in place.
        public static void randomize<T>(ref T[] array) {
            for (int i = array.Length - 1; i > 0; i--) {
                int j = UnityEngine.Random.Range(0, i + 1);
                T swap = array[i];
                array[i] = array[j];
                array[j] = swap;
            }
        }

        public static void randomizeList<T>(ref List<T> list) {
            for (int i = list.Count - 1; i > 0; i--) {
                int j = UnityEngine.Random.Range(0, i + 1);
                T swap = list[i];
                list[i] = list[j];
                list[j] = swap;
            }
        }
    }
}
