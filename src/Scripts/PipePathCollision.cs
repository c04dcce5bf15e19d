/*
 * Pairs a 2D box collider with the Pipe it belongs to.
 */
using UnityEngine;


public class PipePathCollision {

    public BoxCollider2D collider;
    public Pipe target;

    public PipePathCollision(BoxCollider2D collider, Pipe target) {
        this.collider = collider;
        this.target = target;
    }
}
