// Stand-in for Unity audio (AudioSource): it holds its settings and play state; no sound is made.
namespace UnityEngine
{
	public partial class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public bool loop;
		public float minDistance = 1f, maxDistance = 500f, spread, spatialBlend, dopplerLevel = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; time = 0f; }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { isPlaying = false; }
	}
}
