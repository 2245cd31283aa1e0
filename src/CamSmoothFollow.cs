using UnityEngine;

public class CamSmoothFollow : MonoBehaviour {

public Transform target;
	private float orgDistance;

	[SerializeField]
	private float zoomSpeed = 2f;
	
	[HideInInspector]
	public bool reset = true;

	private float driftDistance = 4f;
	private float distance = 4.4f;
	private float height = 1.3f;
	[SerializeField]
	private float targetHeightRatio = 0.5f;
	[SerializeField]
	private float heightDamping=2.0f;
	[SerializeField]
	private float rotationDamping=3.0f;
	private float wantedRotationAngle;
	[SerializeField]
	private bool followVelocity;
	[SerializeField]
	private float velocityDamping=5.0f;
	private Vector3 lastPos = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;

	private Transform myTransform;

	private CarName carName;

	void  Awake (){
		myTransform = transform;
		orgDistance = distance;
	}

	void Start()
	{
		// The name is trimmed before the lookup. Height, distance and driftDistance from the
		// per-car table replace the field defaults.
		carName =  GV.carsByInd[LevelManager.Instance.m_currentCar.Trim()];
		height = LevelManager.Instance.camValuesDic[carName].height;
		distance = LevelManager.Instance.camValuesDic[carName].distance;
		// orgDistance is reset so the non-drift zoom returns to the per-car distance, not the
		// field default.
		orgDistance = distance;
		
		driftDistance = LevelManager.Instance.camValuesDic[carName].driftDistance;
	}

	void  LateUpdate (){
		
		if(LevelManager.Instance.m_Car != null && LevelManager.Instance.m_CarVisuals != null)
		{
			if(LevelManager.Instance.isDrifting)
			{
				// Eases toward driftDistance while drifting and back to orgDistance otherwise. At
				// zoomSpeed 2 and 60 fps, each frame closes about 3% of the gap (2 × 1/60).
				distance = Mathf.Lerp(distance, driftDistance, Time.deltaTime * zoomSpeed);
			}
			else
			{
				distance = Mathf.Lerp(distance, orgDistance, Time.deltaTime * zoomSpeed);
			}
		
		}
		
		// On reset, lastPos snaps to the target so the next frame's velocity is zero, and the
		// heading starts from the target's yaw.
		if(reset)
		{
			lastPos = target.position;
			wantedRotationAngle = target.eulerAngles.y;
			this.currentVelocity = target.forward*2;
			reset = false;
		}

		
		// This local shadows the field. It holds the raw per-frame velocity flattened to the
		// ground plane, while the field keeps the smoothed value.
		var currentVelocity = (target.position - lastPos)/Time.deltaTime;
		currentVelocity.y = 0;

		// When the character's velocity is significant we change the direction the camera is heading in
		if (currentVelocity.magnitude > 1){
			
			// At 1 unit/s or below the heading is kept, so a stopped car does not swing the
			// camera.
			this.currentVelocity = Vector3.Lerp (this.currentVelocity, currentVelocity, velocityDamping*Time.deltaTime);

			// Adjust the easing of the follow cam depending on the speed of the car
			wantedRotationAngle = Mathf.Atan2(this.currentVelocity.x, this.currentVelocity.z) * Mathf.Rad2Deg;
		}

		lastPos = target.position;
		
		// With followVelocity off, the camera tracks the car's facing instead of its direction of
		// travel.
		if (!followVelocity)
			wantedRotationAngle = target.eulerAngles.y;

		// Calculate the current rotation angles
		var wantedHeight = target.position.y + height;

		float currentRotationAngle = myTransform.eulerAngles.y;
		float currentHeight = myTransform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		myTransform.position = target.position;
		myTransform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		var vector = myTransform.position;
		vector.y = currentHeight;
		myTransform.position = vector;

		// Always look at the target
		if(target.rigidbody)
		{
			// Scale is divided out here because TransformPoint applies the transform's scale
			// again.
			Vector3 rigidBoddyCenter =  Vector3.Scale(target.rigidbody.centerOfMass, new Vector3(1f / target.localScale.x, 1f / target.localScale.y, 1f / target.localScale.z));
			rigidBoddyCenter = target.TransformPoint(rigidBoddyCenter);
			
			// The look point is raised by height × targetHeightRatio, which is 0.65 with the field
			// defaults (1.3 × 0.5).
			myTransform.LookAt (rigidBoddyCenter + Vector3.up * height * targetHeightRatio);
		}
		else
		{
			myTransform.LookAt(target.position + Vector3.up * height * targetHeightRatio);
		}
	}
}
