using UnityEngine;

public class Can : MonoBehaviour {
    public AudioClip floorHit;
    public AudioClip otherHit;

    private AudioSource audioSource;
	
	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
	}

    /**
     * Проигрываем звук (звучать будет пока не кончится) при столкновении с полом или другими объекатмии.
     * Громкость зависит от силы удара.
     */
    void OnCollisionEnter(Collision coll)
    {
        
        // Volume is the impulse divided by 6, so an impulse of 3 plays at 0.5 and anything from 6
        // up plays at full volume.
        audioSource.volume = coll.impulse.magnitude/6;
        if (coll.collider.tag == "Floor")
        {
            audioSource.clip = floorHit;
            // A clip already playing is never cut off or restarted; only its volume and clip
            // assignment change.
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
        else
        {
            // Hits from the ball make no sound here; only the floor and other objects do.
            if (coll.collider.tag != "Ball")
            {
                audioSource.clip = otherHit;

                if (!audioSource.isPlaying)
                {
                    audioSource.Play();
                }
            }
        }
    }
}
