/*
 * Exposes the EDUCam that woke last as Instance and looks up its Camera on every access.
 */
using UnityEngine;

namespace EduUtils.Visual {
    public class EDUCam : MonoBehaviour {
        public static EDUCam Instance { get; private set; }

        public Camera attachedCamera {
            get { return GetComponent<Camera>(); }
        }

        void Awake() {
            Instance = this;
        }
    }
}
