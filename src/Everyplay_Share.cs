/*
 * A clickable component whose click handler does nothing.
 */
using UnityEngine;

public class Everyplay_Share : MonoBehaviour {
	
	void OnClick(){
	}
}
