/*
 * An OnClick message sent to its object is received and ignored.
 */
using UnityEngine;

public class Everyplay_Replay : MonoBehaviour {
	void OnClick(){
	}
}
