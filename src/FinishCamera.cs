/*
 * Points this camera at the car every frame until the game is over, then disables itself.
 */
using UnityEngine;

public class FinishCamera : MonoBehaviour {

	void LateUpdate () {
		
		if(enabled)
		{
			if(LevelManager.Instance.gameState == LevelState.GameOver)
			{
				enabled = false;
				return;
			}
			
			Vector3 carPos = LevelManager.Instance.m_Car.transform.position;
			
			transform.LookAt(carPos);
			
			
			
			
		}
		
	}
}
