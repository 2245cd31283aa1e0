using UnityEngine;

public class LevelUIs : MonoBehaviour {

	public static LevelUIs Instance;

	public GameObject loadingWindow;
	public GameObject reviveWindow;
	public GameObject ingamePanel;
	public GameObject gameOverWindow;
	public GameObject blackOverlay;
	public GameObject tapToPlay;
	public GameObject radar;
	public GameObject intro;

	void Awake ()
	{
		Instance = this;
	}

	public void GamePaused (bool paused)
	{
		// The black overlay shows exactly while the game is paused.
		blackOverlay.SetActive(paused);
	}

	public void ShowRadar (bool show)
	{
		radar.SetActive(show);
	}
}
