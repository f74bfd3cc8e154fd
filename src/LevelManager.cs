/*
 * Public wrappers that load a scene by build index or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	public LevelManager() {}

	public void LoadLevel(int levelID) {
		SceneManager.LoadScene(levelID);
	}

	public void Quit() {
		Application.Quit();
	}
}
