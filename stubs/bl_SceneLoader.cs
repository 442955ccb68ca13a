// Stand-in for the scene loader package (bl_SceneLoader): its loading screen is not rebuilt; it loads
// the scene through SceneManager.
using UnityEngine.SceneManagement;

public class bl_SceneLoader
{
	public static bl_SceneLoader _instance = new bl_SceneLoader();

	public void LoadLevel(string level) { SceneManager.LoadScene(level); }
}
