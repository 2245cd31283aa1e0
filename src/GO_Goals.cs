/*
 * On Awake writes the level's passed-arrow count into its label with a GOALS suffix.
 */
using UnityEngine;

public class GO_Goals : MonoBehaviour {

	UILabel label;
	
	void Awake(){
		label= GetComponent<UILabel>();
		
		int totalGoals = LevelManager.Instance.passedArrows;
		
		label.text = totalGoals.ToString() + " GOALS";
		
	}
}
