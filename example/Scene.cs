// Small helpers the scene builders share: blank art (plain objects with a SpriteRenderer), colliders,
// AudioClips of a length, sequences, lives, effects, and an inactive root that keeps the prefabs.
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    static class Scene {
        public static Camera Camera(float x = 0, float y = 0) {
            GameObject go = Make("Main Camera", null, x, y);
            go.tag = "MainCamera";
            go.transform.position = new Vector3(x, y, -10);
            return go.AddComponent<Camera>();
        }

        public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
            GameObject go = new GameObject(name);
            go.AddComponent<SpriteRenderer>();
            if (parent != null)
                go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        // A clickable object: a box collider of w x h.
        public static GameObject Box(string name, Transform parent, float x, float y, float w = 1, float h = 1) {
            GameObject go = Make(name, parent, x, y);
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component {
            return Make(name, parent, x, y).AddComponent<T>();
        }

        public static AudioClip Clip(string name, float seconds = 0.5f) {
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        public static MultiDimensionalAudioclipArray Clips(params string[] names) {
            MultiDimensionalAudioclipArray clips = new MultiDimensionalAudioclipArray(names.Length);
            for (int i = 0; i < names.Length; i++)
                clips[i] = Clip(names[i]);
            return clips;
        }

        // An ObjectSequence whose children are named as given.
        public static ObjectSequence Sequence(string name, Transform parent, float x, float y, params string[] children) {
            GameObject go = Make(name, parent, x, y);
            foreach (string child in children)
                Make(child, go.transform);
            return go.AddComponent<ObjectSequence>();
        }

        public static LifeHUD Lives(float x = -7, float y = 4) {
            LifeHUD hud = Add<LifeHUD>("Lives", null, x, y);
            for (int i = 0; i < 3; i++)
                Make("Life" + (i + 1), hud.transform, i * 0.6f, 0);
            return hud;
        }

        // The inactive root that keeps the prefabs out of play.
        public static Transform Prefabs() {
            GameObject root = new GameObject("Prefabs");
            root.SetActive(false);
            return root.transform;
        }

        // A particle effect prefab (ParticleSystemCleaner or another ParticleSystemEvent) that lasts some seconds.
        public static T Effect<T>(string name, Transform prefabs, float seconds = 0.5f) where T : ParticleSystemEvent {
            GameObject go = Make(name, prefabs);
            go.AddComponent<ParticleSystem>().duration = seconds;
            return go.AddComponent<T>();
        }
    }
}
