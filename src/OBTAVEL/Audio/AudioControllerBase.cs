using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio {
	/// <summary>
	/// Plays sounds from Resources/Sounds/ on sources of a hidden agent, by group; a muted group
	/// keeps playing silently.
	/// </summary>
	[AddComponentMenu("")]
	public class AudioControllerBase : AgentObject<AudioControllerBase> {
		protected const string sounds_path = "Sounds/";
		private static readonly Dictionary<StreamGroup, SoundGroup> groups = new Dictionary<StreamGroup, SoundGroup>();
		private static readonly List<PlayingSound> sounds = new List<PlayingSound>();

		public static SoundBuilder Play(string name) {
			return new SoundBuilder(name);
		}

		public static SoundGroup GetGroup(StreamGroup group) {
			SoundGroup result;
			if (!groups.TryGetValue(group, out result)) groups[group] = result = new SoundGroup(group);
			return result;
		}

		/// <summary>
		/// Stops every sound of the group.
		/// </summary>
		public static void Release(StreamGroup group) {
			foreach (PlayingSound sound in sounds.ToArray()) {
				if (sound.group == group) sound.Stop(0f);
			}
		}

		internal static PlayingSound Start(string name, StreamGroup group, float volume) {
			sounds.RemoveAll(s => {
				if (s.IsPlaying()) return false;
				s.Stop(0f);
				return true;
			});
			AudioClip clip = Resources.Load<AudioClip>(sounds_path + name);
			if (!clip) {
				Debug.LogWarning("Sound " + name + " not found");
				return new PlayingSound(null, group);
			}
			CheckAgent();
			AudioSource source = agent.gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume * GetGroup(group).Volume;
			source.mute = GetGroup(group).IsMuted();
			source.Play();
			PlayingSound sound = new PlayingSound(source, group);
			sounds.Add(sound);
			return sound;
		}

		internal static void Mute(StreamGroup group, bool mute) {
			foreach (PlayingSound sound in sounds) {
				if (sound.group == group && sound.source) sound.source.mute = mute;
			}
		}

		internal static void Reset() {
			groups.Clear();
			sounds.Clear();
		}
	}

	/// <summary>
	/// A sound to play: set its group and volume, then Start it.
	/// </summary>
	public class SoundBuilder {
		private readonly string name;
		private StreamGroup group = StreamGroup.FX;
		private float volume = 1f;

		internal SoundBuilder(string name) {
			this.name = name;
		}

		public SoundBuilder Group(StreamGroup group) {
			this.group = group;
			return this;
		}

		public SoundBuilder Volume(float volume) {
			this.volume = volume;
			return this;
		}

		public PlayingSound Start() {
			return AudioControllerBase.Start(name, group, volume);
		}
	}

	public class PlayingSound {
		internal readonly AudioSource source;
		internal readonly StreamGroup group;

		internal PlayingSound(AudioSource source, StreamGroup group) {
			this.source = source;
			this.group = group;
		}

		public bool IsPlaying() {
			return source && source.isPlaying;
		}

		/// <summary>
		/// Stops at once, or lowers the volume to nothing over fade seconds of game time first.
		/// </summary>
		public void Stop(float fade) {
			if (!source) return;
			if (fade > 0f) {
				CoroutineHandler.Start(FadeOut(fade), false);
				return;
			}
			source.Stop();
			Object.Destroy(source);
		}

		private IEnumerator FadeOut(float fade) {
			float start = source.volume;
			for (float t = 0f; t < fade && source; t += Time.deltaTime) {
				source.volume = start * (1f - t / fade);
				yield return null;
			}
			Stop(0f);
		}
	}

	/// <summary>
	/// Mute and volume of a stream group; a saved mute is kept in PlayerPrefs.
	/// </summary>
	public class SoundGroup {
		private readonly StreamGroup group;
		private bool muted;

		public float Volume { get; private set; }

		internal SoundGroup(StreamGroup group) {
			this.group = group;
			muted = PlayerPrefs.GetInt("AudioMute" + group, 0) != 0;
			Volume = 1f;
		}

		public bool IsMuted() {
			return muted;
		}

		public void Mute(bool mute, bool save = true) {
			muted = mute;
			if (save) PlayerPrefs.SetInt("AudioMute" + group, mute ? 1 : 0);
			AudioControllerBase.Mute(group, mute);
		}
	}
}
