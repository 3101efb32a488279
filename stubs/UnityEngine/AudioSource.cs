// Stand-in for Unity's AudioSource and ParticleSystem: no sound or particles drawn; a source is playing for its clip's length in scaled game time,
// a particle system (playing from its start) sends OnParticleCollision for the first collider along its forward.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		float m_Start = float.NaN, m_PausedAt = float.NaN, m_OneShotEnd;
		bool Started { get { return !float.IsNaN(m_Start); } }
		bool Paused { get { return !float.IsNaN(m_PausedAt); } }
		float Length { get { return clip ? clip.length : 0f; } }
		float Elapsed { get { return ((Paused ? m_PausedAt : Time.time) - m_Start) * Mathf.Abs(pitch); } }

		public bool isPlaying
		{
			get { return Started && !Paused && clip && (loop || Elapsed < Length) || Time.time < m_OneShotEnd; }
		}

		public float time
		{
			get { return !Started || Elapsed < 0 ? 0f : loop && Length > 0 ? Elapsed % Length : Mathf.Min(Elapsed, Length); }
			set { if (Started) m_Start = (Paused ? m_PausedAt : Time.time) - value / Mathf.Max(Mathf.Abs(pitch), 1e-6f); }
		}

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { m_Start = Time.time + delay; m_PausedAt = float.NaN; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip) m_OneShotEnd = Mathf.Max(m_OneShotEnd, Time.time + clip.length / Mathf.Max(Mathf.Abs(pitch), 1e-6f));
		}
		public void Stop() { m_Start = m_PausedAt = float.NaN; m_OneShotEnd = 0f; }
		public void Pause() { if (Started && !Paused) m_PausedAt = Time.time; }
		void OnDisable() { Stop(); }
		public void UnPause() { if (Paused) { m_Start += Time.time - m_PausedAt; m_PausedAt = float.NaN; } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Play() { isPlaying = true; }

		void Update()
		{
			RaycastHit hit;
			if (isPlaying && Physics.Raycast(new Ray(transform.position, transform.forward), out hit))
				gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		public void Stop() { isPlaying = false; }
	}
}
