/*
 * Clicking this control logs out of Facebook through the shared connection helper.
 */
using UnityEngine;

public class FBLogout : MonoBehaviour {
	
	void OnClick(){
		FBConnect.Instance.CallFBLogout();	
	}
	
}
