/*
 * Handles the car reaching an arrow by playing a sound, adding the bonus time, counting the arrow
 * and asking ArenaManager to place the next one.
 */
using UnityEngine;

public class ArrowTrigger : MonoBehaviour {

	UIPlaySound sound;
	
	float time;
	
	void OnEnable () 
	{
		sound = GetComponent<UIPlaySound>();
	}
	
	void OnTriggerEnter(Collider obj)
	{
		
		// The bonus is read before SpawnArrow changes the first-spawn state, so the first arrow
		// still awards its own amount.
		time = ArenaManager.Instance.arrowTime;
		
		if(obj.gameObject.tag == "Car")
		{
			try{
				sound.Play();
			}catch{}
			
			LevelManager.Instance.time += time;
			
			LevelManager.Instance.passedArrows ++;
			
			TimeText.Instance.ShowTime(time);
			
			ArenaManager.Instance.SpawnArrow(false);
		}
	}
}
