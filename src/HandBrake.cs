/*
 * Passes the handbrake button's press and release on to LevelManager.
 */
using UnityEngine;

public class HandBrake : MonoBehaviour {

	void OnPress( bool isPressed )
	{
		LevelManager.Instance.HandBrakePressed(isPressed);
	}
	
}
