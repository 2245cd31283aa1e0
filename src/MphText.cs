/*
 * Shows the car's ground speed in miles per hour as a whole number each frame.
 */
using UnityEngine;

public class MphText : MonoBehaviour
{

	private UILabel txt;
	private CarControl Car;

	// Use this for initialization
	void Start ()
	{
		txt = GetComponent<UILabel>();
		Car = LevelManager.Instance.m_Car;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
	    // Only the forward and sideways parts of the velocity count, so vertical motion is left
	    // out.
	    float velX          = Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward);
	    float velY          = Vector3.Dot(Car.rigidbody.velocity, Car.transform.right);
		var speed 			= new Vector2( velX , velY ).magnitude;
		// 2.237 converts metres per second to miles per hour, so 20 m/s shows "45".
		txt.text 			= string.Format ("{0:0.}", speed * 2.237);
	}
}
