/*
 * Keeps a single Facebook helper instance. Awake destroys any duplicate, then either initialises
 * the SDK, with this component disabled until init completes, or loads the profile if a session
 * already exists. CallFBLogin opens the login, and LoginCallback routes the outcome by the process
 * field: on failure it reopens the pending share or invite panel, and on success it finishes the
 * pending share and resets process. OnLoggedIn swaps the login buttons and requests the profile
 * and the picture. Their callbacks retry up to 50 times and store the results in GameManager for
 * other screens.
 */
using UnityEngine;
using System.Collections.Generic;


public class FBConnect : MonoBehaviour
{
	public static FBConnect Instance=null;

	
	
	string lastResponse;
	static Dictionary<string, string> profile = null;
	
		
	void Awake(){
		// A later instance destroys its own game object, so the first one stays as the static
		// Instance.
		if(Instance!=null && Instance!=this){
			Destroy(this.gameObject);
			return;
		}
		
		Instance = this;
		
		
		
		if(!FB.IsLoggedIn){
			CallFBInit();
		}
		else{
			OnLoggedIn();
		}
		
		
		
	}
	
	
	
	void CallFBInit(){
        // The SDK calls OnHideUnity when its UI hides or shows the game; time is frozen while the
        // game is hidden.
        FB.Init(OnInitComplete, OnHideUnity);
		
		this.enabled=false;
	}
	
	
	
	bool isInit = false;
	
	void OnInitComplete(){
		

		try{
			isInit = true;
			
			this.enabled = true;
		}
		catch{}
	}
	
	
	void OnHideUnity(bool isGameShown){
		
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
			
			// On resume the loading indicator is also hidden.
			MenuUIs.Instance.FBLoading.SetActive(false);
		}
	}
	
	
	
	
	
	
	
	public void CallFBLogin(){
		
		// With a session already open, the login dialog is skipped and profile loading starts at
		// once.
		if(FB.IsLoggedIn){
			 OnLoggedIn();
			return;
		}
		
		
		try{
			// The connect button is disabled while the dialog is open; LoginCallback re-enables it
			// on every outcome whenever MenuUIs.Instance exists.
			MenuUIs.Instance.fbConnectButton.isEnabled=false;
		}
		catch{}
		
        // Requests only the email permission, with LoginCallback receiving the result.
        FB.Login("email",LoginCallback);

	}
	
	/// <summary>
	/// Names the action to finish after a login. Callers set it before CallFBLogin, for example the
	/// game-over share button sets ShareGameScore.
	/// </summary>
	public enum AfterLogin{
		Default,ShareAch,ShareScore,InviteFirends,ShowScores, ShareGameScore
	}
	
	public AfterLogin process = AfterLogin.Default;
	
	void LoginCallback(FBResult result){
		// Three outcomes: an SDK error, no session afterwards (such as a cancelled dialog), or
		// success. The first two call the pending action's Open method instead of performing it.
		if(result.Error != null){
              Debug.Log("Login Error: " + result.Error);
			if(process == AfterLogin.ShareAch){
				lastResponse = "Error Response:\n" + result.Error;
			}
			else if(process == AfterLogin.ShareScore){
				HighScore.Instance.OpenShare();
			}
			else if(process == AfterLogin.InviteFirends){
				
				InviteFriends.Instance.OpenInvite();
			}
			else if(process == AfterLogin.ShareGameScore){
				GO_FBShareRecord.Instance.OpenShare();
			}
			
			
			if(MenuUIs.Instance != null){
				MenuUIs.Instance.fbConnectButton.isEnabled=true;
				MenuUIs.Instance.FBLoading.SetActive(false);
			}
		}
		else if(!FB.IsLoggedIn){
			lastResponse = "Giris yapilamadi";
			try{
				Analytics.Instance.TrackEvent("FB Login", "Giris yapilmadi", "Kullanici durdurdu", 0);
			}catch{}
			
			if(process == AfterLogin.ShareAch){
				lastResponse = "Login cancelled by Player";
			}
			else if(process == AfterLogin.ShareScore){
				HighScore.Instance.OpenShare();
			}
			else if(process == AfterLogin.InviteFirends){
				InviteFriends.Instance.OpenInvite();
			}
			else if(process == AfterLogin.ShareGameScore){
				GO_FBShareRecord.Instance.OpenShare();
			}
			
			if(MenuUIs.Instance != null){
				MenuUIs.Instance.fbConnectButton.isEnabled=true;
				MenuUIs.Instance.FBLoading.SetActive(false);
			}
		}
		else{
			
			
			
				
			lastResponse = "Login was successful!";
			
			
			if(MenuUIs.Instance != null){
				MenuUIs.Instance.fbConnectButton.isEnabled=true;
				
			}
			
			
			
			if(process == AfterLogin.ShareScore){
				HighScore.Instance.ShareScore();
			}
			else if(process == AfterLogin.ShareGameScore){
				GO_FBShareRecord.Instance.Share();
			}
			
			// Reset after the pending share runs, so a later plain login does not repeat it.
			process = AfterLogin.Default;
			
			if(MenuUIs.Instance != null){
				MenuUIs.Instance.FBLoading.SetActive(false);
			}

				
			OnLoggedIn();
			
			
		}
		Debug.Log(lastResponse);
	}

	
	
	
	public void OnLoggedIn(){		
		
		if(!FB.IsLoggedIn)
			return;
		
		
		 
 
	    if(MenuUIs.Instance != null){
	    	MenuUIs.Instance.fbLoginButton.SetActive(false);
	    	MenuUIs.Instance.fbLogoutButton.SetActive(true);
	    }
	    
	     
 

		// Profile and picture are requested side by side, each with its own callback and retry
		// counter; the profile query also asks for up to 200 friends.
		FB.API("/me?fields=id,first_name,last_name,email,gender,locale,friends.limit(200).fields(first_name,id)", HttpMethod.GET, MyProfileCallback);
		FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, MyPictureCallback);
		
	}
	
	
	
	
	public void CallFBLogout(){
		FB.Logout();
		
		if(MenuUIs.Instance != null){
			MenuUIs.Instance.fbLoginButton.SetActive(true);
			MenuUIs.Instance.fbLogoutButton.SetActive(false);
			
			// Logging out hides the profile view and shows the message object in its place;
			// MyPictureCallback does the reverse.
			MenuUIs.Instance.FBObj.SetActive(false);
			MenuUIs.Instance.messageObj.SetActive(true);
		}
	}
	
	
	

	/// <summary>
	/// Counts consecutive failed profile requests and is zeroed on success.
	/// </summary>
	int profileTried = 0;
	void MyProfileCallback(FBResult result) {
		
		
		Debug.Log("MyProfileCallback");
		
        if(result.Error != null){
			profileTried++;
	        Debug.Log(result.Error);
			
			// Retries stop after 50 failures in a row; the retry query leaves out the friends
			// field.
			if(profileTried<50)
				FB.API("/me?fields=id,first_name,last_name,email,gender,locale", HttpMethod.GET, MyProfileCallback);
			
			return;
        }
		 
		profileTried = 0;
		
		// The parsed profile is kept in the static field, and a non-empty first name becomes the
		// shared user name.
		profile = Util.DeserializeJSONProfile(result.Text);
		
		if(!string.IsNullOrEmpty(profile["first_name"])){
			GameManager.userName = profile["first_name"];
		}
		 
    }
	
	int pictureTried = 0;
	void MyPictureCallback(FBResult result) {
		
		Debug.Log("MyPictureCallback");
		
        if(result.Error != null){
			pictureTried++;
	        Debug.Log(result.Error);
			
			if(pictureTried< 50)
				FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, MyPictureCallback);
			
			return;
        }
		 
		pictureTried = 0;
		// The texture is cached in GameManager.picture, where FBPicture reads it when enabled.
		GameManager.picture = result.Texture;
		
		
		if(MenuUIs.Instance != null){
			MenuUIs.Instance.FBObj.SetActive(true);
			MenuUIs.Instance.messageObj.SetActive(false);
		}
		 
    }
	
	
}
