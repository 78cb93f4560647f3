/*
 * Counts down once per start: StartTime sets the seconds and callback, and Update subtracts each
 * frame's deltaTime until the time reaches zero or below, then stops and invokes the callback.
 * Stop pauses, and SetTime changes the remaining time without starting.
 */
using UnityEngine;

/// <summary>
/// Counts down and calls the callback once when the time runs out.
/// </summary>
public class Timer : MonoBehaviour
{
    private float timeLeft;
    private bool isRunning;
    private System.Action callback;

    public void StartTime(float seconds, System.Action callback)
    {
        timeLeft = seconds;
        this.callback = callback;
        isRunning = true;
    }

    public void Stop()
    {
        isRunning = false;
    }

    public void SetTime(float seconds)
    {
        timeLeft = seconds;
    }

    void Update()
    {
        if (isRunning)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                // Cleared before the callback, so the callback may call StartTime to run again.
                isRunning = false;
                callback();
            }
        }
    }
}
