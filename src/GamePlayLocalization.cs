/*
 * Localizes the win and lose panels, the next button and every menu and restart label in a
 * gameplay scene at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayLocalization : LocalozationBase 
{

    public Text winTitle;
    public Text loseTitle;

    public Text next;

    public Text[] menusTitle;
    public Text[] restartsTitle;

	void Start ()
	{
	    base.Start ();

        winTitle.font = lm.GetFont();
        loseTitle.font = lm.GetFont();
        next.font = lm.GetFont();

        // Prefixes the win title with MySceneManager.levelNum, a static counter set when a level
        // is chosen and incremented by LoadNextScene; with levelNum 3 the title reads "3 "
        // followed by the "win_title" text.
        winTitle.text = MySceneManager.levelNum + " " + lm.GetText(WIN + SEP + TITLE);
        loseTitle.text = lm.GetText(LOSE + SEP + TITLE);

	    next.text = lm.GetText(NEXT);

	    foreach (var menus in menusTitle)
	    {
	        menus.font = lm.GetFont();
            menus.text = lm.GetText(MENU + SEP + TITLE);
	    }

        foreach (var restarts in restartsTitle)
	    {
	        restarts.font = lm.GetFont();
	        restarts.text = lm.GetText(RESTART);
	    }
	}
	

}
