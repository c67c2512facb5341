// Stand-in for UnityEngine.SceneManagement and AsyncOperation (Unity scene loading; scenes are built by the start).

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get { return System.Array.IndexOf(SceneManager.BuildScenes, name); } }
	}

	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>The project's build settings: scene names by build index; the start fills it.</summary>
		public static string[] BuildScenes = new string[0];

		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName); }

		internal static void RaiseSceneLoaded()
		{
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}
	}
}
