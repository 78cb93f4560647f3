// Stands in for the Google Analytics plugin for Unity: each hit is printed instead of sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("GA screen: " + title);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("GA event: " + category + "/" + action + "/" + label + "/" + value);
    }

    public void LogTiming(TimingHitBuilder builder)
    {
        Debug.Log("GA timing: " + builder.category + "/" + builder.name + "/" + builder.interval);
    }

    public void StartSession()
    {
        Debug.Log("GA session start");
    }

    public void StopSession()
    {
        Debug.Log("GA session stop");
    }
}

public class TimingHitBuilder
{
    public string category;
    public long interval;
    public string name;

    public TimingHitBuilder SetTimingCategory(string category)
    {
        this.category = category;
        return this;
    }

    public TimingHitBuilder SetTimingInterval(long interval)
    {
        this.interval = interval;
        return this;
    }

    public TimingHitBuilder SetTimingName(string name)
    {
        this.name = name;
        return this;
    }
}
