using UnityEngine;

namespace EduUtils.Visual {
    public static class Geom {

        // Pushes the object's Rigidbody2D along from -> to.
        public static void launchObj(GameObject obj, Vector3 from, Vector3 to, float force) {
            obj.GetComponent<Rigidbody2D>().AddForce((to - from).normalized * force);
        }
    }
}
