using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Menu button handlers that are called by name.
/// </summary>
public class MenuButtons : MonoBehaviour {

    // loading
    void LoadNextScene()
    {
        MySceneManager.LoadNextScene(LevelManager.Instance.thisScene);
    }

    void LoadCurrentSceneLeft()
    {
        MySceneManager.LoadSceneWithLoadingSplash(LevelManager.Instance.thisScene.name);
    }

    void LoadCurrentScene()
    {
        MySceneManager.LoadSceneWithLoadingSplash(LevelManager.Instance.thisScene.name);
    }

    void LevelMenu()
    {
        // The menu scene is derived from the first digit of the active scene's name.
        MySceneManager.LoadMenuScene();

        Analityc.GetInstance().Exit();
    }

    void ExitToMainMenu()
    {
        // The music object survives scene loads, so it is removed explicitly on the way back to
        // the main menu.
        Destroy(GameObject.Find("MusicGO"));
        MySceneManager.LoadSceneWithLoadingSplash(MySceneManager.MAIN_MENU);
    }






	// Use this for initialization
	void Start () {
	
	}
}
