/*
 * Shows the level's earned money by counting up with a sound through GameManager.Counter. Start
 * first waits 0.2 seconds, and on a high score the count is held back a further 3.02 seconds
 * through StartToCount.
 */
using UnityEngine;
using System.Collections;

public class GO_Money : MonoBehaviour {
	UILabel label;
	
	UIPlaySound sound;
	
	IEnumerator Start(){
		
		yield return new WaitForSeconds(0.2f);
		
		label = GetComponent<UILabel>();
		sound = GetComponent<UIPlaySound>();
		
		target = GameOver.Instance.levelMoney;
		
		
		
		
		
		if(GameOver.Instance.isHighScore)
		Invoke("StartToCount", 3.02f);
		else
		GameManager.Instance.Counter( label, target, string.Empty, sound);
		
		yield break;
	}
	
	
	long target;
	
	void StartToCount(){
		GameManager.Instance.Counter( label, target, string.Empty, sound);
	}
}
