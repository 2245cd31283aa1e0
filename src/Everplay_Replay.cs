using UnityEngine;

public class Everplay_Replay : MonoBehaviour {
	void OnClick(){
	}
}
