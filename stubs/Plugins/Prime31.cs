// Stand-in for the Prime31 Facebook and Etcetera plug-ins for Android. No dialog is shown: it is
// printed, and the person at the device answers through the host by sending FacebookManager one of
// its methods, as the native side does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public static event Action dialogCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action dialogDidNotCompleteEvent;
	public static event Action<string> dialogFailedEvent;

	public void dialogCompleted(string empty) { if (dialogCompletedEvent != null) dialogCompletedEvent(); }
	public void dialogCompletedWithUrl(string url) { if (dialogCompletedWithUrlEvent != null) dialogCompletedWithUrlEvent(url); }
	public void dialogDidNotComplete(string empty) { if (dialogDidNotCompleteEvent != null) dialogDidNotCompleteEvent(); }
	public void dialogFailed(string error) { if (dialogFailedEvent != null) dialogFailedEvent(error); }
}

public static class FacebookAndroid
{
	/// <summary>Makes the "FacebookManager" object that the device's answers go to.</summary>
	public static void init()
	{
		Console.WriteLine("FacebookAndroid.init");
		if (GameObject.Find("FacebookManager") == null)
			UnityEngine.Object.DontDestroyOnLoad(new GameObject("FacebookManager", typeof(FacebookManager)));
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		Console.WriteLine("Facebook dialog " + dialogType);
		foreach (KeyValuePair<string, string> p in parameters) Console.WriteLine("  " + p.Key + ": " + p.Value);
	}
}

public static class EtceteraAndroid
{
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine("Review prompt: " + title + " " + message);
	}
}
