/*
 * Has no behaviour; both Unity callbacks are empty.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	void Start ()
	{
	}
	
	void Update () {
	
	}
}
