// Stand-in for the analytics plugin (GoogleAnalyticsV4, EventHitBuilder): records and logs each event, sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class EventHitBuilder
{
    private string category, action;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public string GetEventCategory() { return category; }
    public string GetEventAction() { return action; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public readonly List<EventHitBuilder> events = new List<EventHitBuilder>();

    public void LogEvent(EventHitBuilder builder)
    {
        events.Add(builder);
        Debug.Log(string.Format("Analytics event: {0} / {1}", builder.GetEventCategory(), builder.GetEventAction()));
    }
}
