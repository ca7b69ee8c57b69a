// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip; what plays is recorded in Host.Sounds.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;

		// Clips have no length here: a source plays until it is stopped.
		public bool isPlaying { get { return m_Playing; } }

		public void Play()
		{
			if (!Object.IsAlive(clip)) return;
			m_Playing = true;
			Host.Sounds.Add(clip.name);
		}

		public void Stop() { m_Playing = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (!Object.IsAlive(clip)) return;
			Host.Sounds.Add(clip.name);
		}

		internal override void OnCloned()
		{
			base.OnCloned();
			m_Playing = false;
		}
	}
}
