/*
 * Drives the level clock label. In time trials it counts up from zero once raceStarted is set. In
 * Survival and Arena it counts LevelManager.time down during GameStart, sets Timeout at zero and
 * shows whole seconds. After a checkpoint has been passed, falling under ten seconds turns the
 * label and icon red and plays the warning sound. Returning to ten or more turns them white and
 * stops it.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public GameObject icon;

	private UILabel txt;
	private AudioSource	sound;
	public static Timer Instance;
	public bool raceStarted;

	public float orgVol = 1;
	
	void Awake ()
	{
		Instance = this;
		raceStarted = false;
	}

	void Start ()
	{
		sound 		= GetComponent<AudioSource> ();
		txt			= GetComponent<UILabel> ();
		if (GameManager.Instance.gameMode == GameMode.Survival) 
		{
			txt.text 	= Mathf.FloorToInt ( LevelManager.Instance.time ).ToString ();
		}
		if (GameManager.Instance.gameMode == GameMode.TimeTrial) 
		{
			txt.text 	= "TIME 00:00.00";
			// Time trials reset the shared LevelManager.time because here it counts up from zero.
			LevelManager.Instance.time = 0;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (GameManager.Instance.gameMode == GameMode.TimeTrial) 
		{
			if (!raceStarted) 
			{
				sound.Pause();
				return;
			}
			LevelManager.Instance.time += Time.deltaTime;
			txt.text = "TIME " + Custom.FormatTime(LevelManager.Instance.time);
		}
		else if (GameManager.Instance.gameMode == GameMode.Survival || GameManager.Instance.gameMode == GameMode.Arena)
		{
			if (LevelManager.Instance.gameState == LevelState.Idle) {
				sound.Pause();
				return;
			}
			if (LevelManager.Instance.gameState == LevelState.GameStart) {
				LevelManager.Instance.time -= Time.deltaTime;
			}
			// Outside Idle and GameOver the state is overwritten each frame: Timeout once time
			// reaches 0, otherwise GameStart with gas held for on-screen and gyro controls.
			if (LevelManager.Instance.gameState != LevelState.GameOver) 
			{
				if (LevelManager.Instance.time <= 0) {
					LevelManager.Instance.gameState = LevelState.Timeout;
				}
				else {
					LevelManager.Instance.gameState = LevelState.GameStart;
					if (GameManager.Instance.ctrl == Control.OnScreen || GameManager.Instance.ctrl == Control.Gyro ) 
					{
						LevelManager.Instance.GasPressed(true);
					}
				}
			}
			else 
			{
				sound.Stop ();
				return;
			}
			
			// Volume follows the global setting every frame.
			sound.volume = orgVol * GameManager.volume;
			if (LevelManager.Instance.passedCheckpoints > 0) {
				if (LevelManager.Instance.time < 10) {
					// Tweens start only while the label is exactly white or red, so a running
					// colour change isn't restarted every frame.
					if (txt.color == Color.white) {
						TweenColor.Begin (gameObject, 0.5f, Color.red);
						TweenColor.Begin (icon, 0.5f, Color.red);
						
					}
					if (sound == null || !sound.isPlaying) {
						sound.Play();
					}
					else {
						sound.loop = true;
					}
				}
				else {
					
					
					if (txt.color == Color.red) {
						TweenColor.Begin (gameObject, 0.5f, Color.white);
						TweenColor.Begin (icon, 0.5f, Color.white);
					}
					
					if (sound.audio != null && sound.isPlaying) {
						sound.loop = false;
						sound.Stop(); 
					}
				}
			}
			// Shown as whole seconds and never below zero, so 9.7 shows 9 and -0.3 shows 0.
			var t = Mathf.FloorToInt(LevelManager.Instance.time);
			if ( t < 0 ) t = 0;
			
			txt.text = t.ToString();
		}
	}
}
