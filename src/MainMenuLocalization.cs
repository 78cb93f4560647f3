/*
 * Localizes the main menu's credits label and sets its font when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLocalization : LocalozationBase 
{

    public Text credits;
	
	void Start () 
    {
        base.Start();
        credits.font = lm.GetFont();
        credits.text = lm.GetText(CREDITS);
    }
}
