/*
 * Steps the first-level tutorial through its hint panels: restart, home, calibration (Fibrum
 * only), then take-ball, one step per ShowNext call. Completion clears
 * SaveManager.FirstLevelTutorial, so later Starts deactivate this object.
 */
using UnityEngine;

public class FirstLevelTutorialManager : MonoBehaviour {

    public GameObject restart;
    public GameObject home;
    public GameObject calibration;
    public GameObject takeBall;
    
    /// <summary>
    /// Step counter: 0 shows restart, 1 shows home, 2 shows calibration or skips it, 3 shows
    /// take-ball.
    /// </summary>
    private int MenuId = 0;
    // Use this for initialization
    void Start()
    {
        // Deactivating does not return, so the four panels below are still set.
        if (!SaveManager.FirstLevelTutorial)
        {
            gameObject.SetActive(false);
        }
        restart.SetActive(true);
        home.SetActive(false);
        calibration.SetActive(false);
        takeBall.SetActive(false);
    }
    
    public void CompleteFirstLevelTutorial()
    {
        takeBall.SetActive(false);
        SaveManager.FirstLevelTutorial = false;
    }

    public void ShowNext()
    {
        if (MenuId == 0)
        {
            restart.SetActive(false);
            home.SetActive(true);
            ++MenuId;
        }
        else if (MenuId == 1)
        {
            home.SetActive(false);
            // Returning keeps the calibration panel up until the next call. Without Fibrum, MenuId
            // becomes 2 and the plain if below runs in the same call, so home is followed directly
            // by take-ball.
            if (Main.Instance.isFibrum)
            {
                calibration.SetActive(true);
                ++MenuId;
                return;
            }
            ++MenuId;
        }
        if (MenuId == 2)
        {
            calibration.SetActive(false);
            
            takeBall.SetActive(true);
            ++MenuId;
        }
        else if (MenuId == 3)
        {
            takeBall.SetActive(false);
        }
    }
}
