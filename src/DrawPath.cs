/*
 * Draws editor gizmos for waypoints, using the children of this object as a chain of points joined
 * by lines.
 */
using UnityEngine;

public class DrawPath : MonoBehaviour {

	
	public Transform[] wayPoints;
	Vector3 lastPos;

	void OnDrawGizmos () {
		wayPoints = GetComponentsInChildren<Transform>();
		lastPos = transform.position;
		int count = 0;
		foreach(Transform marker in wayPoints)
		{
			count++;
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(marker.position, 0.5f);
			
			Gizmos.color = Color.blue;
			// The first transform found is this object itself, so the chain starts with a
			// zero-length line at the parent.
			Gizmos.DrawLine(marker.position, lastPos);
			
			lastPos = marker.position;
		}
		
		lastPos = transform.position;
	}
}
