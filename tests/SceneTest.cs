/*
 * Base class for xunit tests that resets the static engine and service state in its constructor
 * and sends console output into buffers. Dispose restores the console, deletes the save folder and
 * fails the test if anything reached the error stream. Helpers advance the engine loop by time,
 * send UI messages to buttons and triggers, and read or write the "userinfo" dictionary through
 * ES2.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new program: an empty scene, a new save folder, the services signed out.
/// A script that throws fails the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// Collects everything written to Console.Error, so any error output fails the test in Dispose.
	/// </summary>
	readonly StringWriter errors = new StringWriter();
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest ()
	{
		EngineLoop.DropAll();
		// A new GUID folder for each test keeps earlier saves out of reach.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rally-tests", Guid.NewGuid().ToString());
		Application.loadedLevel = -1;
		FB.Logout();
		FB.nextLogin = FB.LoginOutcome.Success;
		GameServices.Instance = new GameServices();
		GameManager.picture = null;
		Input.gyro.enabled = false;
		Console.SetError(errors);
		Console.SetOut(log);
	}

	public void Dispose ()
	{
		// The real streams come back before the assertion, so a failing Assert still leaves the
		// console usable.
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
		Assert.Equal(string.Empty, errors.ToString());
	}

	protected static void Play (float seconds) { EngineLoop.Advance(seconds); }

	/// <summary>A level past its countdown.</summary>
	protected static LevelScene Race (GameMode mode, float startSeconds = 30, bool saveGhost = true)
	{
		var s = new LevelScene(mode, Control.OnScreen, saveGhost, startSeconds);
		Play(5.7f);
		Assert.Equal(LevelState.GameStart, LevelManager.Instance.gameState);
		return s;
	}

	protected static void Near (Vector3 expected, Vector3 actual)
	{
		// Passes when the vectors are at most 0.001 apart, such as a 0.0005 offset on one axis.
		Assert.InRange((expected - actual).magnitude, 0, 0.001f);
	}

	protected static void Press (GameObject button, bool pressed) { button.SendMessage("OnPress", pressed); }
	protected static void StartDrift (LevelScene s, float seconds)
	{
		// Both buttons stay pressed after the time has played.
		Press(s.right, true);
		Press(s.handBrake, true);
		Play(seconds);
	}

	protected static void Click (GameObject button) { button.SendMessage("OnClick"); }
	protected static void Enter (GameObject trigger, LevelScene s) { trigger.SendMessage("OnTriggerEnter", s.carBody.GetComponent<Collider>()); }

	protected static void SaveUser (string key, string value)
	{
		// Loads any existing dictionary so other keys survive the save.
		var user = ES2.Exists("userinfo") ? ES2.LoadDictionary<string, string>("userinfo") : new System.Collections.Generic.Dictionary<string, string>();
		user[key] = value;
		ES2.Save(user, "userinfo");
	}

	/// <summary>
	/// Throws if the key was never saved.
	/// </summary>
	protected static string Saved (string key) { return ES2.LoadDictionary<string, string>("userinfo")[key]; }
}
