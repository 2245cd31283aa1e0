/*
 * Holds the app and profile settings and creates the analytics connection lazily the first time it
 * is requested.
 */
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour {

	
	public string appname;
	public string appversion = "0.0.1";
	public string profileId;
	GoogleAnalyticsForApps m_ga;
	public bool autoConnect = true;

	public GoogleAnalyticsForApps analytics 
	{
		get 
		{
			// With autoConnect off, this returns null until Connect is called explicitly.
			if (m_ga == null && autoConnect){
				Connect();
			}
			return  m_ga;
		}
	}
	

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Connect() {
		if (m_ga == null) {
			m_ga = new GoogleAnalyticsForApps(profileId, appname, appversion, this);
		}
	}
}
