/*
 * Shows the loading window and reloads the current level on click.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour {

	void OnClick () 
	{
		LevelUIs.Instance.loadingWindow.SetActive ( true );
		GameManager.Instance.SwitchTo ( GameManager.Instance.currentLevelInd );
	}

}
