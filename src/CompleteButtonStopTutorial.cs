/*
 * Forwards a button's doWindow call to the assigned ButtonStopTutorialManager, which completes the
 * wind tutorial.
 */
using UnityEngine;

public class CompleteButtonStopTutorial : MonoBehaviour
{
    public ButtonStopTutorialManager bst;
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }

    public void doWindow()
    {
        bst.CompleteWindTutorial();
    }
}
