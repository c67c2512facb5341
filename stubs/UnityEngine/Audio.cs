// Stand-in for UnityEngine.AudioSource (Unity audio): it keeps its settings and whether it plays; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
