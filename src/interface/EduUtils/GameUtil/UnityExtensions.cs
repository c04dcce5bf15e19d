/*
 * Extension helpers: fetch a component or add one when it is missing, and read or set the world z
 * Euler angle used as the 2D rotation.
 */
using UnityEngine;

namespace EduUtils.GameUtil {
    public static class UnityExtensions {

        public static T GetOrAddComponent<T>(this GameObject obj) where T : Component {
            T found = obj.GetComponent<T>();
            return found != null ? found : obj.AddComponent<T>();
        }

        // The world rotation around z, in degrees; x and y are kept.
        public static void set2DRotation(this Transform transform, float angle) {
            Vector3 euler = transform.eulerAngles;
            euler.z = angle;
            transform.eulerAngles = euler;
        }

        public static float get2DRotation(this Transform transform) {
            // Unity returns Euler angles in 0..360, so setting -90 reads back as 270.
            return transform.eulerAngles.z;
        }
    }
}
