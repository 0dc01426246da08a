// Stand-in for the Flurry Android plug-in (analytics, a service not rebuilt): it keeps the session
// and prints each event with its parameters. Not Flurry itself; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static string session;

	static void Report(string line) { Engine.Print("[flurry] " + line); }

	public static void onStartSession(string apiKey, bool initializeAds, bool initializeAppCloudModule, bool enableTestAds)
	{
		session = apiKey;
		Report("session started");
	}

	public static void onEndSession()
	{
		session = null;
		Report("session ended");
	}

	public static void setContinueSessionMillis(long milliseconds) { Report("continue session " + milliseconds + " ms"); }
	public static void logEvent(string eventName) { logEvent(eventName, null, false); }
	public static void logEvent(string eventName, bool isTimed) { logEvent(eventName, null, isTimed); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		string line = "event " + eventName + (isTimed ? " (timed)" : "");
		if (parameters != null) foreach (KeyValuePair<string, string> p in parameters) line += " " + p.Key + "=" + p.Value;
		Report(line);
	}

	public static void endTimedEvent(string eventName) { Report("end timed event " + eventName); }
	public static void onPageView() { Report("page view"); }
	public static void setUserID(string userId) { Report("user " + userId); }
	public static void setAge(int age) { Report("age " + age); }
}
