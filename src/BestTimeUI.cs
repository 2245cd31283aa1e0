/*
 * Registers itself as the static instance on Awake, so other code can call ShowBest to write the
 * level's formatted best trial time into its label.
 */
using UnityEngine;

public class BestTimeUI : MonoBehaviour {
	
	public static BestTimeUI Instance;
	UILabel label;
	
	void Awake(){
		Instance = this;
		label = GetComponent<UILabel>();
	}
	
	public void ShowBest(){
		label.text = "BEST "+ Custom.FormatTime(LevelManager.Instance.bestTrialTime);
	}
}
