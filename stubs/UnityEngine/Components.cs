// Stand-in for Unity's rendering, animation, particle and audio components (UnityEngine), headless:
// they keep the state the scripts set; particles and sounds last their time.
namespace UnityEngine.Rendering {
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine {
    public class Material : Object {}

    public class Renderer : Component {
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material;
        public bool receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }

    public class SpriteRenderer : Renderer {
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Renderer {
        Vector3[] positions = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Animator : Behaviour {
        // Not Unity's: the state last asked for by Play.
        public string playing { get; private set; }

        public void Play(string stateName, int layer = -1) { playing = stateName; }
    }

    // Plays for its duration from when its object becomes active.
    public class ParticleSystem : Component {
        public float duration = 1f;
        double startTime = double.NaN;

        internal override void Activated() { startTime = Time.now; }

        public bool IsAlive(bool withChildren = true) {
            return gameObject.activeInHierarchy && Time.now < startTime + duration;
        }
    }

    public class AudioClip : Object {
        int sampleCount, sampleRate;

        public float length { get { return sampleRate == 0 ? 0f : (float)sampleCount / sampleRate; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, sampleCount = lengthSamples, sampleRate = frequency };
        }
    }

    // Plays until its clip's length has passed.
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        double startTime = double.NaN;

        public void Play() { startTime = Time.now; }
        public void Stop() { startTime = double.NaN; }

        public bool isPlaying {
            get { return clip != null && gameObject.activeInHierarchy && Time.now < startTime + clip.length; }
        }
    }
}
