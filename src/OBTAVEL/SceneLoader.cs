using OBTAVEL.SceneManagement;

namespace OBTAVEL {
	/// <summary>
	/// The game's scene loader; takes Scenes values wherever a scene name is asked.
	/// </summary>
	public class SceneLoader : SceneLoaderBase {
	}
}
