/*
 * Each frame after movement, pins the camera to a pivot on the car that matches the selected
 * camera index.
 */
using UnityEngine;

public class CamFixPos : MonoBehaviour {

	Vector3 pos;

	void LateUpdate()
	{
		
		
		// Index 0 changes nothing here, leaving the camera to the smooth follow component.
		if(CameraControl.Instance.currentCamInd == 1)
		{
			transform.position = LevelManager.Instance.m_Car.windowPivot.position;
			
			transform.rotation = LevelManager.Instance.m_Car.windowPivot.rotation;
		}
		else if(CameraControl.Instance.currentCamInd == 2)
		{
			transform.position = LevelManager.Instance.m_Car.driverFrontPivot.position;
			
			transform.rotation = LevelManager.Instance.m_Car.driverFrontPivot.rotation;
		}
		
	}
}
