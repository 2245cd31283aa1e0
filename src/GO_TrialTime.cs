/*
 * On enable writes the formatted best trial time into this object's label.
 */
using UnityEngine;

public class GO_TrialTime : MonoBehaviour {

	
	
	void OnEnable () {
		
		
			UILabel label = GetComponent<UILabel>();
			
			label.text = Custom.FormatTime(LevelManager.Instance.bestTrialTime);
	}
}
