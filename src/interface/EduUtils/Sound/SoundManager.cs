/*
 * Keeps one shared sound manager that owns a hidden GameObject and a table of named volume layers.
 * getInstance creates the manager on its first call, and again whenever its GameObject has been
 * destroyed. reset destroys that object and drops the instance. addSound ties a clip to a layer,
 * creating the layer on first use. Play reuses one AudioSource per SoundClip, so playing the same
 * clip again restarts it rather than adding a source.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound {
    public class SoundManager {
        static SoundManager instance;

        readonly GameObject holder;
        readonly Dictionary<string, Layer> layers = new Dictionary<string, Layer>();

        // A named group of sounds sharing one volume ("BACKGROUND", "SFX", "VOICE").
        public class Layer {
            public float Volume { get; set; } = 1f;
        }

        SoundManager() {
            holder = new GameObject("SoundManager");
            holder.hideFlags = HideFlags.HideInHierarchy;
        }

        public static SoundManager getInstance() {
            // Unity's == reports a destroyed GameObject as null, so a holder destroyed with the
            // scene yields a fresh manager rather than a dead one.
            if (instance == null || instance.holder == null)
                instance = new SoundManager();
            return instance;
        }

        public static void reset() {
            if (instance != null && instance.holder != null)
                UnityEngine.Object.Destroy(instance.holder);
            instance = null;
        }

        public Layer getLayerByName(string layerName) {
            Layer layer;
            if (!layers.TryGetValue(layerName, out layer)) {
                layer = new Layer();
                layers[layerName] = layer;
            }
            return layer;
        }

        public SoundClip addSound(AudioClip clip, string layerName) {
            return new SoundClip(clip, getLayerByName(layerName));
        }

        // Plays the clip through its own AudioSource, made at its first play, at its layer's volume.
        public AudibleSound Play(SoundClip sound) {
            if (sound.source == null)
                sound.source = holder.AddComponent<AudioSource>();
            AudioSource source = sound.source;
            source.clip = sound.clip;
            // The layer's volume is read at each Play, so a volume change reaches a clip only when
            // it is next played.
            source.volume = sound.layer.Volume;
            source.Play();
            return new AudibleSound(source);
        }
    }
}
