using UnityEngine;

namespace EduUtils.Events {
    public interface IMouseEventSystem {

        bool entered {
            get;
            set;
        }

        bool canProces {
            get;
        }

        void dispatchMouse(MouseEventType type);
    }

    public enum MouseEventType {
        CLICK,
        DOUBLE_CLICK,
		OVER,
        ENTER,
		DOWN,
		PRESSED,
		UP,
        EXIT,
        /// <summary>
        /// These aliases share the values of DOWN, UP and CLICK, so a switch cannot list an alias
        /// together with its target.
        /// </summary>
        MouseDown = DOWN, MOUSE_DOWN = DOWN, MOUSE_UP = UP, click = CLICK, MOUSE_CLICK = CLICK,
    }
		
	public enum KeyboardEventType {
		UP = 0,			// key has been released
		DOWN = 1, 		// key has been pressed down this frame
		PRESSED = 2,	// key is currently pressed down
	}
}
