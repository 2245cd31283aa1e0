using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One per level: hands the player's input to the car and keeps the state of the run.
/// </summary>
public class LevelManager : MonoBehaviour {

	public static LevelManager Instance;

	public CarControl m_Car;
	public CarSound m_CarSound;
	public CarVisuals m_CarVisuals;
	public GhostObject m_GhostObject;
	public Texture cubeMap;
	public Transform playerRadarObj;
	public GameObject asphaltParticle;
	public GameObject[] levelParticle;
	public GameObject[] ghostCarPrefabs;
	public CamValues[] camValues;

	public bool saveGhost;
	public int finishLapCount = 3;
	public float moneyPerDrift = 1;
	public int moneyPerArrow = 50;
	// Starting seconds in survival and arena; counts down from here.
	public float time = 30;

	public static Dictionary<string, GameObject> ghostCars = new Dictionary<string, GameObject>();
	public Dictionary<CarName, CamValues> camValuesDic = new Dictionary<CarName, CamValues>();
	[HideInInspector]
	public string m_currentCar;

	[HideInInspector]
	public LevelState gameState = LevelState.Idle;
	[HideInInspector]
	public float distance, driftPoint, hits, bestTrialTime;
	[HideInInspector]
	public int passedArrows, passedCheckpoints, currentLapCount, revive, outstanding, excelent, perfect;
	[HideInInspector]
	public bool isDrifting;
	public Dictionary<string, bool> wheelDrifting = new Dictionary<string, bool>();

	float startTime;
	bool timedOut;

	void Awake ()
	{
		Instance = this;
		startTime = time;
		m_currentCar = m_Car.GetComponent<CarInfo>().index;

		ghostCars.Clear();
		foreach(GameObject car in ghostCarPrefabs)
			ghostCars[car.GetComponent<CarInfo>().index] = car;

		foreach(CamValues values in camValues)
			camValuesDic[values.car] = values;
	}

	void Update ()
	{
		// Tilt steers instead of the arrows while the gyro is on.
		if((GameManager.Instance.ctrl == Control.Gyro || GameManager.Instance.ctrl == Control.GyroManual) && Input.gyro.enabled)
			m_Car.steerInput = Mathf.Clamp(Input.acceleration.x, -1, 1);

		if(gameState == LevelState.Timeout && !timedOut)
		{
			timedOut = true;
			GasPressed(false);
			LevelUIs.Instance.ingamePanel.SetActive(false);
			LevelUIs.Instance.reviveWindow.SetActive(true);
		}
	}

	/// <summary>
	/// A wheel drifts while grounded with a sideways slip over 5, where CarVisuals starts tyre smoke.
	/// </summary>
	void FixedUpdate ()
	{
		foreach(CarWheel wheel in new CarWheel[] { m_Car.WheelFL, m_Car.WheelFR, m_Car.WheelRL, m_Car.WheelRR })
		{
			WheelHit hit;
			wheelDrifting[wheel.gameObject.name] = wheel.getWheelCollider().GetGroundHit(out hit) && Mathf.Abs(hit.sidewaysSlip) > 5;
		}
	}

	public void GasPressed (bool isPressed)
	{
		m_Car.gasInput = isPressed ? 1 : 0;
	}

	public void BrakePressed (bool isPressed)
	{
		m_Car.brakeInput = isPressed ? 1 : 0;
	}

	public void HandBrakePressed (bool isPressed)
	{
		m_Car.handbrakeInput = isPressed ? 1 : 0;
	}

	public void ArrowPressed (bool isPressed, short value)
	{
		m_Car.steerInput = isPressed ? value : 0;
	}

	public void Revive ()
	{
		time = startTime;
		timedOut = false;
		LevelUIs.Instance.intro.SetActive(true);
		// Set after the intro reads Timeout for its revive branch; play waits on TapToPlay.
		gameState = LevelState.Idle;
	}

	public void OpenGameOverPanel ()
	{
		gameState = LevelState.GameOver;
		GasPressed(false);
		LevelUIs.Instance.reviveWindow.SetActive(false);
		LevelUIs.Instance.ingamePanel.SetActive(false);
		LevelUIs.Instance.gameOverWindow.SetActive(true);
	}

	/// <summary>
	/// In survival and arena a checkpoint adds time. In a time trial it is the lap line: the first
	/// pass starts the clock, each later pass ends a lap.
	/// </summary>
	public void CheckpointPassed (float seconds)
	{
		if(GameManager.Instance.gameMode != GameMode.TimeTrial)
		{
			time += seconds;
			passedCheckpoints ++;
			TimeText.Instance.ShowTime(seconds);
			return;
		}

		if(!Timer.Instance.raceStarted)
		{
			Timer.Instance.raceStarted = true;
			if(saveGhost)
				GhostManager.Instance.StartRecording();
			return;
		}

		if(bestTrialTime == 0 || time < bestTrialTime)
		{
			bestTrialTime = time;
			BestTimeUI.Instance.ShowBest();
		}
		currentLapCount ++;
		time = 0;

		// The finished lap replays while the next one records.
		if(saveGhost)
			GhostManager.Instance.StartNewPlaybackAndRecord(currentLapCount < finishLapCount);

		if(currentLapCount >= finishLapCount)
		{
			gameState = LevelState.Finished;
			OpenGameOverPanel();
		}
	}
}
