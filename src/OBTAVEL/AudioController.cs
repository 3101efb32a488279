using UnityEngine;
using OBTAVEL.Audio;

namespace OBTAVEL {
	public enum StreamGroup {
		MUSIC,
		FX,
		VOICE
	}

	/// <summary>
	/// The game's sound calls over AudioControllerBase.
	/// </summary>
	public class AudioController : AudioControllerBase {
		public static PlayingSound PlaySound(string name, StreamGroup group = StreamGroup.FX) {
			return Play(name).Group(group).Start();
		}

		/// <summary>
		/// One of the names, picked at random.
		/// </summary>
		public static SoundBuilder PlayRandom(params string[] names) {
			return Play(names[Random.Range(0, names.Length)]);
		}
	}
}
