/*
 * Base for the scene localization scripts: it holds the key fragments that subclasses join with
 * SEP into lookup keys, and caches the LocalizationManager instance. Subclasses call base.Start()
 * from their own Start before touching lm.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalozationBase : MonoBehaviour
{
    /// <summary>
    /// Joins fragments: LEVEL + SEP + LOCKED gives "level_locked".
    /// </summary>
    protected static string SEP = "_";

    protected static string LEVEL = "level";
    protected static string MENU = "menu";
    protected static string TITLE = "title";
    protected static string RESTART = "restart";
    protected static string BUY = "buy";
    protected static string UNLOCK = "unlock";
    protected static string THIS = "this";
    protected static string ALL = "all";
    protected static string LOCKED = "locked";
    protected static string LOADING = "loading";
    protected static string CREDITS = "credits";
    protected static string THANKS = "thanks";
    protected static string LIST = "list";
    protected static string NAME = "name";
    protected static string LINK = "link";

    protected static string KOSTYA = "crew_a";
    protected static string BORIS = "crew_b";
    protected static string DAVID = "crew_c";

    protected static string WIN = "win";
    protected static string LOSE = "lose";
    protected static string NEXT = "next";

    protected static string TUTORIAL = "tutorial";
    protected static string OK = "ok";
    protected static string HOME = "home";
    protected static string BALL = "ball";
    protected static string CALIBRATION = "calibration";
    protected static string WIND = "wind";

    protected static string STOP = "stop";

    protected LocalizationManager lm;

    /// <summary>
    /// Protected and non-virtual, so a subclass's own Start hides it and must call it explicitly;
    /// lm stays null until then.
    /// </summary>
    protected void Start()
    {
        lm = LocalizationManager.Inctance; 
    }

    private void Update()
    {
        
    }

}
