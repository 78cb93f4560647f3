/*
 * Localizes the wind tutorial's title with the "tutorial_wind" key and its OK label, using the
 * language's font.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindTutorialLocalization : LocalozationBase
{
     public Text windTutorialTitle;
     public Text ok;
	
	void Start ()
	{
	    base.Start();

        windTutorialTitle.font = lm.GetFont();
        windTutorialTitle.text = lm.GetText(TUTORIAL + SEP + WIND);

        ok.font = lm.GetFont();
        ok.text = lm.GetText(OK);
	}

}
