/*
 * Shows the revive price, a literal kept equal to the 6000 that Revive charges.
 */
using UnityEngine;

public class RevivePrice : MonoBehaviour {

	private UILabel label;
	
	void Awake () 
	{
		label	= GetComponent<UILabel> ();
		label.text = 6000.ToString ();
	}
}
