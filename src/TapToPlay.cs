/*
 * Resumes play from the tap-to-play prompt: it hides the prompt, sets GameStart, sets gas and gyro
 * by control scheme and restores timeScale, undoing WindowOpenClose's pause.
 */
using UnityEngine;

public class TapToPlay : MonoBehaviour {

	void OnClick ()
	{
		LevelUIs.Instance.GamePaused ( false );
		transform.parent.gameObject.SetActive ( false );
		LevelManager.Instance.gameState = LevelState.GameStart;
		// On-screen and Gyro hold the gas automatically, while GyroManual and any other scheme
		// leave it released. Only the two gyro schemes turn the gyroscope on.
		if ( GameManager.Instance.ctrl == Control.OnScreen ) 
		{
			LevelManager.Instance.GasPressed ( true );
			Input.gyro.enabled = false;
		}
		else if ( GameManager.Instance.ctrl == Control.Gyro ) {
			LevelManager.Instance.GasPressed ( true );
			Input.gyro.enabled = true;
		}
		else if ( GameManager.Instance.ctrl == Control.GyroManual ) 
		{
			LevelManager.Instance.GasPressed ( false );
			Input.gyro.enabled = true;
		}
		else {
			LevelManager.Instance.GasPressed ( false );
			Input.gyro.enabled = false;
		}
		Time.timeScale = 1;
		GameManager.Instance.OnGamePaused ( false );
	}
}
