/*
 * Settles a finished run on the game-over screen. Awake compares the run's distance, trial time or
 * drift score with the bests stored in GameManager.userinfo, then records and submits any new best
 * and turns on the panel for the current mode. It also works out the run's money and adds it to
 * the stored total. A new best plays the attached sound and shows the high-score title 1.6 seconds
 * later. Awake ends by requesting the leaderboard or showing a login prompt. The public methods
 * below only fill scoreInfo or change the loading label for whatever reports the leaderboard
 * result.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameOver : MonoBehaviour
{
	public GameObject scoreList;
	[SerializeField] private GameObject	survival;
	[SerializeField] private GameObject	timeTrial;
	[SerializeField] private GameObject	arena;
	[SerializeField] private GameObject shareButton;
	[SerializeField] private UILabel loading;
	[SerializeField] private GameObject hiScoreTitle;
	/// <summary>
	/// Emptied on every Awake and then replaced by the list passed to ShowScores.
	/// </summary>
	[SerializeField] public List<Score> scoreInfo = new List<Score>();

	public static GameOver Instance;

	public long levelMoney;
	long allMoney;

	public bool isHighScore;

	UIPlaySound				sound;
	float					moneys;

	long					highDriftScore;
	long					levelDriftScore;

	void Awake ()
	{
		// Set back to 1 first because the delayed ShowTitle Invoke runs on scaled time and would
		// never fire while a pause has left timeScale at 0.
		Time.timeScale = 1;
		Instance = this;

		sound 	= GetComponent<UIPlaySound> ();

		LevelUIs.Instance.loadingWindow.SetActive (false);
		scoreList.SetActive (false);
		if (arena != null) 
		{
			arena.SetActive (false);
		}
		if (survival != null) 
		{
			survival.SetActive (false);
		}
		if (timeTrial != null) 
		{
			timeTrial.SetActive (false);
		}

		scoreInfo.Clear ( );

		// Both drift values go through a UInt32 conversion, so a negative or oversized value
		// throws here.
		levelDriftScore	= System.Convert.ToUInt32 (LevelManager.Instance.driftPoint);
		highDriftScore  = System.Convert.ToUInt32 (GameManager.userinfo ["hdr"]);

		if (GameManager.Instance.gameMode == GameMode.Survival) 
		{
			long levelDist	= System.Convert.ToInt32 (LevelManager.Instance.distance);
			long highDist 	= System.Convert.ToInt32 (GameManager.userinfo ["hm"]);
			
			// A best must beat the stored "hm" value and cover at least one whole unit of
			// distance, so a run of 0.6 that conversion rounds up to 1 still loses to a stored 0.
			if (levelDist > highDist && Mathf.FloorToInt (LevelManager.Instance.distance) >= 1) 
			{
				highDist					= levelDist;
				isHighScore 				= true;

				GameManager.Instance.highDistance	= System.Convert.ToUInt32 (highDist);
				GameManager.SetLastHiScore (ScoreType.Distance);
				GameServices.Instance.SubmitScore (ScoreType.Distance, System.Convert.ToUInt32 (highDist));

				if (sound)
				{
					sound.Play ();
				}
				Invoke ("ShowTitle", 1.6f);
			}
			else
			{
				isHighScore = false;
			}
			survival.SetActive (true);


			// "hm" is rewritten even without a new best. "hch" accumulates checkpoints, for
			// example a stored 12 plus 3 passed gives 15. The counter is then zeroed so the same
			// checkpoints can't be added twice.
			GameManager.UpdateUserInfo ("hm", highDist.ToString ());
			GameManager.UpdateUserInfo ("hch", (int.Parse (GameManager.userinfo ["hch"]) + LevelManager.Instance.passedCheckpoints).ToString ());
			LevelManager.Instance.passedCheckpoints = 0;
		}
		else if (GameManager.Instance.gameMode == GameMode.TimeTrial) 
		{
			float highTrial	 =  float.Parse(GameManager.userinfo ["trs"]);
			float levelTrial = LevelManager.Instance.bestTrialTime ;
			// Each finished lap is worth 1000, plus 1500 for a new best, so 3 laps with a best
			// gives 4500.
			moneys = LevelManager.Instance.finishLapCount * 1000;

			// Only a finished lap counts: a stored 0 means no trial time yet, so it replaces that;
			// otherwise only a faster time wins.
			if (levelTrial > 0 && (highTrial == 0 || levelTrial < highTrial)) 
			{
				highTrial			= levelTrial;
				isHighScore 		= true;
				moneys				+= 1500;

				GameManager.Instance.highTrialTime 	= highTrial;
				GameManager.SetLastHiScore (ScoreType.TrialTime);
				// The leaderboard takes the time as whole milliseconds, so 62.3456 s submits
				// 62345.
				GameServices.Instance.SubmitScore (ScoreType.TrialTime, Mathf.FloorToInt (highTrial * 1000));
				Custom.DebugLog ("trial skorum: " + highTrial + "googlea giden:" +  Mathf.FloorToInt (highTrial * 1000));
				
				if (sound)
				{
					sound.Play ();
				}
				Invoke ("ShowTitle", 1.6f);
			}
			else
			{
				isHighScore = false;
			}
			timeTrial.SetActive (true);
			GameManager.UpdateUserInfo ("trs", highTrial.ToString ());
		}

		bool isHighScoreForDrift = false;

		if (GameManager.Instance.gameMode != GameMode.TimeTrial) 
		{
			// In Survival and Arena the money comes from drift alone and overwrites any earlier
			// value, so 250 drift points at moneyPerDrift 2 give 500.
			moneys = levelDriftScore * LevelManager.Instance.moneyPerDrift;
			if (levelDriftScore > highDriftScore && levelDriftScore >= 1)
			{
				highDriftScore			= levelDriftScore;
				// A distance best already recorded earlier in this Awake keeps its place as the
				// last high score.
				if (!isHighScore)
					GameManager.SetLastHiScore (ScoreType.Drift);
				isHighScoreForDrift 		= true;
				
				GameManager.Instance.highDrift 	= System.Convert.ToUInt32 (highDriftScore);
				GameManager.UpdateUserInfo ("hdr", highDriftScore.ToString ());
				GameServices.Instance.SubmitScore (ScoreType.Drift, System.Convert.ToUInt32 (highDriftScore));
			}
		}

		// Arena has no distance or time best, so its high-score title depends only on drift, and
		// each arrow passed adds moneyPerArrow.
		if (GameManager.Instance.gameMode == GameMode.Arena) 
		{
			if (isHighScoreForDrift)
			{
				isHighScore = true;
				if (sound)
				{
					sound.Play ();
				}
				Invoke ("ShowTitle", 1.6f);
			}
			else
			{
				isHighScore = false;
			}
			moneys 	+= (LevelManager.Instance.passedArrows * LevelManager.Instance.moneyPerArrow);
			arena.SetActive (true);
		}
		
		SaveMoney ();

		// Only logged-in players trigger a leaderboard request; everyone else just sees the login
		// prompt.
		if (GameServices.Instance.IsUserLoggedIn) 
		{
			loading.gameObject.SetActive (true);
			loading.text = "LOADING SCORES...";
			GameServices.Instance.ShowLeaderboard ();
		}
		else 
		{
			string loginText = "WITH GOOGLE";
			loading.gameObject.SetActive (true);
			loading.text	= "YOU NEED TO LOGIN " + loginText + " TO SEE THE LEADERBOARD!";
		}
	}

	/// <summary>
	/// Pays this run's money into the stored total and keeps it.
	/// </summary>
	void SaveMoney ()
	{
		// Truncates moneys to whole units and adds it to the "mni" balance, for example 10000 +
		// 4500 = 14500. It then stores the total and asks SyncManager to push the user data.
		levelMoney	= (long) moneys;
		allMoney	= long.Parse (GameManager.userinfo ["mni"]) + levelMoney;
		GameManager.UpdateUserInfo ("mni", allMoney.ToString ());
		SyncManager.Instance.SyncUser (AfterSync.None);
	}

	void ShowTitle () 
	{
		hiScoreTitle.SetActive (true);
	}

	public void ScoreError () 
	{
		loading.text	= "ERROR! PLEASE CHECK YOUR INTERNET CONNECTION.";
	}

	public void ShowScores (List <Score> scores) 
	{
		// A null or empty result leaves scoreInfo as Awake cleared it and the list panel hidden.
		if (scores == null || scores.Count == 0)
		{
			loading.text = "THE LEADERBOARD IS EMPTY.";
			return;
		}

		// Keeps the caller's list itself, not a copy, then shows the list panel.
		scoreInfo = scores;
		scoreList.SetActive (true);
	}

	public void NoScores () 
	{
		loading.text = "THE LEADERBOARD IS EMPTY.";
	}

	public void ScoresListed () 
	{
		loading.gameObject.SetActive (false);
	}

	public void LoadingMsg () 
	{
		loading.text	= "LOADING...";
	}

}
