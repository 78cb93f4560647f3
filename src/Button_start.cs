/*
 * Acts as a trigger that starts every linked AnimationController when an object tagged Ball enters
 * it, playing an attached AudioSource if one is present and hiding its second child.
 */
using UnityEngine;

public class Button_start : MonoBehaviour {

    public AnimationController[] animContr;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter( Collider coll) {

        if (coll.tag == "Ball")
        {
            if (gameObject.GetComponent<AudioSource>())
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            // GetChild(1) needs at least two children under this object.
            transform.GetChild(1).gameObject.SetActive(false);
            foreach (AnimationController obj in animContr)
            {
                obj.StartAnimation();
            }
        }

    }
}
