using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Kept across scenes: the first copy stays, later copies destroy themselves. Holds the saved user
/// data and the sound settings.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public GameMode gameMode;
	public Control ctrl;
	public Texture defaultPicture;
	public int currentLevelInd;

	public static Dictionary<string, string> userinfo;
	public static string userName;
	public static Texture picture;
	public static float volume = 0.6f;
	public static ScoreType lastHiScore;

	public long highDistance;
	public float highTrialTime;
	public long highDrift;

	bool soundOn = true;

	void Awake ()
	{
		if(Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		userinfo = ES2.Exists("userinfo") ? ES2.LoadDictionary<string, string>("userinfo") : new Dictionary<string, string>();
		// Money, tries, best drift, best metres, checkpoints and best trial time start at 0.
		foreach(string key in new string[] { "mni", "try", "hdr", "hm", "hch", "trs" })
		{
			if(!userinfo.ContainsKey(key))
				userinfo[key] = "0";
		}

		highDistance = long.Parse(userinfo["hm"]);
		highTrialTime = float.Parse(userinfo["trs"]);
		highDrift = long.Parse(userinfo["hdr"]);

		volume = ES2.Exists("vol") ? ES2.Load<float>("vol") : 0.6f;
		OnSoundStateChanged(!ES2.Exists("sou") || ES2.Load<bool>("sou"));
	}

	public static void UpdateUserInfo (string key, string value)
	{
		userinfo[key] = value;
	}

	/// <summary>
	/// Kept for HighScore, which shares the last record.
	/// </summary>
	public static void SetLastHiScore (ScoreType type)
	{
		lastHiScore = type;
	}

	/// <summary>
	/// Level 0 is the menu.
	/// </summary>
	public void SwitchTo (int level)
	{
		Time.timeScale = 1;
		currentLevelInd = level;
		Application.LoadLevel(level);
	}

	/// <summary>
	/// Counts the label up from 0 to target in about a second, as "12 HIT", or "4500" with no suffix.
	/// </summary>
	public void Counter (UILabel label, long target, string suffix, UIPlaySound sound)
	{
		StartCoroutine(Count(label, target, suffix, sound));
	}

	IEnumerator Count (UILabel label, long target, string suffix, UIPlaySound sound)
	{
		for(int step = 1; step <= 20; step++)
		{
			long value = target * step / 20;
			label.text = string.IsNullOrEmpty(suffix) ? value.ToString() : value + " " + suffix;
			if(sound)
				sound.Play();
			yield return new WaitForSeconds(0.05f);
		}
	}

	public void OnSoundStateChanged (bool isSound)
	{
		soundOn = isSound;
		AudioListener.volume = soundOn ? volume : 0;
	}

	public void OnVolumeChanged (float vol)
	{
		volume = vol;
		AudioListener.volume = soundOn ? volume : 0;
	}

	public void OnGamePaused (bool paused)
	{
		AudioListener.pause = paused;
	}
}
