/*
 * Shows the win or lose panel for a level and lights star sprites for the result. It also keeps
 * the best saved value per scene build index in SaveManager and reports level start and completion
 * to analytics.
 */
using UnityEngine;

/// <summary>
/// Отображение окна выигрыша или проигрыша
/// </summary>
public class GameMenuManager : MonoBehaviour
{
    public GameObject loseMenu;
    public GameObject winMenu;
    public GameObject yellow_star2;
    public GameObject yellow_star3;
    public GameObject white_star2;
    public GameObject white_star3;
    public GameObject calibration;
    public void ShowWinMenu(int stars)
    {
        loseMenu.SetActive(false);
        // Saved values are one less than the stars earned: 3 stars saves 2, 2 stars saves 1, 1
        // star saves 0. Level_Score reads -1 as not passed.
        if (stars >= 3)
        {
            yellow_star2.SetActive(true);
            yellow_star3.SetActive(true);

            Analityc.GetInstance().LevelComplete(3);

            // Сохраняем прогресс в сохранения
            SaveManager.SaveLevelStars(LevelManager.Instance.thisScene.buildIndex, 2);
        }
        // Only raises the record. A stored 2 from an earlier three-star run is kept when this run
        // earns 2 stars.
        if (stars == 2)
        {
            yellow_star2.SetActive(true);
            white_star3.SetActive(true);
            // The stored record is read and written by the level scene's build index.
            int starRec = SaveManager.LoadLevelStars(LevelManager.Instance.thisScene.buildIndex);
            if (starRec < 1)
            {
                SaveManager.SaveLevelStars(LevelManager.Instance.thisScene.buildIndex, 1);
            }
            
            Analityc.GetInstance().LevelComplete(2);
        }
        if (stars == 1)
        {
            white_star2.SetActive(true);
            white_star3.SetActive(true);
            int starRec = SaveManager.LoadLevelStars(LevelManager.Instance.thisScene.buildIndex);
            // 0 is written only over a record below 0, so any level already passed keeps its
            // higher value. Analityc gets no call for one star.
            if (starRec < 0)
            {
                SaveManager.SaveLevelStars(LevelManager.Instance.thisScene.buildIndex, 0);
            }
        }
        winMenu.SetActive(true);
        GoogleAnalytic.Instance.LevelComplete(stars);
    }
    public void ShowLoseMenu()
    {
        loseMenu.SetActive(true);
    }
    void Start()
    {
        // The calibration button is shown only on Fibrum.
        if (!Main.Instance.isFibrum)
        {
            calibration.SetActive(false);
        }

        /*
         * Отправляем аналитику: 
         * */
        GoogleAnalytic.Instance.LevelStart(MySceneManager.GetCurrentLevel());

    }
}
