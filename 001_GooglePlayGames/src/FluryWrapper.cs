/*
 * Static wrapper over the Flurry Android plugin. Init uses a 500-second session continuation
 * (1000*500 ms) with logging on.
 */
using System.Collections.Generic;

public class FluryWrapper
{

	public static void Init(string key)
	{
		FlurryAndroid.setContinueSessionMillis(1000*500);
		FlurryAndroid.setLogEnabled(true);
		FlurryAndroid.onStartSession(key, true, true);
	}

	public static void LogEvent(string eventName, Dictionary<string, string> data)
	{
		FlurryAndroid.logEvent(eventName, data);
	}

	public static void EndSession()
	{
		FlurryAndroid.onEndSession();
	}

	public static void MethodSample()
	{
	    
	}
}
