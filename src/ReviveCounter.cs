/*
 * Counts down before a revive and shows the go object at zero. Go then waits one second before
 * hiding everything and calling LevelManager.Revive.
 */
using UnityEngine;

public class ReviveCounter : MonoBehaviour {

	public GameObject go;
	private UILabel label;
	private float timeLeft;
	private float delta;
	public float countDownSeconds = 3;
	private bool spawn = true;

	void OnEnable ()
	{
		spawn 		= true;
		label 		= GetComponentInChildren<UILabel> ();
		timeLeft 	= countDownSeconds;
		label.text 	= timeLeft.ToString ();
		LevelUIs.Instance.blackOverlay.SetActive (false);
		LevelUIs.Instance.ingamePanel.SetActive (true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		delta = Time.deltaTime;
		timeLeft -= delta;
		// The label shows the ceiling, so from 3 it reads 3, 2, 1 and switches to go when timeLeft
		// reaches 0. spawn keeps that switch to once per enable.
		var seconds = Mathf.CeilToInt ( timeLeft );
		label.text = seconds.ToString();
		if ( seconds < 1 && spawn )
		{
			label.gameObject.SetActive ( false );
			go.SetActive ( true );
			spawn = false;
		}
	}

	public void Go ()
	{
		Invoke ( "StartGame", 1f );
	}

	void StartGame ()
	{
		go.SetActive ( false );
		// Reactivated before the object turns off because OnEnable finds the label with
		// GetComponentInChildren, which skips inactive children.
		label.gameObject.SetActive ( true );
		gameObject.SetActive ( false );
		LevelManager.Instance.Revive ();	
	}
}
