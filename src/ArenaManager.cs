/*
 * Moves one checkpoint arrow between spawn points under a parent transform and notifies listeners
 * and a radar marker after each move. The first arrow goes to a fixed point. Each later arrow goes
 * to a random point whose distance from the car falls in a range. That range, and the time bonus
 * for reaching an arrow, widen once enough arrows have been passed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ArenaManager : MonoBehaviour {

	public static ArenaManager Instance;
	
	List<Transform> spawnPoints = new List<Transform>();
	List<Transform> selectibleSpawns = new List<Transform>();
	
	[SerializeField] Transform firstSpawnPoint, radarObj;
	public Transform arrow;
	
	[SerializeField] Transform arrowSpawnParent;
	
	[HideInInspector]
	public List<EventDelegate> onChange = new List<EventDelegate>();
	
	
	bool firstSpawn;
	
	[SerializeField]
	int levelUpGoal = 5;
	int goals;
	
	[SerializeField]
	float firstTme = 10f;
	[SerializeField]
	float lastTime = 15f;
	
	[SerializeField]
	float firstMinDistance = 100;
	[SerializeField]
	float lastMinDistance = 160;
	[SerializeField]
	float firstMaxDistance = 160;
	[SerializeField]
	float lastMaxDistance = 500;
	
	float pDist,oDist;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		if(arrow == null)
		{
			Debug.LogError("spawn olacak obje nerde");
		}

		Transform[] trs = arrowSpawnParent.GetComponentsInChildren<Transform>();
		
		spawnPoints = trs.ToList<Transform>();
		
		// GetComponentsInChildren includes the parent's own transform at index 0, so removing it
		// leaves only the child spawn points.
		spawnPoints.RemoveAt(0);
		
		SpawnArrow(true);
	}
	
	public void SpawnArrow(bool first)
	{
		
		Transform playerPos = LevelManager.Instance.m_Car.transform;
		
		selectibleSpawns.Clear();
		
		
		if(first)
		{
			firstSpawn = true;
			arrow.position = firstSpawnPoint.position;
			
		}
		else
		{
			
			
			
			
			firstSpawn = false;
			
			
			foreach(Transform g in spawnPoints)
			{
				pDist = Vector3.Distance(playerPos.position, g.position);
				
				// With levelUpGoal 5 and 3 arrows passed, points from 100 up to, but not
				// including, 160 units away qualify; from 5 arrows on, the range is 160 to 500.
				if(pDist >= minDistance && pDist < maxDistance &&  !selectibleSpawns.Contains(g.transform))
				{
					selectibleSpawns.Add(g.transform);
				}
			}
			
			if(selectibleSpawns.Count > 0)
			{
				Transform t = selectibleSpawns[Random.Range(0, selectibleSpawns.Count)];
				
				if(t != null)
				{
					arrow.position = t.position;
					Custom.DebugLog("random buldum secilen: " + t.name);
				}
				else
				{
					arrow.position = selectibleSpawns[0].position;
					
					Custom.DebugLog("ilk sectim: " + selectibleSpawns[0].name);
				}
				
			}
			else
			{
				// When no point is in range, any spawn point is used regardless of distance, so an
				// arrow is always placed.
				Transform t = spawnPoints[Random.Range(0, spawnPoints.Count)];
				
				arrow.position = t.position;
				Custom.DebugLog("bulamadim, rastgele secilen: "+ t.name);
			}
		}
		
		
		if(EventDelegate.IsValid(onChange))
			EventDelegate.Execute(onChange);
			
		// The radar marker copies the arrow's x and z but keeps its own height.
		if(radarObj)
			radarObj.position = new Vector3(arrow.position.x, radarObj.position.y, arrow.position.z);
	}
	
	/// <summary>
	/// Seconds awarded for reaching the arrow: 5 for the first arrow, then firstTme (10) until
	/// levelUpGoal arrows are passed, then lastTime (15).
	/// </summary>
	public float arrowTime
	{
		get
		{
			if(firstSpawn)
				return 5;
			else
			{
				
				goals =  LevelManager.Instance.passedArrows;
				
				if(goals >= levelUpGoal)
				{
					return lastTime;
				}
				else
				{
					return firstTme;
				}
				
			}
		}
	}
	
	float minDistance
	{
		get
		{
			goals =  LevelManager.Instance.passedArrows;
			
			if(goals >= levelUpGoal)
			{
				return lastMinDistance;
			}
			else
			{
				return firstMinDistance;
			}
		}
	}
	
	float maxDistance
	{
		get
		{
			goals =  LevelManager.Instance.passedArrows;
			
			if(goals >= levelUpGoal)
			{
				return lastMaxDistance;
			}
			else
			{
				return firstMaxDistance;
			}
		}
		
	}
	
}
