/*
 * Hides itself on enable if the user is logged in to game services; a click hides it and shows the
 * game-over loading message.
 */
using UnityEngine;

public class GO_ConnectGPGS : MonoBehaviour {
	
	void OnEnable () {
		if(GameServices.Instance.IsUserLoggedIn){
			this.gameObject.SetActive(false);
		}
	}
	
	void OnClick () {
		this.gameObject.SetActive(false);
		GameOver.Instance.LoadingMsg();
	}
	
	
}
