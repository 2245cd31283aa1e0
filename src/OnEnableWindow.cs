/*
 * Plays an opening effect each time the object is enabled: the attached sound, then a fade to
 * toAlpha or a scale up from 0.1, over duration seconds. For fades it records the panel's alpha,
 * or the sprite's if there is no panel, and restores it on disable so each opening fades from the
 * same value. Position runs no tween.
 */
using UnityEngine;

public class OnEnableWindow : MonoBehaviour {

	[SerializeField] private Tween tween;
	[SerializeField] private float duration;
	[SerializeField] private UIPanel panel;
	[SerializeField] private UISprite sprite;

	UIPlaySound sound;
	[SerializeField] private float toAlpha = 0.8f;
	float fromAlpha;

	[SerializeField]
	private enum Tween
	{
		Alpha,
		Scale,
		Position
	}

	void OnEnable () 
	{
		if ( panel != null ) 
		{
			fromAlpha = panel.alpha;
		}
		else if ( sprite != null ) 
		{
			fromAlpha = sprite.alpha;
		}
		sound = GetComponent<UIPlaySound> ();
		
		if (sound)
		{
			sound.Play ();
		}

		switch ( tween ) 
		{
			case Tween.Alpha 		: TweenAlpha.Begin 	( gameObject, duration, toAlpha );
									break;
			case Tween.Scale 		: transform.localScale 	= new Vector3 ( 0.1f, 0.1f, 0.1f );
									  TweenScale.Begin 	( gameObject, duration, Vector3.one );
									break;
		}
	}

	void OnDisable () 
	{
		if ( tween == Tween.Alpha ) 
		{
			if ( panel != null ) 
			{
				panel.alpha = fromAlpha;
			}
			if ( sprite != null ) 
			{
				sprite.alpha = fromAlpha;
			}
		}
	}
}
