/*
 * Shows the running drift hit count near the car and turns each finished combo into drift points
 * and a praise sign. Show displays the count and restarts a one-second Hide timer, so steady hits
 * keep it visible. When that timer runs out, Hide adds LevelManager's hits to driftPoint and
 * zeroes them. For large combos it also plays a clip and queues a praise object. The ShowPraise
 * coroutine, started in Awake, loops for the object's life and plays queued praises one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitText : MonoBehaviour 
{
	private UILabel txt;
	UIFollowTarget	follow;
	private UIPlaySound sound;
	public AudioClip[] clips;
	public GameObject perfect;
	public GameObject excellent;
	public GameObject outstanding;

	public static HitText Instance;

	GameObject  praise;
	GameObject  prevPraise;

	List<GameObject> praises = new List<GameObject> (  );

	void Awake () 
	{
		sound = GetComponent<UIPlaySound> ();
		txt = GetComponentInChildren<UILabel> ();
		Instance = this;
		transform.localScale = Vector3.one;
		follow = GetComponent<UIFollowTarget> ();
		
		// The label follows a car child named "HITTEXT" if one is found; otherwise following is
		// switched off.
		Transform hitText	= Custom.SearchHierarchyForBone(  LevelManager.Instance.m_Car.transform, "HITTEXT" );
		if ( hitText != null ) 
		{
			follow.target 	= hitText;
		}
		else 
		{
			follow.enabled	= false;
		}
		StartCoroutine ( "ShowPraise" );
	}

	public void DriftFailed ()
	{
		txt.text = "DRIFT FAILED";
		// Hits are cleared before Hide runs, so a failed drift adds nothing to driftPoint and
		// earns no praise.
		LevelManager.Instance.hits = 0;
		Hide ();
	}

	public void Show () 
	{
		// Outside active play, or before a time trial's race starts, the count is never shown and
		// Hide only fades it, leaving hits untouched.
		if (LevelManager.Instance.gameState != LevelState.GameStart || (GameManager.Instance.gameMode == GameMode.TimeTrial && !Timer.Instance.raceStarted)) 
		{
			Hide ();
			return;
		}
		CancelInvoke ( "Hide" );
		
		txt.text 			= LevelManager.Instance.hits.ToString() + " HIT";
		
		TweenAlpha.Begin	( gameObject, 0.2f, 1 );
		TweenScale.Begin	( gameObject, 1, Vector3.one );
		
		Invoke ( "Hide", 1 );
	}

	public void Hide ()
	{
		if (LevelManager.Instance.gameState != LevelState.GameStart || (GameManager.Instance.gameMode == GameMode.TimeTrial && !Timer.Instance.raceStarted)) 
		{
			TweenAlpha.Begin ( gameObject, 0.1f, 0 );
		}
		else
		{
			float 	praisePoint = LevelManager.Instance.hits;
			LevelManager.Instance.hits 			= 0;
			
			// The highest matching threshold wins: 1700 hits give excellent with clips[1], while
			// 900 gives no praise and no sound. Either way, all hits still go into driftPoint.
			if ( praisePoint >= 2000 ) 
			{
				praise 		= outstanding;
				LevelManager.Instance.outstanding++;
				sound.audioClip = clips[0];
				sound.Play ();
			}
			else if ( praisePoint >= 1500 ) 
			{
				praise 		= excellent;
				LevelManager.Instance.excelent++;
				sound.audioClip = clips[1];
				sound.Play ();
			}
			else if ( praisePoint >= 1000 ) 
			{
				praise 		= perfect;
				LevelManager.Instance.perfect++;
				sound.audioClip = clips[2];
				sound.Play ();
			}
			else
			{
				praise = null;
				sound.audioClip = null;
			}
			if ( praise != null ) 
			{
				praises.Add ( praise );
			}
			LevelManager.Instance.driftPoint	+= praisePoint;
			praisePoint 						= 0;
			
			TweenAlpha.Begin 	( gameObject, 0.6f, 0 );
			TweenScale.Begin 	( gameObject, 0.1f, new Vector3 ( 0.6f, 0.6f, 0.6f ) );
			transform.localScale 				= new Vector3 ( 0.6f, 0.6f, 0.6f );
		}
	}
	
	IEnumerator ShowPraise ()
	{
		while (true)
		{
		
			if ( CameraControl.Instance.currentCamInd == 0 ) 
			{
				follow.enabled 		= true;
			}
			else
			{
				// Cameras other than index 0 pin the label to a fixed spot instead of following
				// the car.
				transform.localPosition 	= new Vector3 ( 0, -660, 0 );
				txt.gameObject.SetActive 		( true );
				follow.enabled 		= false;
			}
			
			// Cache the list so that the newly added praise would be shown in the next cycle
			List<GameObject> signs = new List<GameObject> ( praises ); 
			// clear it before we start to display
			praises.Clear();
			
			if ( signs.Count > 0 && LevelManager.Instance.gameState != LevelState.GameOver ) 
			{
				foreach ( GameObject s in signs ) 
				{
					// Each sign rises from -150 to 220 and fades out, taking two seconds before
					// the next sign starts.
					s.transform.localPosition	= new Vector3 ( 0, -150, 0 );
					TweenAlpha.Begin 			( s, 0.3f, 1 );
					TweenPosition.Begin			( s, 0.5f, new Vector3 ( 0, 220,  0 ) );
					yield return new WaitForSeconds( 1 );
					TweenAlpha.Begin 			( s, 0.8f, 0 );
					yield return new WaitForSeconds( 1 );
					s.transform.localPosition	= new Vector3 ( 0, -150, 0 );
				}
				signs.Clear ();		
			}

			yield return null;
		}
	}	
}
