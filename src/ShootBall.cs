using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the balls of the level under the root object "Balls" and throws the next one from the
/// camera on a left click.
/// </summary>
public class ShootBall : MonoBehaviour
{
    /// <summary>
    /// The ShootBall on or under the camera that CameraContainer picks for the platform (the Fibrum
    /// rig holds it on its eye camera), the one LevelManager configures, whichever cameras are active
    /// in the scene and whatever order they wake in.
    /// </summary>
    public static ShootBall Instance
    {
        get
        {
            return CameraContainer.Instance.GetActiveCamera().GetComponentInChildren<ShootBall>(true);
        }
    }

    public GameObject ballPrefab;
    public float speed = 10;

    [System.NonSerialized]
    public int ballsCount;
    [System.NonSerialized]
    public int extraBallsCount;
    [System.NonSerialized]
    public bool enableWind;

    [System.NonSerialized]
    public List<GameObject> balls = new List<GameObject>();
    /// <summary>
    /// How many balls were thrown.
    /// </summary>
    [System.NonSerialized]
    public int index;

    private GameObject ballsRoot;

    public void Init()
    {
        ballsRoot = new GameObject("Balls");
        for (int i = 0; i < ballsCount; i++)
        {
            CreateBall();
        }
        if (enableWind)
        {
            WindManager.Instance.EnableWind();
        }
    }

    private void CreateBall()
    {
        GameObject ball = Instantiate(ballPrefab);
        ball.transform.parent = ballsRoot.transform;
        ball.SetActive(false);
        balls.Add(ball);
    }

    /// <summary>
    /// Called by ExtraBallCan through SendMessage.
    /// </summary>
    void AddBall()
    {
        for (int i = 0; i < extraBallsCount; i++)
        {
            CreateBall();
        }
        if (index < balls.Count)
        {
            // The player has balls again, so the failing countdown of the last throw stops.
            Main.Instance.StopFailingTimer();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && index < balls.Count)
        {
            GameObject ball = balls[index];
            ball.SetActive(true);
            ball.transform.position = transform.position;
            Rigidbody rb = ball.GetComponent<Rigidbody>();
            rb.isKinematic = false;
            rb.velocity = transform.forward * speed;
            index++;
            if (index == balls.Count)
            {
                Main.Instance.isBallsEmpty = true;
                Main.Instance.StartFailingTimer();
            }
        }
    }
}
