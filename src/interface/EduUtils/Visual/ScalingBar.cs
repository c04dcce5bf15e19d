/*
 * Reads and writes only the local x scale, keeping y and z as they are.
 */
using UnityEngine;

namespace EduUtils.Visual {
    // A bar filled from 0 to 1 by its x scale.
    public class ScalingBar : MonoBehaviour {

        public float precentage {
            get { return transform.localScale.x; }
            set {
                Vector3 scale = transform.localScale;
                scale.x = value;
                transform.localScale = scale;
            }
        }

        public static float calculatePrecentage(int done, int total) {
            // The cast makes the division floating-point, e.g. 3 of 4 gives 0.75; a total of 0
            // gives infinity or NaN, not an exception.
            return (float)done / total;
        }
    }
}
