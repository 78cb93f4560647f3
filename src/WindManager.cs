/*
 * While EnableWind has set the flag, each frame Update adds windForce to the Rigidbody of every
 * ball that the active camera's ShootBall has thrown. DisableWind stops the push.
 */
using UnityEngine;

/// <summary>
/// While the wind is on, pushes every thrown ball by windForce each frame.
/// </summary>
public class WindManager : MonoBehaviour
{
    private static WindManager instance = null;
    public static WindManager Instance
    {
        get
        {
            return instance;
        }
    }

    public Vector3 windForce;

    private bool isWind = false;

    void Awake()
    {
        instance = this;
    }

    public void EnableWind()
    {
        isWind = true;
    }

    public void DisableWind()
    {
        isWind = false;
    }

    void Update()
    {
        if (isWind)
        {
            ShootBall sb = ShootBall.Instance;
            // Only balls below index have been thrown; the rest stay inactive and get no force.
            for (int i = 0; i < sb.index; i++)
            {
                sb.balls[i].GetComponent<Rigidbody>().AddForce(windForce);
            }
        }
    }
}
