// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager and Scene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;

		public string name { get { return m_Name; } }
	}

	// The load happens at the end of the frame: every object not kept by DontDestroyOnLoad is destroyed
	// and the scene that the host registered under the name is built.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			if (!Engine.scenes.ContainsKey(sceneName)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
				return;
			}
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene() { return new Scene { m_Name = Engine.activeScene }; }
	}
}
