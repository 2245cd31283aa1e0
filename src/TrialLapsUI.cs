using UnityEngine;

public class TrialLapsUI : MonoBehaviour
{

	private UILabel label;
	
	// Use this for initialization
	void Awake ()
	{
		label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts laps from 1, so lap index 2 of 3 shows LAP 3/3; after the last lap the label
		// keeps its final text.
		if (LevelManager.Instance.gameState != LevelState.GameOver && LevelManager.Instance.currentLapCount + 1 <= LevelManager.Instance.finishLapCount) 
		{
			label.text = "LAP " + (LevelManager.Instance.currentLapCount + 1) + "/" + LevelManager.Instance.finishLapCount;
		}
	}
}
