/*
 * On Awake shows the level's drift points, floored, as hits; when count is set the value is
 * animated through GameManager.Counter instead.
 */
using UnityEngine;



public class GO_Hit : MonoBehaviour {
	
	public bool count;
	UILabel label;
	
	void Awake(){
		label= GetComponent<UILabel>();
		
		int totalHits = Mathf.FloorToInt(LevelManager.Instance.driftPoint);
		
		if(count)
		GameManager.Instance.Counter( label, totalHits, "HIT", null);
		else{
			label.text = totalHits.ToString() + " HIT";
		}
		
	}
}
