/*
 * Chooses between the smooth follow camera and the fixed pivot camera, restoring the last choice
 * saved under the key "cam" and saving every change.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	public int startupCamInd;
	
	public int currentCamInd;
	
	CamFixPos fixedPos;
	
	CamSmoothFollow smoothFollow;
	
	public static CameraControl Instance;
	
	void Awake () {
		
		Instance = this;
		
		fixedPos = GetComponent<CamFixPos>();
		smoothFollow = GetComponent<CamSmoothFollow>();
		
		if(ES2.Exists("cam"))
		{
			// Without a saved value, the follow camera at index 0 is used.
			startupCamInd = ES2.Load<int>("cam");
		}
		else
		{
			startupCamInd = 0;
		}
		
		
		
		if(startupCamInd == 0)
		{
			fixedPos.enabled = false;
			smoothFollow.enabled = true;
		}
		else
		{
			smoothFollow.enabled = false;
			fixedPos.enabled = true;
		}
		
		currentCamInd = startupCamInd;
		ES2.Save(currentCamInd, "cam");
	}

	public void SwitchCam()
	{
		// Cycles 0, 1, 2 and back to 0; indices 1 and 2 both use CamFixPos, which then picks the
		// pivot.
		currentCamInd ++;
		if(currentCamInd > 2)
			currentCamInd = 0;
		
		
		if(currentCamInd == 0)
		{
			fixedPos.enabled = false;
			smoothFollow.enabled = true;
		}
		else
		{
			smoothFollow.enabled = false;
			fixedPos.enabled = true;
		}
		
		ES2.Save(currentCamInd, "cam");
		
	}
}
