/*
 * Shows a driver's name in upper case on a label, and makes the follow component track the given
 * transform.
 */
using UnityEngine;

public class CarGUI : MonoBehaviour {
	public UILabel username;
	public UITexture picture;
	public UIFollowTarget follow;
 
	
	void OnEnable () {
		
		// The follow component is fetched on each enable, so ShowDriver depends on the object
		// having been enabled first.
		follow = GetComponent<UIFollowTarget>();
		
	}
	
	
	public void ShowDriver(string _name, Texture _pic, Transform target){
		username.text = _name.ToUpper();
		
		follow.target = target;
		
	}
	
	
}
