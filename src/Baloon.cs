using UnityEngine;

public class Baloon : MonoBehaviour
{

    public GameObject explosion;

    // Use this for initialization
    void Start()
    {
        // The balloon is removed after 5 seconds even if it is never hit.
        Destroy(gameObject, 5);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides the mesh and shows the burst effect, then removes the balloon 3 seconds later.
    /// </summary>
    void SelfExplosion()
    {
        Destroy(GetComponent<MeshRenderer>());
        explosion.SetActive(true);
        Destroy(gameObject, 3);
    }
}
