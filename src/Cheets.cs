/*
 * Debug actions that rewrite saved progress through SaveManager, then reload the active scene by
 * name so its objects start again and read the changed saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * При нажатии на зву используем читы. Для тестирования и планирования игры.
 */
public class Cheets : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    void UnlockAllLevels()
    {
        // Writes a stars value of 2 to build indices 0 through 199; 2 is the value GameMenuManager
        // saves for a three-star finish.
        for (int i=0; i< 200; ++i)
        {
            SaveManager.SaveLevelStars(i, 2);
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void ResetGame()
    {
        SaveManager.ResetGameProgress();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void ResetPurchase()
    {
        // Packs 2, 3 and 4 are the pack ids that IAPManagerFibrum treats as purchasable.
        SaveManager.SetLevelBoughtStatus(2, false);
        SaveManager.SetLevelBoughtStatus(3, false);
        SaveManager.SetLevelBoughtStatus(4, false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void PurchaseAll()
    {
        SaveManager.SetLevelBoughtStatus(2, true);
        SaveManager.SetLevelBoughtStatus(3, true);
        SaveManager.SetLevelBoughtStatus(4, true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
