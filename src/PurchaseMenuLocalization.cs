/*
 * Fills the locked-level purchase panel: a title, two unlock offers each followed by a localized
 * price from the in-app purchase manager, and two buy labels, all in the language's font.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseMenuLocalization : LocalozationBase {

    public PurchaseMenuManager purchaseMenuManager;

    public Text title;
    public Text thisLevelTextWithPrice;
    public Text allLevelTextWithPrice;
    public Text allBuyText;
    public Text thisBuyText;

   
    
    void Start ()
	{
	    base.Start();
        StartCoroutine(Initialize());
	}

    IEnumerator Initialize()
    {
        // Waits one frame, so the purchase manager and purchaseMenuManager.packID are read after
        // every object's Start has run.
        yield return null;

        title.font = lm.GetFont();
        title.text = lm.GetText(LEVEL + SEP + LOCKED);

        thisLevelTextWithPrice.font = lm.GetFont();
        // The single-level price depends on the pack id set on purchaseMenuManager; the all-levels
        // price takes no argument.
        thisLevelTextWithPrice.text = lm.GetText(UNLOCK + SEP + THIS) + " " + IAPManagerFibrum.Instance.GetThisLevelLockalizedPrice(purchaseMenuManager.packID);

        allLevelTextWithPrice.font = lm.GetFont();
        allLevelTextWithPrice.text = lm.GetText(UNLOCK + SEP + ALL) + " " + IAPManagerFibrum.Instance.GetAllLevelLockalizedPrice();

        allBuyText.font = lm.GetFont();
        allBuyText.text = lm.GetText(BUY + SEP + ALL);

        thisBuyText.font = lm.GetFont();
        thisBuyText.text = lm.GetText(BUY + SEP + THIS);
        
    }

}
