/*
 * Pairs an audio clip with its volume layer and keeps the AudioSource that SoundManager.Play
 * creates for it at its first play.
 */
using UnityEngine;

namespace EduUtils.Sound {
    public class SoundClip {
        internal readonly AudioClip clip;
        internal readonly SoundManager.Layer layer;
        internal AudioSource source;

        internal SoundClip(AudioClip clip, SoundManager.Layer layer) {
            this.clip = clip;
            this.layer = layer;
        }
    }
}
