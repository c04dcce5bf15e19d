/*
 * A serializable, fixed-length GameObject column, passing its size to the base array.
 */
using System;
using UnityEngine;
using EduUtils.Common;

namespace EduUtils.Visual {
    [Serializable]
    public class MultiDimensionalGameObjectArray : MultiDimensionalArray<GameObject> {
        public MultiDimensionalGameObjectArray(int size) : base(size) {}
    }
}
