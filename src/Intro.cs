/*
 * Fades the intro panel and shows the radar after it. After a fresh start or a finish it fades out
 * fully and then deactivates itself. In any other level state (a revive) it fades only partly,
 * stays active and shows tap-to-play. OnDisable restores full alpha for the next enable.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{

	private UIPanel panel;
	private float to;
	private float startTime = 2;
	private bool disable = true;

	void OnEnable () 
	{
		LevelUIs.Instance.ShowRadar (false);
		panel = GetComponent<UIPanel>();
		// Drops a deactivation still pending from an earlier enable.
		CancelInvoke ( "Disabled" );
		if (LevelManager.Instance.gameState != LevelState.Idle && 
			LevelManager.Instance.gameState != LevelState.GameStart &&
			LevelManager.Instance.gameState != LevelState.Finished &&
			LevelManager.Instance.gameState != LevelState.Aborted &&
		    LevelManager.Instance.gameState != LevelState.ReadyToStart) 
		{
			//--------------- REVIVE -----------------//
			startTime 	= 0.4f;
			to 			= 0.45f;
			disable 	= false;
			Invoke ( "TapToPlay", startTime );
		}
		else 
		{
			//--------------- NEW START -----------------//
			to 			= 0;
			startTime 	= 0.7f;
			disable 	= true;
		}
		Invoke ( "SetAlpha", startTime );
	}

	void TapToPlay()
	{
		LevelUIs.Instance.tapToPlay.SetActive (true);
	}

	void SetAlpha ()
	{
		TweenAlpha.Begin ( gameObject, 1.5f, to );
		Invoke ( "ShowRadar", 0.7f );
		if ( disable ) Invoke ( "Disabled", 2 );
	}
	
	void ShowRadar ()
	{
		LevelUIs.Instance.ShowRadar (true);
	}

	void Disabled ()
	{
		gameObject.SetActive ( false );
	}

	void OnDisable () 
	{
		panel.alpha = 1;
	}

}
