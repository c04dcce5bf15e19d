/*
 * Grid of PipeElement cells stored in a PipeElementArray, also updated in edit mode.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Common;
using EduUtils.Events;

[ExecuteInEditMode]
public class PipeElementGrid : GridRepGenereic<PipeElement, PipeElementArray> {
    
}
