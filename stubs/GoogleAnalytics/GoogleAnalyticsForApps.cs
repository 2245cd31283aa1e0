// Plain stand-in for the Google Analytics client: each hit is written with Debug.Log.
using UnityEngine;

public class GoogleAnalyticsForApps
{
	string profileId, appName, appVersion;

	public GoogleAnalyticsForApps (string profileId, string appName, string appVersion, MonoBehaviour owner)
	{
		this.profileId = profileId;
		this.appName = appName;
		this.appVersion = appVersion;
	}

	void Hit (string what) { Debug.Log("GA " + profileId + " " + appName + " " + appVersion + ": " + what); }

	public void TrackSession (bool start) { Hit(start ? "session start" : "session end"); }
	public void TrackAppview (string screen) { Hit("appview " + screen); }
	public void TrackEvent (string category, string label, string action, int value) { Hit("event " + category + " / " + action + " / " + label + " / " + value); }
}
