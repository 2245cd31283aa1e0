// Plain stand-in for the vehicle-physics package: a kinematic car. Gas speeds it up along its
// forward axis, the brake slows it and, from a standstill, reverses; steering turns it in
// proportion to its speed; the handbrake held while it steers at speed makes its wheels slip
// sideways, so the player can drift.
using System;
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public CarWheel WheelFL, WheelFR, WheelRL, WheelRR;
	public Transform CenterOfMass, windowPivot, driverFrontPivot;

	/// <summary>The driver's inputs: gas, brake and handbrake 0…1, steer −1…1.</summary>
	public float gasInput, brakeInput, handbrakeInput, steerInput;
	public bool brakePressed;
	public int gearInput = 1;

	const float acceleration = 8, braking = 15, maxSpeed = 40, maxReverse = 8, turnRate = 2, maxSteerAngle = 30;

	public float getSteerL () { return steerInput * maxSteerAngle; }
	public float getSteerR () { return steerInput * maxSteerAngle; }

	void FixedUpdate ()
	{
		float dt = Time.deltaTime;
		float speed = Vector3.Dot(rigidbody.velocity, transform.forward);
		brakePressed = brakeInput > 0;

		if (brakeInput > 0 && speed > 0.5f)
			speed = Math.Max(0, speed - braking * brakeInput * dt);
		else if (brakeInput > 0)
		{
			gearInput = -1;
			speed = Math.Max(-maxReverse, speed - acceleration * brakeInput * dt);
		}
		else if (gasInput > 0)
		{
			gearInput = 1;
			speed = Math.Min(maxSpeed, speed + acceleration * gasInput * dt);
		}
		else
			speed -= Math.Sign(speed) * Math.Min(Math.Abs(speed), dt);
		if (handbrakeInput > 0) speed -= Math.Sign(speed) * Math.Min(Math.Abs(speed), 3 * handbrakeInput * dt);

		transform.Rotate(0, steerInput * turnRate * speed * dt, 0);
		rigidbody.velocity = transform.forward * speed;

		bool drifting = handbrakeInput > 0 && steerInput != 0 && Math.Abs(speed) > 5;
		foreach (CarWheel wheel in new[] { WheelFL, WheelFR, WheelRL, WheelRR })
		{
			wheel.motorInput = gearInput == -1 ? -brakeInput : gasInput;
			wheel.brakeInput = speed > 0.5f ? brakeInput : 0;
			WheelCollider collider = wheel.getWheelCollider();
			collider.sidewaysSlip = drifting ? steerInput * speed : 0;
			collider.rpm = speed / (2 * (float)Math.PI * collider.radius) * 60;
		}
	}
}

public class CarWheel : MonoBehaviour
{
	public float motorInput, brakeInput;
	const float forwardPeakSlip = 1.5f, forwardMaxSlip = 4;

	public WheelCollider getWheelCollider () { return GetComponent<WheelCollider>(); }
	public float getForwardPeakSlip () { return forwardPeakSlip; }
	public float getForwardMaxSlip () { return forwardMaxSlip; }
}

public class CarSound : MonoBehaviour
{
	/// <summary>−1 in reverse, else a gear from the speed: one more each 10 m/s, up to 5.</summary>
	public int currentGear
	{
		get
		{
			CarControl car = GetComponent<CarControl>();
			return car.gearInput == -1 ? -1 : Math.Min(5, 1 + (int)(car.rigidbody.velocity.magnitude / 10));
		}
	}
}

public class CamFreeView : MonoBehaviour {}
