/*
 * Fills the first level's tutorial titles and every OK label with localized text and the current
 * language's font once at Start, using keys built from LocalozationBase's constants.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstLevelLocalization : LocalozationBase
{
    public Text restartTutorialTitle;
    public Text homeTutorialTitle;
    public Text calibrationTutorialTitle;
    public Text takeBallTutorialTitle;
    public Text[] okTexts;
 
    void Start ()
	{
	    // Must run first: it sets lm, which every line below dereferences.
	    base.Start();

        restartTutorialTitle.font = lm.GetFont();
        // Key is "tutorial_restart"; a key missing from the loaded language shows the text
        // "error".
        restartTutorialTitle.text = lm.GetText(TUTORIAL + SEP + RESTART);

        homeTutorialTitle.font = lm.GetFont();
        homeTutorialTitle.text = lm.GetText(TUTORIAL + SEP + HOME);

        calibrationTutorialTitle.font = lm.GetFont();
        calibrationTutorialTitle.text = lm.GetText(TUTORIAL + SEP + CALIBRATION);

        takeBallTutorialTitle.font = lm.GetFont();
        takeBallTutorialTitle.text = lm.GetText(TUTORIAL + SEP + BALL);

        foreach (Text okText in okTexts)
        {
            okText.font = lm.GetFont();
            okText.text = lm.GetText(OK);
        }

	}
	

}
