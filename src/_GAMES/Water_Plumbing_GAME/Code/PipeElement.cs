/*
 * Grid cell holding one Pipe per shape. The pipes must be ordered like PipeElementType, because
 * activePipe indexes them by its value. Update, also in edit mode, shows only that pipe whenever
 * elementType changes.
 */
using EduUtils.Common;
using EduUtils.Events;
using UnityEngine;

using System.Security;
using EduUtils.GameUtil;

[ExecuteInEditMode]
public class PipeElement : MonoBehaviour {
    [SerializeField] public Pipe[] pipes;
      
    public Pipe activePipe {
        get { return pipes[(int)elementType]; }
    }
    
    public enum PipeElementType {
        STRAIT,
        CURVE,
        EDITOR
    }
    
    public PipeElementType elementType = PipeElementType.CURVE;
    private PipeElementType oldPipeType = PipeElementType.EDITOR;
    void Update() {
        if(elementType != oldPipeType) {
            oldPipeType = elementType;
            foreach(Pipe p in pipes) {
                p.gameObject.SetActive(false);
            }
            pipes[(int)elementType].gameObject.SetActive(true);
        }
    }
}
