/*
 * Turns a press or release on a left or right arrow button into a signed steering value, -1 for
 * left and 1 for right, and passes it to the level manager.
 */
using UnityEngine;

public class Arrows : MonoBehaviour {
	
	public enum ArrowType{ Right, Left};
	public ArrowType arrow= ArrowType.Right;
	
	
	void OnPress(bool isPressed){
		short value = 0;
		
		if(arrow == ArrowType.Left){
			value = -1;
		}
		else{
			 value = 1;
		}
		
		LevelManager.Instance.ArrowPressed(isPressed, value);
		
	}
	
}
