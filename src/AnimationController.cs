/*
 * Lets objects pause and resume their Animator or legacy Animation together with Rigidbody
 * freezing. Start picks up whichever of the two components exist and disables them when stoped is
 * set. StartAnimation re-enables them and frees movement but not rotation, and CheekLoop freezes
 * everything again once isLooping is false. The Animator extension replays a state only when layer
 * 0 is not already in it.
 */
using UnityEngine;

public static class AnimatorExtensions {
    public static void goToStateIfNotAlreadyThere(this Animator self, int stateHash) {
        if (self.GetCurrentAnimatorStateInfo(0).nameHash != stateHash) {
            self.Play(stateHash);
        }
    }

}

public class AnimationController : MonoBehaviour {

    public bool stoped;
    Animator animator;
    Animation animation;

    [System.NonSerialized]
    public bool isLooping = true;

    void EnableAnimation( bool state)
    {
        // Either component may be missing, so each one is null-checked separately.
        if (animator != null)
        {
            animator.enabled = state;
        }
        if (animation != null)
        {
            animation.enabled = state;
            // The legacy component is also stopped or played explicitly, not only toggled.
            if( !state){
                animation.Stop();
            }
            else
            {
                animation.Play();
            }
        }
    }

	void Start () {
        if (gameObject.GetComponent<Animator>() != null)
        {
            animator = gameObject.GetComponent<Animator>();
        }
        if (gameObject.GetComponent<Animation>() != null)
        {
            animation = gameObject.GetComponent<Animation>();
        }

        if (stoped) {
            EnableAnimation(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartAnimation() {
        isLooping = true;
        EnableAnimation(true);
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }

    public void CheekLoop()
    {
        if (!isLooping)
        {
            EnableAnimation(false);
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            
        }
    }
}
