/*
 * A serializable, fixed-length array of ObjectSequence components, sized by its constructor.
 */
using System;
using EduUtils.Common;

namespace EduUtils.Visual {
    [Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence> {
        public MultiDimensionalSpriteArray(int size) : base(size) {}
    }
}
