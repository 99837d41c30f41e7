// Stand-in for Prime31's Flurry plugin (Android): sessions and events, printed while logging is on and kept in a list.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static readonly List<string> events = new List<string>();
    static long continueMillis = 10000;
    static bool logEnabled;
    static float endedAt = float.NegativeInfinity;

    public static void setContinueSessionMillis(long milliseconds)
    {
        continueMillis = milliseconds;
    }

    public static void setLogEnabled(bool enable)
    {
        logEnabled = enable;
    }

    // A session started within the continue window after the last one ended carries that one on.
    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
    {
        Log((Time.realtimeSinceStartup - endedAt) * 1000 < continueMillis ? "Flurry: session continued" : "Flurry: session started");
    }

    public static void onEndSession()
    {
        endedAt = Time.realtimeSinceStartup;
        Log("Flurry: session ended");
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        string line = eventName + (parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        events.Add(line);
        Log("Flurry event: " + line);
    }

    static void Log(string line)
    {
        if (logEnabled)
        {
            Debug.Log(line);
        }
    }
}
