/*
 * Plays a collision sound on the ball, choosing canHit for objects tagged Can and canMiss for
 * anything else.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Ball
{
    public class Ball : MonoBehaviour
    {

        public AudioClip canMiss;
        public AudioClip canHit;
        AudioSource audioSourse;

        public void doWindow()
        {
            gameObject.GetComponent<AudioSource>().enabled = true;

        }

        // Use this for initialization
        void Start()
        {
            audioSourse = gameObject.GetComponent<AudioSource>();
        }

        public void OnCollisionEnter(Collision coll)
        {
            // Volume is the larger of the impulse magnitude divided by 6 and the current speed;
            // for example, an impulse of 3 and a speed of 0.8 give 0.8.
            float volumeF = coll.impulse.magnitude / 6;
            if (volumeF < gameObject.GetComponent<Rigidbody>().velocity.magnitude)
            {
                volumeF = gameObject.GetComponent<Rigidbody>().velocity.magnitude;
            }
            audioSourse.volume = volumeF;

            // A new clip starts only when nothing is playing, but the volume changes on every hit,
            // even while a sound is still playing.
            if (!audioSourse.isPlaying)
            {

                if (coll.collider.tag == "Can")
                {
                    audioSourse.clip = canHit;
                }
                else
                {
                    audioSourse.clip = canMiss;
                }
                audioSourse.Play();
            }
        }
    }

}
