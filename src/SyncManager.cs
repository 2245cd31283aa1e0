using UnityEngine;

/// <summary>
/// Keeps the user data. The game's server is not here: the device copy is the one kept.
/// </summary>
public class SyncManager : MonoBehaviour {

	public static SyncManager Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void SyncUser (AfterSync after)
	{
		ES2.Save(GameManager.userinfo, "userinfo");
	}
}
