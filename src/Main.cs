/*
 * Per-scene game controller reachable through the static Instance: it tracks the cans left on
 * three shelves and ends the level as won or lost. CanChange sums CanCount.canCount over the
 * objects named Shelf1 to Shelf3 and schedules LevelComplete half a second after the total reaches
 * zero. Losing goes through a Timer added in Start: StartFailingTimer hands LevelFaled to it with
 * a time of 3, StopFailingTimer stops it, and while isBallsEmpty is set each can change calls
 * SetTime(3) on it.
 */
using UnityEngine;

public class Main : MonoBehaviour {
    // static main script
    private static Main instance = null;
    public static Main Instance
	{
		get { return instance; }
	}

    public GameMenuManager gameMenuManager;
    [System.NonSerialized]
    public bool isBallsEmpty;
    [System.NonSerialized]
    public WindManager windManager;
    [System.NonSerialized]
    public bool isFibrum = false;
    
    private GameObject[] shelfs;

    private ShootBall SBScript;

    private Timer timer;

    private int totalCount;

    private bool isPlaing;

    private void LevelComplete()     // handle level complete
    {
        isPlaing = false;
        windManager.DisableWind();
        // Score for the win menu is balls.Count - index + 1; with 5 balls and index 3 it is 3.
        gameMenuManager.ShowWinMenu(SBScript.balls.Count - SBScript.index + 1);
    }

    private void LevelFaled()        // handle level fail
    {
       // isPlaing keeps the lose menu and the failed-attempt counters from firing after the level
       // has already ended.
       if (isPlaing)
        {
           isPlaing = false;
            gameMenuManager.ShowLoseMenu();
            
            //analytic
            Analityc.GetInstance().IncNotPassedLevelAttempt();
            GoogleAnalytic.Instance.IncNotPassedLevelAttempt();
        }
    }

    public void StartFailingTimer()
    {
        timer.StartTime(3, LevelFaled);
    }

    public void StopFailingTimer()
    {
        isBallsEmpty = false;
        timer.Stop();
    }


    
    public void CanChange()
    {
        // update score
        totalCount = 0;
        foreach (GameObject shelf in shelfs)
        {
            totalCount += shelf.GetComponent<CanCount>().canCount;
        }


        if (totalCount == 0)
        {
            Invoke("LevelComplete", 0.5f);
        }

        // if changed
        if (isBallsEmpty)
        {
            timer.SetTime(3);
        }
    }

    void Start()
    {
        windManager = WindManager.Instance;

        // find objects
        shelfs = new GameObject[3];
        shelfs[0] = GameObject.Find("Shelf1");
        shelfs[1] = GameObject.Find("Shelf2");
        shelfs[2] = GameObject.Find("Shelf3");
        

        SBScript = ShootBall.Instance;

        // start game
        Analityc.GetInstance().LevelStart(MySceneManager.GetCurrentLevel());

        timer = gameObject.AddComponent<Timer>();


        if (CameraContainer.Instance.GetActiveCamera() == CameraContainer.Instance.FibrumCamera)
        {
            isFibrum = true;
        }
        else
            isFibrum = false;
            
    }

    void Awake()
    {

        // Keeps the first Main; a later one removes its whole GameObject at once, so its Start
        // never runs.
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        isPlaing = true;
        isBallsEmpty = false;

    }


}
