/*
 * Opens and closes the pause and options windows, only while the level is Paused or GameStart. A
 * close button shows panel and hides its own parent. Pause sets the Paused state, freezes time
 * with timeScale 0 and shows panel, which TapToPlay later reverses. Options swaps panel in for its
 * parent.
 */
using UnityEngine;

public class WindowOpenClose : MonoBehaviour
{

	public GameObject panel;
	public Window window;
	public bool close;

	UIPlaySound sound;

    
	public enum Window
	{
		Pause,
		Options
	}
    
	// Use this for initialization
	void Awake ()
	{
		sound = GetComponent<UIPlaySound> ();
	}
	
	void OnClick ()
	{
		if (LevelManager.Instance.gameState != LevelState.Paused && LevelManager.Instance.gameState != LevelState.GameStart)
		{
			return;
		}
		if ( sound )
		{
			sound.Play ();
		}
		if (close)
		{
			try
			{
				panel.SetActive ( true );
				transform.parent.gameObject.SetActive ( false );
			}
			catch{}
		}
		else
		{
			if (window == Window.Pause)
			{
				LevelManager.Instance.gameState	= LevelState.Paused;
				LevelUIs.Instance.GamePaused ( true );
				Time.timeScale = 0;
				GameManager.Instance.OnGamePaused ( true );
				panel.SetActive ( true );
			}
			if (window == Window.Options)
			{
				panel.SetActive ( true );
				transform.parent.gameObject.SetActive ( false );
			}
		}
	}
}
