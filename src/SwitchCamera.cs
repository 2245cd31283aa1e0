/*
 * Asks CameraControl to switch camera on each click.
 */
using UnityEngine;

public class SwitchCamera : MonoBehaviour
{

	void OnClick ()
	{
		CameraControl.Instance.SwitchCam();
	}
	
}
