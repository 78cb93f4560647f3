/*
 * Splash scene that moves on to the next scene after timeInSecondForLoadMainMenu seconds, or
 * immediately on a left mouse button press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Заставка, которая открывается после инициализации в GarbeTix
/// </summary>
public class InitFinal : MonoBehaviour {
    public float timeInSecondForLoadMainMenu;
    void Start()
    {
        Invoke("LoadMainMenu", timeInSecondForLoadMainMenu);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            LoadMainMenu();
        }
    }

    public void LoadMainMenu()
    {
        // MySceneManager chooses the next scene from the currently active one.
        MySceneManager.LoadNextScene(SceneManager.GetActiveScene());
    }
}
