/*
 * While recording, each GhostManager interval adds the car's position, Euler angles and CarVisuals
 * wheel rotation to GhostManager's shared lists. While playing, the object eases toward the sample
 * for the elapsed interval until the list runs out. Record and Play reset the one timer that both
 * modes use, and Update needs GhostManager.Instance to exist.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records the player's car into GhostManager, or plays a recording back on a ghost car.
/// </summary>
public class GhostObject : MonoBehaviour {

	bool recording, playing;
	float timer;
	List<Vector3> positions, rotations;

	public void Record ()
	{
		recording = true;
		timer = 0;
	}

	public void Stop ()
	{
		recording = false;
	}

	public void Pause ()
	{
		recording = false;
		playing = false;
	}

	public void Play (List<Vector3> positions, List<Vector3> rotations, List<Vector3> wheelRot)
	{
		this.positions = positions;
		this.rotations = rotations;
		transform.position = positions[0];
		transform.eulerAngles = rotations[0];
		timer = 0;
		playing = true;
	}

	void Update ()
	{
		float interval = GhostManager.Instance.interval;
		timer += Time.deltaTime;

		if(recording && timer >= interval)
		{
			// Subtracting keeps the leftover time, so samples stay on the interval grid: with
			// interval 0.1 and timer 0.13, 0.03 carries over to the next sample.
			timer -= interval;
			GhostManager.Instance.positions.Add(transform.position);
			GhostManager.Instance.rotations.Add(transform.eulerAngles);
			GhostManager.Instance.wheelRot.Add(GetComponent<CarVisuals>().wheelRot);
		}

		if(playing)
		{
			// One sample per interval, eased toward by playbackDamping.
			int i = Mathf.FloorToInt(timer / interval);
			if(i >= positions.Count)
			{
				playing = false;
				return;
			}
			float t = Time.deltaTime * GhostManager.Instance.playbackDamping;
			transform.position = Vector3.Lerp(transform.position, positions[i], t);
			Vector3 e = transform.eulerAngles;
			transform.eulerAngles = new Vector3(Mathf.LerpAngle(e.x, rotations[i].x, t), Mathf.LerpAngle(e.y, rotations[i].y, t), Mathf.LerpAngle(e.z, rotations[i].z, t));
		}
	}
}
