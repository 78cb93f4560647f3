/*
 * Sets the stop tutorial title to the "tutorial_stop" text and its OK label to "ok", each with the
 * language's font, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopButtonLocalization : LocalozationBase 
{

    public Text stopTutorialTitle;
    public Text ok;

	// Use this for initialization
	void Start () {
		
        base.Start();

        stopTutorialTitle.font = lm.GetFont();
        stopTutorialTitle.text = lm.GetText(TUTORIAL + SEP + STOP);

        ok.font = lm.GetFont();
        ok.text = lm.GetText(OK);
	}
	

}
