// Stand-in for the analytics service's client: it records and prints each event; nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    private static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public string lastEvent;

    public static GoogleAnalyticsV4 getInstance()
    {
        return instance;
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        lastEvent = eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value;
        Debug.Log("analytics event " + lastEvent);
    }
}
