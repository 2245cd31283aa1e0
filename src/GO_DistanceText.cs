/*
 * On Awake shows the level's distance in whole metres, animated through GameManager.Counter on a
 * high score and set directly otherwise.
 */
using UnityEngine;

public class GO_DistanceText : MonoBehaviour {

	UILabel label;
	
	void Awake(){
		label= GetComponent<UILabel>();
		
		// Convert.ToInt32 rounds to the nearest integer, so 12.6 becomes 13, unlike the floor used
		// on other screens.
		int totalDist = System.Convert.ToInt32(LevelManager.Instance.distance);
		
		if(GameOver.Instance.isHighScore)
		GameManager.Instance.Counter( label, totalDist, "M", null);
		else
			label.text = totalDist.ToString() + " M";
		
	}
}
