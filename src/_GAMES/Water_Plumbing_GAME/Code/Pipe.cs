/*
 * Models one pipe shape as pairs of end colliders, where each pair joins two ends that the water
 * passes between. A path tracer asks which end of this pipe overlaps a given collider, then asks
 * for the partner of that end to find where the water leaves.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine;

public class Pipe : MonoBehaviour {
    public ColliderPair[] colliders;
    
    [System.Serializable]
    public struct ColliderPair {
        public BoxCollider2D col1;
        public BoxCollider2D col2;
    }
    
    public bool interactive;
    public PipeElement parentElement;
    /// <summary>
    /// With isEndPipe the entrance is ignored and col1 of the first pair is returned, which is how
    /// the start and end stations expose their outlet. Otherwise it returns the partner of the
    /// entrance, or null when the entrance matches no end.
    /// </summary>
    public BoxCollider2D getExitCollider(BoxCollider2D entrance, bool isEndPipe = false) {
        if(isEndPipe) return colliders[0].col1;
        foreach (ColliderPair pair in colliders) {
            if (pair.col1 == entrance) return pair.col2;
            if (pair.col2 == entrance) return pair.col1;
        }
        return null;
    }
    
    /// <summary>
    /// Returns the first end, in array order, whose world bounds overlap toTest. Returns null when
    /// no end overlaps.
    /// </summary>
    public PipePathCollision getColision(BoxCollider2D toTest) {
        foreach (ColliderPair pair in colliders) {
            if (pair.col1 != null) {
                if (pair.col1.bounds.Intersects(toTest.bounds)) {
                    return new PipePathCollision(pair.col1, this);
                }
            }
            if (pair.col2 != null) {
                if (pair.col2.bounds.Intersects(toTest.bounds)) {
                    return new PipePathCollision(pair.col2, this);
                }
            }
        }
        return null;
    }
}
