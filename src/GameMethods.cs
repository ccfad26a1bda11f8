/*
 * Static scene switching. changeScene replaces the scene, loading asynchronously only when kind is
 * "Async". loadAdditive stores panel in activePanel before adding the scene. unloadAdditive
 * unloads a scene only while it is loaded.
 */
using UnityEngine.SceneManagement;

public class GameMethods
{
	// The panel PopUp.activatePanel shows when the PopUp scene starts.
	public static string activePanel = string.Empty;

	public static void changeScene(string scene, string menuState, string kind = "Scene")
	{
		if (kind == "Async")
			SceneManager.LoadSceneAsync(scene);
		else
			SceneManager.LoadScene(scene);
	}

	public static void loadAdditive(string scene, string panel = "")
	{
		activePanel = panel;
		SceneManager.LoadScene(scene, LoadSceneMode.Additive);
	}

	public static void unloadAdditive(string scene)
	{
		if (SceneManager.GetSceneByName(scene).isLoaded)
			SceneManager.UnloadSceneAsync(scene);
	}
}
