/*
 * Clicking this control starts a Facebook login through the shared connection helper.
 */
using UnityEngine;

public class FBLogin : MonoBehaviour {
	
	void OnClick(){
		FBConnect.Instance.CallFBLogin();	
	}
	
}
