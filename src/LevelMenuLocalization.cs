/*
 * Gives every level and menu title in a pack's level menu the shared "level_title" or "menu_title"
 * text and the language's font at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuLocalization : LocalozationBase
{
    public Text[] levelsTitle;
    public Text[] menusTitle;

	void Start ()
	{
	    // Sets lm before the loops use it.
	    base.Start();
        foreach (var level in levelsTitle)
	    {
            level.font = lm.GetFont();
            level.text = lm.GetText(LEVEL + SEP + TITLE);
	    }

	    foreach (var menu in menusTitle)
	    {
            menu.font = lm.GetFont();
	        menu.text = lm.GetText(MENU + SEP + TITLE);
	    }

        
	}

}
