/*
 * Wraps one AudioSource, reporting whether it plays and how long its clip is, and restarting
 * playback.
 */
using UnityEngine;

namespace EduUtils.Sound {
    public class AudibleSound {
        readonly AudioSource source;

        internal AudibleSound(AudioSource source) {
            this.source = source;
        }

        public bool isPlaying {
            get { return source != null && source.isPlaying; }
        }

        // In seconds.
        public float Length {
            // Needs a source with a clip assigned; isPlaying and Play instead tolerate a null
            // source.
            get { return source.clip.length; }
        }

        // Plays the sound again from the start.
        public void Play() {
            if (source == null)
                return;
            source.Stop();
            source.Play();
        }
    }
}
