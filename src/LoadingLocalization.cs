/*
 * Sets the loading label's text and font from the localization manager when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingLocalization : LocalozationBase 
{

    public Text loading;

	void Start ()
	{
	    base.Start();

        loading.font = lm.GetFont();
        loading.text = lm.GetText(LOADING);
	}
	

	
}
