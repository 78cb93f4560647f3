using UnityEngine;

/// <summary>
/// Обработка Esc при нажатом Esc Level или Menu отменяется.
/// </summary>
public class EscapeButton : MonoBehaviour
{
    /// <summary>
    /// Escape acts only if it is released within 0.4 seconds of being pressed; a longer hold does
    /// nothing.
    /// </summary>
    float time = 0.4f;
    public string SceneName;

    void Update()
    {
        //ждать время time, если при этом успеть отжать, то вернуться назад
        if (Input.GetKey(KeyCode.Escape))
        { 
            time -= Time.deltaTime;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (time > 0)
            {
                // The "level_menu" name goes to the menu loader, and any other name is loaded
                // behind the loading splash.
                if (SceneName != "level_menu")
                {
                    MySceneManager.LoadSceneWithLoadingSplash(SceneName);   
                }
                else
                {
                    MySceneManager.LoadMenuScene();
                }
            }
            // The timer is reset on every release, so each press is timed from zero.
            time = 0.4f;
        }
    }
}
