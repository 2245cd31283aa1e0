/*
 * Every frame, after the updates, copies the level's passed-arrow count and drift points into the
 * goals and hits labels.
 */
using UnityEngine;

public class ArenaGoalsAndHitsUI : MonoBehaviour {

	[SerializeField]
	UILabel goalsLabel;
	
	[SerializeField]
	UILabel hitsLabel;
	
	void LateUpdate(){
		goalsLabel.text = "GOALS: " + LevelManager.Instance.passedArrows;
		hitsLabel.text = LevelManager.Instance.driftPoint + "HIT";
	}
}
