using UnityEngine;

/// <summary>
/// Демонстрационная банка, которая стоит на первом уровне
/// </summary>
public class JahuaHuaCan : MonoBehaviour {
    private bool isInc;
    /// <summary>
    /// Every 31 frames the can moves 0.001 along x, alternating direction, so it jitters between
    /// two positions. The timing depends on frame rate.
    /// </summary>
    private int delay = 30;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Меняем позицию: туда - сюда
        if (delay == 0)
        {
            if (isInc)
            {
                transform.position = new Vector3
                    (transform.position.x + 0.001f,
                    transform.position.y,
                    transform.position.z);
                isInc = false;
            }
            else
            {
                transform.position = new Vector3
                    (transform.position.x - 0.001f,
                    transform.position.y,
                    transform.position.z);
                isInc = true;
            }
            delay = 30;
        }
        else
        {
            delay--;
        }

    }
}
