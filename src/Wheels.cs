/*
 * Car scene behaviours: CarCameras cycles through fixed cameras and a dynamic view, checkpoint
 * triggers report their time to LevelManager, exhaust particles fire when the sound component's
 * gear drops, and the mirror object hides itself when enabled.
 */
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public Camera mirror;
	
	public float viewDistance     = 10.0f;
	public float viewHeight		  = 3.5f;
	public float viewDamping	  = 3.0f;
	public float viewMinDistance  = 3.8f;
	public float viewMinHeight;
	public bool showFixedCams;
	public int startupFixedCam;
	
	public Camera[] FixedCameras;

    public Transform DriverFront;

    int m_currentFixedCam;
    Vector3 m_DriverViewAngles;
    public Vector3 getDriverViewAngles() { return m_DriverViewAngles; }

	void Start()
	{
        mirror.enabled = false;
        m_currentFixedCam = startupFixedCam;
        // An out-of-range startup index falls back to -1, meaning no fixed camera and the dynamic
        // view.
        if (m_currentFixedCam >= FixedCameras.Length) m_currentFixedCam = -1;
        for (int i = 0;	i < FixedCameras.Length; i++) FixedCameras[i].enabled = false;
        // Even the chosen camera stays off unless showFixedCams is set.
        if (m_currentFixedCam >= 0) FixedCameras[m_currentFixedCam].enabled = true && showFixedCams;
        if (DriverFront)
        {
            var fv = DriverFront.GetComponent<CamFreeView>();
            if (fv) fv.enabled = false;
            // The driver view's starting rotation is kept for getDriverViewAngles.
            m_DriverViewAngles = DriverFront.localEulerAngles;
        }
    }

	
	public void Next()
	{
		if (FixedCameras.Length == 0) return;

		if (m_currentFixedCam >= 0)
		{
			// Post-increment disables the current camera and then advances; with 3 cameras, index
			// 2 becomes 3, which fails the bound check and returns to -1.
			FixedCameras[m_currentFixedCam++].enabled = false;
			if (m_currentFixedCam < FixedCameras.Length)
				FixedCameras[m_currentFixedCam].enabled = true && showFixedCams;
			else	// back to dynamic
				m_currentFixedCam = -1;
		}
		else
		{
			m_currentFixedCam = 0;
			FixedCameras[m_currentFixedCam].enabled = true && showFixedCams;
		}
	}
}


public class CarCheckpointTime : MonoBehaviour
{
	public float time;

	void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.tag == "Car")
		{
			LevelManager.Instance.CheckpointPassed(time);
		}
	}
}




public class CarExhaust : MonoBehaviour
{
	new ParticleSystem particle;
	int lastGear;

	void Start()
	{
		particle = GetComponent<ParticleSystem>();
		particle.Stop();
		particle.loop = false;
	}

	void LateUpdate()
	{
		int gear = LevelManager.Instance.m_CarSound.currentGear;
		// A lower gear than on the last frame means a downshift; a burst that is already playing
		// is not restarted.
		if (gear < lastGear)
		{
			if (!particle.isPlaying)
			{
				particle.Play();
			}
		}
		lastGear = gear;
	}
}


public class CarInfo : MonoBehaviour
{
    public string index = string.Empty;
}






public class CarMirror : MonoBehaviour
{
    void OnEnable()
    {
        gameObject.SetActive(false);
    }
}
