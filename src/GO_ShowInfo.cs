/*
 * On enable shows the record object on a high score and the result object otherwise, never both at
 * once.
 */
using UnityEngine;

public class GO_ShowInfo : MonoBehaviour 
{
	public GameObject record;
	public GameObject result;
	 
	 
	void OnEnable () {
		
		
			if(GameOver.Instance.isHighScore){
				record.SetActive(true);
				result.SetActive(false);
			}
			else{
				record.SetActive(false);
				result.SetActive(true);
			}
 
	}
}
