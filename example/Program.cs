// Plays a scene as the engine would, sending the messages that the player's touches and the car's
// triggers send, and prints what the player sees.
using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;

public static class Program
{
	static void Say (string text) { Console.WriteLine("> " + text); }

	/// <summary>
	/// A touch-down and its release both arrive as the OnPress message, true and then false, so a
	/// held control stays held until a matching false is sent.
	/// </summary>
	static void Press (GameObject button, bool pressed) { button.SendMessage("OnPress", pressed); }

	static void Hud (LevelScene s)
	{
		// Joins the eight odometer digit labels into one figure, so digits 0,0,0,0,0,1,2,3 print
		// as 00000123 M. The metres part is left out while the first digit's text is empty.
		Say(s.mph.text + " MPH  gear " + s.gear.text + "  " + (s.odometer[0].text == "" ? "" : string.Concat(s.odometer.Select(l => l.text)) + " M  ") + s.timer.text);
	}

	public static void Main (string[] args)
	{
		string mode = args.Length > 0 ? args[0] : "survival";
		// Assigned before any scene is built, because building one starts GameManager, whose Awake
		// loads the saved values.
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		if (mode == "menu") Menu();
		else Level(mode == "arena" ? GameMode.Arena : mode == "trial" ? GameMode.TimeTrial : GameMode.Survival);
	}

	static void Level (GameMode mode)
	{
		var s = new LevelScene(mode);
		Say("Money " + GameManager.userinfo["mni"] + ", best metres " + GameManager.userinfo["hm"] + ", best drift " + GameManager.userinfo["hdr"] + ", best trial " + Custom.FormatTime(float.Parse(GameManager.userinfo["trs"])));
		EngineLoop.Advance(0.1f);
		Say("Lights on: " + s.lights.Count(l => l.activeSelf));
		EngineLoop.Advance(4.5f);
		Say("Lights on: " + s.lights.Count(l => l.activeSelf));
		EngineLoop.Advance(1.1f);
		if (s.goBanner.activeInHierarchy) Say("GO!");
		Collider car = s.carBody.GetComponent<Collider>();
		if (mode == GameMode.TimeTrial)
		{
			Press(s.gas, true);
			// The pass before the loop matches CheckpointPassed, where the first time-trial pass
			// only starts the clock; the loop's third pass then reaches the default finishLapCount
			// of 3.
			s.checkpoint.SendMessage("OnTriggerEnter", car);
			for (int lap = 1; lap <= 3; lap++)
			{
				Say(s.laps.text);
				EngineLoop.Advance(3);
				Hud(s);
				Drift(s, 1.5f);
				// Each lap drives one second longer than the last: 3 + 1.5 + 1.2 + 5 = 10.7
				// seconds for lap 1, then 11.7 and 12.7, so the first lap stays the best.
				EngineLoop.Advance(4 + lap);
				Hud(s);
				s.checkpoint.SendMessage("OnTriggerEnter", car);
				Say(s.best.text);
				EngineLoop.Advance(0.1f);
			}
		}
		else
		{
			Press(s.gas, true);
			EngineLoop.Advance(4);
			Hud(s);
			Drift(s, 1.8f);
			Hud(s);
			for (int i = 0; i < 3; i++)
			{
				if (mode == GameMode.Arena) s.arrow.gameObject.SendMessage("OnTriggerEnter", car);
				else s.checkpoint.SendMessage("OnTriggerEnter", car);
				EngineLoop.Advance(0.1f);
				Say(s.timeText.text + (mode == GameMode.Arena ? "   " + s.goals.text + "   " + s.arenaHits.text : ""));
			}
			// LevelManager.Update opens the revive window when the state reaches Timeout, so this
			// loop steps 5 seconds at a time until the clock runs out.
			while (!s.reviveWindow.activeSelf)
			{
				EngineLoop.Advance(5);
				Hud(s);
			}
			Say("Revive for " + s.price.text + "? No.");
			s.cancelRevive.SendMessage("OnClick");
		}
		// GameManager.Counter takes 20 steps of 0.05 seconds, so 5 seconds leave the game-over
		// counters at their final values.
		EngineLoop.Advance(5);
		Say("GAME OVER" + (s.hiScoreTitle.activeSelf ? " - NEW RECORD!" : ""));
		if (mode == GameMode.Survival) Say(s.goDistance.text + "   " + s.goHit.text);
		if (mode == GameMode.Arena) Say(s.goGoals.text + "   " + s.goHit.text);
		if (mode == GameMode.TimeTrial) Say("Best lap " + s.goTrialTime.text);
		Say("Money " + s.goMoney.text);
		Say(s.loading.text);
	}

	static void Drift (LevelScene s, float seconds)
	{
		Press(s.right, true);
		Press(s.handBrake, true);
		EngineLoop.Advance(seconds);
		Say(s.hitText.text);
		Press(s.handBrake, false);
		Press(s.right, false);
		EngineLoop.Advance(1.2f);
		Say(s.hitText.text);
	}

	static void Menu ()
	{
		var s = new MenuScene();
		EngineLoop.Advance(0.5f);
		Say("Sound " + (s.sound.value ? "on" : "off") + ", volume " + s.volume.value);
		Say("House ad " + (s.houseAd.activeSelf ? "shown" : "off"));
		s.login.SendMessage("OnClick");
		EngineLoop.Advance(0.5f);
		Say("Signed in as " + GameManager.userName + (s.FBObj.activeSelf ? ", picture shown" : "") + (s.logout.activeSelf ? ", logout button" : ""));
		s.driver.ShowDriver(GameManager.userName, GameManager.picture, s.driverTarget);
		EngineLoop.Advance(0.1f);
		Say("Driver " + s.driverName.text);
		s.moreApps.SendMessage("OnClick");
		Say("More apps " + (s.adOverlay.activeSelf ? "shown" : "not shown"));
		Chartboost.dismissMoreApps(CBLocation.MainMenu);
		Say("More apps " + (s.adOverlay.activeSelf ? "shown" : "closed"));
		s.sound.value = !s.sound.value;
		// Moves the slider across 0.5 either way, so 0.6 becomes 0.3 and 0.3 becomes 0.8.
		// GameManager sets the listener to that volume while sound is on and to 0 while it is off.
		s.volume.value = s.volume.value > 0.5f ? 0.3f : 0.8f;
		Say("Sound " + (s.sound.value ? "on" : "off") + ", volume " + s.volume.value + ", listener volume " + AudioListener.volume);
		s.logout.SendMessage("OnClick");
		Say(s.login.activeSelf ? "Signed out" : "Still signed in");
	}
}
