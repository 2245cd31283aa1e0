/*
 * Runs the pre-race countdown. Start resets the indicator objects, waits 2.3 seconds, plays a
 * sound and starts CountDown, which lights one more indicator about every 1.1 seconds. After three
 * ticks, Go sets the level to GameStart, swaps the indicators for the go object and restores
 * normal time scale. One second later, StartGame hides both go and this object.
 */
using UnityEngine;
using System.Collections;

public class Counter : MonoBehaviour {

	public GameObject[] off;
	public GameObject[] on;
	public GameObject go;
	

	public static Counter Instance;
	float timeLeft;
	public float countDownSeconds = 3;
	UIPlaySound sound;
	public bool startToCount = false;
	int counter = 0;
	float delta = 0;
	bool started;
	
	void Awake(){
		Instance = this;
		sound = GetComponent<UIPlaySound>();
	}
	
	IEnumerator Start(){
		started = false;
		timeLeft = countDownSeconds;
		
		
		
		// Activates the container two levels above the first indicator so the countdown panel is
		// visible.
		on[0].transform.parent.parent.gameObject.SetActive(true);
		
		foreach(GameObject o in off){
			o.SetActive(true);
		}
		
		foreach(GameObject o in on){
			o.SetActive(false);
		}
		
		on[0].SetActive(true);
		
		yield return new WaitForSeconds(2.3f);
		
		
		sound.Play();
		StartCoroutine("CountDown");
	}
	
	
	
	IEnumerator CountDown(){
		
		
		while(counter < 3){
			 
			yield return new WaitForSeconds(1.1f);
			 
			counter++;
			
			// The counter reaches 3 on the last tick. Only ticks 1 and 2 light an indicator,
			// because the third tick hands over to Go.
			if(counter < 3){
				on[counter].SetActive(true);
			}
		}
		 
		// Reset to 0 so that Go uses on[0], whose grandparent is the same panel container.
		counter = 0;
		
		Go();
		
		yield break;
    }
	
	
	
	
	public void Go(){
		
		LevelManager.Instance.gameState = LevelState.GameStart; 
		on[counter].transform.parent.parent.gameObject.SetActive(false);
		go.SetActive(true);
		
		
		
		Time.timeScale = 1;

		
		Invoke("StartGame",1);
	}
	
	public void StartGame(){
		
		go.SetActive(false);
		gameObject.SetActive(false);
		
	}
	
	
	
}
