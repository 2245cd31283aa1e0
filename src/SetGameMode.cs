/*
 * Turns on the timer in Survival and Arena and the distance display in Survival only. Other modes
 * leave both as the scene set them.
 */
using UnityEngine;

public class SetGameMode : MonoBehaviour {

	public GameObject timer;
	public GameObject distance;
	// Use this for initialization
	void Awake () 
	{
		if (GameManager.Instance.gameMode == GameMode.Survival) 
		{
			timer.SetActive (true);
			distance.SetActive (true);
		}
		if (GameManager.Instance.gameMode == GameMode.Arena) 
		{
			timer.SetActive (true);
		}
		
	}
}
