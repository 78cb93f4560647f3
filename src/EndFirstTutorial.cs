/*
 * Forwards a button's doWindow call to the assigned FirstLevelTutorialManager, which hides the
 * take-ball hint and marks the first-level tutorial as done.
 */
using UnityEngine;

public class EndFirstTutorial : MonoBehaviour
{
    public FirstLevelTutorialManager tm;
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        
    }

    public void doWindow()
    {
        tm.CompleteFirstLevelTutorial();
    }
}
