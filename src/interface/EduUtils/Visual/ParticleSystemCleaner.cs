using EduUtils.Events;

namespace EduUtils.Visual {
    // Destroys its object once its particles are done.
    public class ParticleSystemCleaner : ParticleSystemEvent {
        protected override void onDone() {
            Destroy(gameObject);
        }
    }
}
