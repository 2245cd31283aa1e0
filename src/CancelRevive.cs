/*
 * Clicking this control skips reviving and opens the game-over panel through the level manager.
 */
using UnityEngine;

public class CancelRevive : MonoBehaviour {
	
	
	void OnClick(){
		LevelManager.Instance.OpenGameOverPanel();
	}
	
}
