/*
 * Keeps a single scene-wide analytics helper and wraps each screen view or event in its own
 * session start and end on the attached CGoogleAnalytics object.
 */
using UnityEngine;

public class Analytics : MonoBehaviour {

	public static Analytics Instance;
	public CGoogleAnalytics ga;
	
	void Awake ()
	{
		if(Instance != null && Instance != this)
		{
			// A second copy destroys its whole GameObject, so the first instance stays in
			// Instance.
			Destroy(gameObject);
			return;
		}
		Instance = this;
	}
	
	public void TrackScreen(string name)
	{
		
		ga.analytics.TrackSession(true);
		ga.analytics.TrackAppview(name);
		ga.analytics.TrackSession(false);
	}
	public void TrackEvent(string category, string action, string label = "", int value = 0)
	{
		
		ga.analytics.TrackSession(true);
		ga.analytics.TrackEvent(category, label, action, value);
		ga.analytics.TrackSession(false);
	}
}
