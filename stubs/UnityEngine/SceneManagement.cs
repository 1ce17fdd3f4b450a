// Stand-in for the Unity engine's scene loading: the host registers a builder for each scene name
// (Engine.RegisterScene); a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public bool IsValid() { return !string.IsNullOrEmpty(name); }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(sceneName, op);
			return op;
		}
		public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }
	}
}
