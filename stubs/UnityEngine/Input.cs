// Stand-in for Unity's input and camera (UnityEngine): the mouse and keys the host presses, GetAxisRaw from the
// arrow keys and W/S, and an orthographic camera on a fixed 1920x1080 screen.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode {
        D, S, W, UpArrow, DownArrow,
    }

    public static class Input {
        static readonly bool[] down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static float GetAxisRaw(string axisName) {
            // Only "Vertical" is known here, so "Horizontal" throws, whereas Unity's default input
            // settings also define a Horizontal axis.
            if (axisName == "Vertical")
                return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            throw new System.ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Axis(KeyCode a, KeyCode b) { return keys.Contains(a) || keys.Contains(b) ? 1f : 0f; }

        internal static void Press(int button) { down[button] = true; }
        internal static void Release(int button) { up[button] = true; }

        internal static void PressKey(KeyCode key) { keys.Add(key); }
        internal static void ReleaseKey(KeyCode key) { keys.Remove(key); }

        internal static void EndFrame() {
            for (int i = 0; i < 3; i++)
                down[i] = up[i] = false;
        }

        internal static void Reset() {
            EndFrame();
            keys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5f;

        // The enabled camera tagged MainCamera.
        public static Camera main {
            get {
                foreach (GameObject go in World.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy) {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                            return cam;
                    }
                return null;
            }
        }

        /// <summary>
        /// Here the aspect always follows the fixed screen size, whereas Unity lets a script set
        /// Camera.aspect.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Screen pixels (z: distance from the camera) to the world.
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        /// <summary>
        /// Only the camera's position is used, with an orthographic projection every time, whereas
        /// Unity also applies the camera's rotation and, for a perspective camera, its perspective.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position) {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x * 2 - 1) * orthographicSize * aspect, c.y + (position.y * 2 - 1) * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((position.y - c.y) / orthographicSize + 1) / 2 * Screen.height, position.z - c.z);
        }
    }
}
