using UnityEngine;

namespace EduUtils.Visual {
    // The time to cover a distance at the speed of distance per time.
    public class TimeCalculator {
        readonly float distance, time;

        public TimeCalculator(float distance, float time) {
            this.distance = distance;
            this.time = time;
        }

        public float calcTime(float d) {
            return d * time / distance;
        }

        public float calcTime(Vector3 a, Vector3 b) {
            return calcTime(Vector3.Distance(a, b));
        }
    }
}
