// Stand-in for Unity's SceneManager and Scene: scenes are the builders the host registered (Host.RegisterScene), loaded at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			int i = Host.s_ActiveScene;
			return new Scene { name = i < 0 ? "" : Host.s_Scenes[i].name, buildIndex = i };
		}
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			int index = Host.s_Scenes.FindIndex(s => s.name == sceneName);
			if (index < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			var op = new AsyncOperation();
			Host.s_Loads.Add((op, index));
			return op;
		}
	}
}
