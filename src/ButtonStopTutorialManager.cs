/*
 * Hides this tutorial object at start unless SaveManager.ButtonStopTutorial is true;
 * CompleteWindTutorial clears that flag.
 */
using UnityEngine;

public class ButtonStopTutorialManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if( !SaveManager.ButtonStopTutorial){
            gameObject.SetActive(false);
        }

    }

    public void CompleteWindTutorial()
    {
        SaveManager.ButtonStopTutorial = false;
    }

}
