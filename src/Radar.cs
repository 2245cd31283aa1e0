/*
 * Draws the car blip, and in arenas the arrow blip, on a minimap centred on centerObject. DrawBlip
 * turns a target's world offset from centerObject into a map offset rotated by centerObject's
 * heading. It then scales that offset by mapScale and adds it to the map centre read from
 * centerObject's local position in OnEnable. The car blip is redrawn every frame; the arrow blip
 * only when the arena reports a change.
 */
using UnityEngine;

public class Radar : MonoBehaviour 
{
	public static Radar Instance;

	// Blips
	public Transform					carBlip;
	public Transform					targetBlip;

	// Centers
	public Transform 					centerObject;
	public Transform					playerTransform;
	public Transform					targetTransform;
	Transform							myTransform;

	public float						mapScale = 2.0f;
	Vector2								mapCenter = new Vector2(-210.0f, -210.0f);
	public float 						maxDist = 200f;

	
	void OnEnable ()
	{
		myTransform			= transform;
		
		mapCenter 			= new Vector2 ( centerObject.localPosition.x,
		                         			centerObject.localPosition.y );
	}
	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		DrawBlip ( "car", GameObject.FindGameObjectWithTag("Player").transform );
		// The arrow's blip moves each time the arena moves the arrow.
		if ( ArenaManager.Instance )
			EventDelegate.Add ( ArenaManager.Instance.onChange, DrawArrow );
	}

	void DrawArrow ()
	{
		DrawBlip ( "arrow", ArenaManager.Instance.arrow );
	}
	
	public void DrawBlip ( string	obj, Transform go ) 
	{
		Vector3 	centerPos;
		Vector3 	targetPos;
		float 		dist;
		float 		dx;
		float 		dz;
		float 		angle;
		float 		x;
		float 		y;
		
		
		
		centerPos 	= centerObject.position;
		targetPos 	= go.transform.position;
		dist 		= Vector3.Distance ( centerPos, targetPos );
		dx 			= centerPos.x - targetPos.x;
		dz 			= centerPos.z - targetPos.z;
		// With centerObject facing yaw 0, a target d units along +z gives atan2 180 and angle -90.
		// That makes x 0 and y -d, so the blip sits d·mapScale above the centre. A target along +x
		// gives angle -360 and sits to the right.
		angle 		= Mathf.Atan2 ( dx, dz ) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
		x 			= dist * Mathf.Cos ( angle * Mathf.Deg2Rad );
		y 			= dist * Mathf.Sin ( angle * Mathf.Deg2Rad );
		
		x 		*= mapScale;
		y 		*= mapScale;
		
		// A target farther than maxDist leaves its blip where it was last drawn.
		if ( dist <= maxDist ) 
		{
			// Any name other than "arrow" moves the car blip.
			if ( obj == "arrow" ) 
			{
				targetBlip.localPosition 	= new Vector3 ( mapCenter.x + x, mapCenter.y - y, 0 );
			}
			else 
			{
				carBlip.localPosition 		= new Vector3 ( mapCenter.x + x, mapCenter.y - y, 0 );
			}
		}
	}

	void LateUpdate () 
	{
		DrawBlip ( "car", LevelManager.Instance.m_Car.transform );
	}	
}
