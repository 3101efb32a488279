// Stand-in for Unity's AudioSource and ParticleSystem: no sound or particles drawn; a source is playing for its clip's length in scaled game time,
// a particle system (playing from its start) sends OnParticleCollision for the first collider along its forward.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }

		float m_Start = float.NaN;
		bool Started { get { return !float.IsNaN(m_Start); } }
		float Length { get { return clip ? clip.length : 0f; } }
		float Elapsed { get { return (Time.time - m_Start) * Mathf.Abs(pitch); } }

		public bool isPlaying
		{
			get { return Started && clip && Elapsed < Length; }
		}

		public float time
		{
			set { if (Started) m_Start = Time.time - value / Mathf.Max(Mathf.Abs(pitch), 1e-6f); }
		}

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { m_Start = Time.time + delay; }
		public void Stop() { m_Start = float.NaN; }
		void OnDisable() { Stop(); }
	}

	public class ParticleSystem : Component
	{
		void Update()
		{
			RaycastHit hit;
			if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit))
				gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
