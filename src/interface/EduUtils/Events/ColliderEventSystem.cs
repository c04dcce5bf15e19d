/*
 * Re-raises Unity's 2D trigger-enter message as TriggerEntered, passing itself and the other
 * collider; with no subscriber nothing happens.
 */
using UnityEngine;

namespace EduUtils.Events {
    public class ColliderEventSystem : MonoBehaviour {
        public delegate void TriggerDelegate(ColliderEventSystem eventTarget, Collider2D other);

        public event TriggerDelegate TriggerEntered;

        void OnTriggerEnter2D(Collider2D other) {
            if (TriggerEntered != null)
                TriggerEntered(this, other);
        }
    }
}
