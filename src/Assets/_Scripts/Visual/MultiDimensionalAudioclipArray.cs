/*
 * A serializable two-level array of AudioClips built on MultiDimensionalArray.
 */
using UnityEngine;
using System;
using EduUtils.Common;

namespace EduUtils.Visual {
	[Serializable]
	public class MultiDimensionalAudioclipArray : MultiDimensionalArray<AudioClip> {
		public MultiDimensionalAudioclipArray(int size) : base(size) {}
	}
}
