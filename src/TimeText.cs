/*
 * Briefly shows a "+ time" bonus. Because a pending Hide is cancelled first, repeated calls stay
 * visible until one second after the last call.
 */
using UnityEngine;

public class TimeText : MonoBehaviour
{

	private UILabel txt;

	public static TimeText Instance;
    
	void Awake ()
	{
		txt = GetComponentInChildren<UILabel>();
		Instance = this;
	}

	public void ShowTime ( float time )
	{
		CancelInvoke ( "Hide" );
		
		txt.text 			= "+ " + time;
		
		TweenAlpha.Begin	( gameObject, 0.3f, 1 );
		
		Invoke ( "Hide", 1 );
	}

	private void Hide ()
	{
		TweenAlpha.Begin ( gameObject, 0.5f, 0 );
	}
}
