// Stand-in for Unity's SceneManagement (UnityEngine.SceneManagement): scenes are builders that the host registers in Engine.Scenes; a load happens at the start of the next frame.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string m_name;
		public string name => m_name;
		public bool isLoaded => m_name != null;
		public bool IsValid() => m_name != null;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { m_name = Engine.s_scene };
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.QueueScene(sceneName, mode, null);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation { isDone = false, progress = 0f };
			return Engine.QueueScene(sceneName, mode, op) ? op : null;
		}
	}
}

namespace UnityEngine
{
	public static partial class Application
	{
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}
}
