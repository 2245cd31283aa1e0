/*
 * Clicking shares the high score, but only when a HighScore instance exists.
 */
using UnityEngine;

public class FBShareScore : MonoBehaviour {
	void OnClick(){
		if(HighScore.Instance)
			HighScore.Instance.ShareScore();
	}
	
}
