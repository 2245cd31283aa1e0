/*
 * Forwards each press and each release of this control to the level manager's brake handling.
 */
using UnityEngine;

public class Brake : MonoBehaviour {
	
	
	void OnPress(bool isPressed){
		LevelManager.Instance.BrakePressed(isPressed);
	}
}
