/*
 * Share button on the game-over screen. Without a session, a click sets FBConnect to finish with
 * ShareGameScore and starts a login; otherwise Share posts a feed story whose text depends on the
 * game mode. The button is disabled and relabelled while posting. ShareCallBack re-enables it and,
 * on success, shows SHARED for three seconds before OpenShare restores the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class GO_FBShareRecord : MonoBehaviour {
	
	public static GO_FBShareRecord Instance;
	
	UILabel buttonLabel;
	UIButton button;
	
	void Awake(){
		Instance = this;
		
		buttonLabel = GetComponentInChildren<UILabel>();
		button = GetComponent<UIButton>();
		
		buttonLabel.text = "SHARE";
	}
	
	void OnClick(){
		
		if(!FB.IsLoggedIn){
			FBConnect.Instance.process = FBConnect.AfterLogin.ShareGameScore;
			FBConnect.Instance.CallFBLogin();
			return;
		}
		
		Share();
	}
	
	public void Share(){
		
		button.isEnabled = false;
		buttonLabel.text = "SHRNG..";
		
		string _store = "g";
		string storeName = "Google Play";
		
		string link = "http://r.studio.example/shared/fbScore.php?s=" + _store;
		// Stays empty for any game mode other than the three checked below.
		string target =string.Empty;
		string pic = "http://r.studio.example/shared/gameimg/4/fbShare.jpg";
		
		string customTitle =  "Get Rally Racer Drift from "+storeName;
		string customMsg = "I made a new record on Rally Racer Drift!"; 
	
		
		
		var feedParams = new Dictionary<string, string>();
		
		// The text depends on the mode: metres, hits, or best trial time.
		if(GameManager.Instance.gameMode == GameMode.Survival){
			target = "My score is " + Mathf.FloorToInt(LevelManager.Instance.distance) + "M";
		}
		else if(GameManager.Instance.gameMode == GameMode.Arena){
			target = "My score is " + Mathf.FloorToInt(LevelManager.Instance.driftPoint) + "HIT";
		}
		else if(GameManager.Instance.gameMode == GameMode.TimeTrial){
			target = "My score is " + Custom.FormatTime(LevelManager.Instance.bestTrialTime) + "s";
		}
		 
		
		string caption = link;
		
		
		// Empty strings fill the unused feed parameters, and the result goes to ShareCallBack.
		FB.Feed(string.Empty, caption, target, customTitle, customMsg, pic, string.Empty, string.Empty, link, string.Empty, null, ShareCallBack);
			
	}
	
	void ShareCallBack(FBResult r){
		if(r.Error == null){
			buttonLabel.text = "SHARED";
			Invoke("OpenShare", 3);
		}
		else{
			buttonLabel.text = "SHARE";
		}
		
		button.isEnabled = true;
	}
	
	
	
	/// <summary>
	/// FBConnect also calls this when a login fails; the catch ignores a failure to reach the
	/// label.
	/// </summary>
	public void OpenShare(){
		try{
			buttonLabel.text = "SHARE";
		}
		catch{}
	}
}
