using UnityEngine;
using EduUtils.Visual;

namespace EduUtils.Events {
    // Sends the mouse messages of its object to MouseEvent, with the T on the object (or the object itself) as target.
    public class GenericMouseEvent<T> : MonoBehaviour {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        T target {
            get { return typeof(T) == typeof(GameObject) ? (T)(object)gameObject : GetComponent<T>(); }
        }

        public void dispatchMouse(MouseEventType type) {
            if (MouseEvent != null)
                MouseEvent(target, type);
        }

        void OnMouseDown() {
            dispatchMouse(MouseEventType.DOWN);
        }

        void OnMouseUp() {
            dispatchMouse(MouseEventType.UP);
        }

        void OnMouseUpAsButton() {
            dispatchMouse(MouseEventType.CLICK);
        }
    }

    public class MouseEventSystem : GenericMouseEvent<GameObject> {
    }

    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence> {
    }
}
