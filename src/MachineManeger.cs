/*
 * Decides where new cans appear each time a ball is used. Init runs from Update once a "Balls"
 * object exists, wiring every Machine to this manager and spawning the first cans at machine index
 * 2, so at least three machines are required. After that, whenever ShootBall.index changes,
 * AddCans refreshes each machine's blocked flag and spawns explosion cans at the machine last hit
 * by a ball, or regular cans at a random free machine. Destroyed machines become null entries, and
 * once all are null fakeCan is moved to the origin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MachineManeger : MonoBehaviour {

    public Transform regularCansPrefab;
    public Transform explosionCansPrefab;

    public GameObject fakeCan;

    public Machine[] machineObjects;
    private bool[] isMachineBlocked;

    [System.NonSerialized]
    public int machineId = 0;

    private bool wasInit = false;

    private int ballsIndex;
    private ShootBall SBScript;

    private GameObject[] redButons;

    void Init()
    {
        SBScript = FindObjectOfType<ShootBall>();
        ballsIndex = SBScript.index;

        redButons = new GameObject[machineObjects.Length];

        isMachineBlocked = new bool[machineObjects.Length];
        for (int i = 0; i < isMachineBlocked.Length; i++)
        {
            isMachineBlocked[i] = false;
        }

        foreach (Machine machine in machineObjects)
        {
            machine.machineManager = this;
        }

        for (int i = 0; i < machineObjects.Length; i++)
        {
            machineObjects[i].machineManager = this;
            redButons[i] = machineObjects[i].redButton;
        }

        machineObjects[2].AddCans(regularCansPrefab); // first add

    }

    /// <summary>
    /// Null entries keep their previous flag; callers test for null separately.
    /// </summary>
    void CheekMachines()
    {
        for (int i = 0; i < machineObjects.Length; i++)
        {
            if (machineObjects[i] != null)
            {
                isMachineBlocked[i] = machineObjects[i].IsBlocked();
            }
        }


    }

    void AddRegularCans()
    {
        int randInd = Random.Range(0, machineObjects.Length);
        if (machineObjects[randInd] != null && !isMachineBlocked[randInd])
        {
            machineObjects[randInd].AddCans(regularCansPrefab);
        }
        else
        {
            // Scans forward from randInd with wrap-around until an existing, unblocked machine
            // turns up; with 4 machines and randInd 3 it checks 3, 0, 1, 2. If i reaches the
            // length, every machine is destroyed or blocked and no cans are added.
            int i;
            for (i = 0; (machineObjects[(randInd + i) % machineObjects.Length] == null || isMachineBlocked[(randInd + i) % machineObjects.Length]) && i < machineObjects.Length; i++)
            {
                
            }
            if (i != machineObjects.Length)
            {
                machineObjects[(randInd + i) % machineObjects.Length].AddCans(regularCansPrefab);
            }

        }
        
    }

    void AddCans()
    {
       

        CheekMachines();

        if (machineId == 0)
        {
            AddRegularCans();
        }
        else
        {
            print(machineId);
            print(machineObjects[machineId-1]);
            print(isMachineBlocked[machineId - 1]);
            if (machineObjects[machineId - 1] != null  && !isMachineBlocked[machineId-1]) // if machine isnt destroyed
            {
                machineObjects[machineId-1].AddCans(explosionCansPrefab);
                // The request is cleared only when explosion cans were placed; otherwise regular
                // cans go out and the same machine is tried again on the next ball.
                machineId = 0;
            }
            else
            {
                AddRegularCans();
            }
     

        }
    }

    public void MachineCollision(Machine machineObj)
    {
        for (int i = 0; i < machineObjects.Length; i++)
        {

            // Lights the red button of the hit machine and turns off all others, so at most one
            // shows.
            if (machineObj == machineObjects[i])
            {
                machineId = i + 1;
                redButons[i].SetActive(true);
            }
            else
            {
                redButons[i].SetActive(false);
            }
        }
    }

    public void DestroyMachine(Machine machineObj)
    {
        for (int i = 0; i < machineObjects.Length; i++)
        {
            if (machineObj == machineObjects[i])
            {
                machineObjects[i] = null;
            }
        }

        // if destroy last machine
        bool isLast = true;
        for (int i = 0; i < machineObjects.Length; i++)
        {

            if (machineObjects[i] != null)
            {
                isLast = false;
            }


        }
        if (isLast)
        {
            fakeCan.transform.position = Vector3.zero;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!wasInit && GameObject.Find("Balls") != null)
        {
            wasInit = true;
            Init();
        }
        // index is compared with the cached value, so AddCans runs once per change rather than
        // once per frame.
        if (wasInit && SBScript.index != ballsIndex)
        {
            AddCans();
            ballsIndex = SBScript.index;
        }
    }
}
