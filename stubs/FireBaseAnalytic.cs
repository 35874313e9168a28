// Stand-in for the Firebase analytics service: no event leaves the machine; each is recorded
// and logged.
using System.Collections.Generic;
using UnityEngine;

public static class FireBaseAnalytic
{
    public static readonly List<string> loggedEvents = new List<string>();

    public static void LogEvent(string name)
    {
        loggedEvents.Add(name);
        Debug.Log("analytics event " + name);
    }
}
