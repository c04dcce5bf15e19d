using UnityEngine;

namespace EduUtils.Events {
    // Raises ParticleSystemDone once, when the ParticleSystem on its object is no longer alive.
    public class ParticleSystemEvent : MonoBehaviour {
        public delegate void ParticleSystemDelegate(ParticleSystemEvent target);

        public event ParticleSystemDelegate ParticleSystemDone;

        bool done;

        void Update() {
            if (done)
                return;
            ParticleSystem particles = GetComponent<ParticleSystem>();
            if (particles != null && particles.IsAlive())
                return;
            done = true;
            if (ParticleSystemDone != null)
                ParticleSystemDone(this);
            onDone();
        }

        // Called after the event was raised.
        protected virtual void onDone() {
        }
    }
}
