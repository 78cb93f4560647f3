using UnityEngine;

/// <summary>
/// Банка прибавляет дополнительные шары в запас шаров для выстрела
/// </summary>
public class ExtraBallCan : MonoBehaviour {
    public GameObject text;
    public GameObject particle;
    private bool wasCollision = false;

	// Use this for initialization
	void Start () {
        particle.SetActive(false);
        text.SetActive(false);
	}
	
	void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Ball")
        {
            // A can gives extra balls only once, however many times the ball hits it.
            if (!wasCollision)
            {
                wasCollision = true;
                particle.SetActive(true);
                text.SetActive(true);
                Camera.main.GetComponent<ShootBall>().SendMessage("AddBall");
                Destroy(text, 3f);
                // This removes only the component after 3 seconds; the can itself stays in the
                // scene.
                Destroy(this, 3f);
            }
        }
    }
}
