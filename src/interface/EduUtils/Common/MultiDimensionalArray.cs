/*
 * A serializable wrapper around one fixed-size array, used as a grid column by GridRepGenereic;
 * the indexer and Length read and write elements directly.
 */
using System;

namespace EduUtils.Common {
    [Serializable]
    public class MultiDimensionalArray<T> {
        public T[] elements;

        public MultiDimensionalArray(int size) {
            elements = new T[size];
        }

        public T this[int index] {
            get { return elements[index]; }
            set { elements[index] = value; }
        }

        public int Length {
            get { return elements.Length; }
        }
    }
}
