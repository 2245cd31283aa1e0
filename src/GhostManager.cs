/*
 * Records the player's drive and replays it as a ghost car. Recording is delegated to the player's
 * GhostObject, which fills the position, rotation and wheel lists. Playback spawns a ghost once
 * and hands it copies of those lists. The object deactivates itself when the level does not save
 * ghosts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostManager : MonoBehaviour
{
		
	private	GhostObject playerVCR, ghost;
	[HideInInspector]
	public List<Vector3>  positions = new List<Vector3>(),
							rotations = new List<Vector3>(),
							wheelRot = new List<Vector3>();
	public static GhostManager Instance;
	
	public float interval = 0.05f;
	public float playbackDamping = 10f;
	public string ground = "Kum";
	
	bool isRecording;
	
	Vector3 recordingStartPos;
	Quaternion recordingStartRot;
	
	
	bool playbackStarted;
	
	UIPlaySound sound;
	
	AudioSource source;
	
	void Awake()
	{
		Instance = this;
		
		sound = GetComponent<UIPlaySound>();
	}
	
	// Use this for initialization
	void Start ()
	{
		
		playerVCR = LevelManager.Instance.m_GhostObject;
		
		if(!LevelManager.Instance.saveGhost)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void Playback()
	{
		
		// Playback runs only once until the flag is reset, and never with nothing recorded.
		if(playbackStarted || positions.Count == 0)
			return;
		
		playbackStarted = true;
		
		if(ghost == null)
		{
			// The ghost is created for the current car at the first recorded position and
			// rotation.
			GameObject go = (GameObject)Instantiate(LevelManager.ghostCars[LevelManager.Instance.m_currentCar], positions[0], Quaternion.Euler(rotations[0]));
			ghost = go.GetComponent<GhostObject>();
		}
			
		
		if(ghost != null)
			ghost.Play( new List<Vector3>(positions), new List<Vector3>( rotations), new List<Vector3>(wheelRot));
	}
	
	private void PauseGhost()
	{
		
		ghost.Pause();
		playbackStarted = false;
	}
	
	
	public void StartRecording()
	{
		
		if(isRecording)
			return;
		
		isRecording = !isRecording;
		
		playerVCR.Record();
	}
	
	public void StopRecording()
	{
		
		isRecording = false;
		
		
		playerVCR.Stop();
	}
	
	public void Clear()
	{
		
		positions.Clear();
		rotations.Clear();
		wheelRot.Clear();
	}

	public void Pause()
	{
		
		
		playerVCR.Pause();
	}
	
	/// <summary>
	/// Order matters: recording stops, the flag is reset so Playback can start, playback gets
	/// copies of the last lap, then the buffers are cleared before any new recording.
	/// </summary>
	public void StartNewPlaybackAndRecord(bool recordAgain = false)
	{
		
		StopRecording();
		playbackStarted = false;
		Playback ();
		
		Clear();
		
		if(recordAgain)
			StartRecording();
	}
	
	
}
