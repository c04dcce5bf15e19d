/*
 * Serializable MultiDimensionalArray of PipeElement cells, sized by the constructor.
 */
using System;
using EduUtils.Common;
using EduUtils.Events;
using UnityEngine;

[System.Serializable]
public class PipeElementArray : MultiDimensionalArray<PipeElement> {
    public PipeElementArray(int size):base(size) {}
    
}
