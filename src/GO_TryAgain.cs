/*
 * When clicked while this component is enabled, shows the loading window, switches to the current
 * level again and hides the game-over window.
 */
using UnityEngine;

public class GO_TryAgain : MonoBehaviour {
	public GameObject inviteWindow;
	
	void OnClick(){
		
		if(this.enabled){
			
			
			
			
			 
			LevelUIs.Instance.loadingWindow.SetActive(true);
			GameManager.Instance.SwitchTo(GameManager.Instance.currentLevelInd);
			LevelUIs.Instance.gameOverWindow.SetActive(false);
		}
		
		
	}
	
	
}
