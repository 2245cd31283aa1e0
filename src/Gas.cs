/*
 * Passes the gas button's press and release on to LevelManager.
 */
using UnityEngine;

public class Gas : MonoBehaviour
{

	void OnPress( bool isPressed )
	{
		LevelManager.Instance.GasPressed(isPressed);
	}
}
