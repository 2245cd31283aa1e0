/*
 * Shows the loading window and switches to level 0 on click.
 */
using UnityEngine;

public class SwitchLevel : MonoBehaviour {

	void OnClick () 
	{
		LevelUIs.Instance.loadingWindow.SetActive ( true );
		GameManager.Instance.SwitchTo (0);
	}
}
