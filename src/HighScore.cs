using UnityEngine;

/// <summary>
/// The menu's record screen: shares the last record to the feed.
/// </summary>
public class HighScore : MonoBehaviour {

	public static HighScore Instance;

	public UIButton shareButton;

	void Awake ()
	{
		Instance = this;
	}

	public void ShareScore ()
	{
		// Without a session it logs in first, and FBConnect calls ShareScore once login succeeds.
		if(!FB.IsLoggedIn)
		{
			FBConnect.Instance.process = FBConnect.AfterLogin.ShareScore;
			FBConnect.Instance.CallFBLogin();
			return;
		}

		shareButton.isEnabled = false;

		string record;
		if(GameManager.lastHiScore == ScoreType.Distance)
			record = GameManager.Instance.highDistance + "M";
		else if(GameManager.lastHiScore == ScoreType.Drift)
			record = GameManager.Instance.highDrift + "HIT";
		else
			record = Custom.FormatTime(GameManager.Instance.highTrialTime) + "s";

		FB.Feed(string.Empty, string.Empty, "My record is " + record, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, ShareCallBack);
	}

	void ShareCallBack (FBResult result)
	{
		OpenShare();
	}

	public void OpenShare ()
	{
		shareButton.isEnabled = true;
	}
}
