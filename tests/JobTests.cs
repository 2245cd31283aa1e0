/*
 * Drives whole game flows end to end through the SceneTest helpers. A test builds a menu scene, a
 * level scene or a race through Race, feeds it presses, clicks and trigger entries, and advances
 * time with Play. It then checks UI objects, singleton state and saved keys. Timed checks depend
 * on the running sum of the Play lengths before them, so changing one Play shifts every check
 * after it. EngineLoop.DropAll separates phases that must show what lasts into a fresh scene.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, started as the player or the engine starts it.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void CountdownLightsThenGoAndIntroFadesOut ()
	{
		var s = new LevelScene(GameMode.Survival);
		// The countdown is checked at running totals of time. At 0.1 s there is one light and the
		// state is still Idle. At 3.5 s a second light is on, the intro is gone and the radar is
		// up. At 4.6 s the third light is on. At 5.7 s the state is GameStart, the go banner is
		// shown and the counter panel is hidden.
		Play(0.1f);
		Assert.Equal(LevelState.Idle, LevelManager.Instance.gameState);
		Assert.Equal(1, s.lights.Count(l => l.activeSelf));
		Assert.False(s.radar.activeSelf);
		Play(3.4f);
		Assert.Equal(2, s.lights.Count(l => l.activeSelf));
		Assert.False(s.intro.activeSelf);
		Assert.True(s.radar.activeSelf);
		Play(1.1f);
		Assert.Equal(3, s.lights.Count(l => l.activeSelf));
		Play(1.1f);
		Assert.Equal(LevelState.GameStart, LevelManager.Instance.gameState);
		Assert.True(s.goBanner.activeInHierarchy);
		Assert.False(s.counterPanel.activeSelf);
		// One more second hides the go banner's parent panel as well.
		Play(1);
		Assert.False(s.goBanner.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void GasDrivesTheCarAndTheReadoutsFollow ()
	{
		var s = Race(GameMode.Survival);
		Press(s.gas, true);
		// The stub car gains 8 m/s² per unit of gas, so at full gas it reaches its 40 m/s cap
		// after 5 s. 40 m/s is about 89.5 mph, shown as 89, and the sound gear is min(5, 1 + 40 /
		// 10) = 5.
		Play(6);
		Assert.Equal("89", s.mph.text);
		Assert.Equal("5", s.gear.text);
		// The odometer digits must have moved off all zeros, and the radar blip must follow the
		// car's z to three decimals.
		Assert.NotEqual("00000000", string.Concat(s.odometer.Select(l => l.text)));
		Assert.Equal(s.car.transform.position.z, LevelManager.Instance.playerRadarObj.position.z, 3);
		Press(s.gas, false);
		Press(s.brake, true);
		Play(0.1f);
		// A tenth of a second into braking, the body material's _ColorValue reads 10.
		Assert.Equal(10f, s.body.material.floats["_ColorValue"]);
		Play(2);
		Assert.True(s.exhaust.GetComponent<ParticleSystem>().isPlaying);
		// Braking at 15 m/s² stops the car from 40 m/s in about 2.7 s. At 0.5 m/s or less the held
		// brake sets gear -1 and reverses, so after 5.1 s in all the gear reads R and _ColorValue
		// is back to 0.
		Play(3);
		Assert.Equal("R", s.gear.text);
		Assert.Equal(0f, s.body.material.floats["_ColorValue"]);
	}

	[Fact]
	public void SwitchCameraCyclesTheViews ()
	{
		var s = Race(GameMode.Survival);
		// The views cycle through three indices. One click gives index 1, with the camera at the
		// car's window pivot. Two more clicks wrap back to 0, where CamSmoothFollow runs and
		// CamFixPos does not.
		Click(s.switchCamera);
		Play(0.1f);
		Assert.Equal(1, CameraControl.Instance.currentCamInd);
		Near(s.car.GetComponent<CarControl>().windowPivot.position, s.mainCamera.position);
		Click(s.switchCamera);
		Click(s.switchCamera);
		Assert.Equal(0, CameraControl.Instance.currentCamInd);
		Assert.True(s.mainCamera.GetComponent<CamSmoothFollow>().enabled);
		Assert.False(s.mainCamera.GetComponent<CamFixPos>().enabled);
		// The car camera rig steps through its views on its own. The first Next enables the first
		// fixed camera, and the third leaves no fixed camera enabled and the mirror hidden.
		s.carCameras.Next();
		Assert.True(s.carCameras.FixedCameras[0].enabled);
		s.carCameras.Next();
		s.carCameras.Next();
		Assert.DoesNotContain(s.carCameras.FixedCameras, c => c.enabled);
		Assert.False(s.carCameras.mirror.gameObject.activeSelf);
		// The finish camera is enabled during the race and is switched off shortly after the
		// revive is cancelled.
		Assert.True(s.finishCamera.GetComponent<FinishCamera>().enabled);
		Click(s.cancelRevive);
		Play(0.1f);
		Assert.False(s.finishCamera.GetComponent<FinishCamera>().enabled);
	}

	[Fact]
	public void PauseOptionsAndResume ()
	{
		var s = Race(GameMode.TimeTrial);
		// Pausing sets Time.timeScale to 0, pauses audio and shows the black overlay with the
		// pause window. Options swaps the pause window for the options window, and closing options
		// swaps them back. Resume restores scale 1, the game state and audio, and leaves the gas
		// input at 1.
		Click(s.pause);
		Assert.Equal(LevelState.Paused, LevelManager.Instance.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.True(s.blackOverlay.activeSelf);
		Assert.True(AudioListener.pause);
		Assert.True(s.pauseWindow.activeSelf);
		Click(s.options);
		Assert.True(s.optionsWindow.activeSelf);
		Assert.False(s.pauseWindow.activeSelf);
		Click(s.closeOptions);
		Assert.True(s.pauseWindow.activeSelf);
		Click(s.resume);
		Assert.Equal(LevelState.GameStart, LevelManager.Instance.gameState);
		Assert.Equal(1, Time.timeScale);
		Assert.False(s.blackOverlay.activeSelf);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, s.car.GetComponent<CarControl>().gasInput);
	}

	[Fact]
	public void SurvivalTimeRunsOutIntoTheReviveWindow ()
	{
		var s = Race(GameMode.Survival, 5);
		Assert.True(s.timer.gameObject.activeSelf);
		Assert.True(s.odometer[0].gameObject.activeInHierarchy);
		// The checkpoint adds 10 to the 5 passed to Race. After 0.1 s of play 14.9 remain, which
		// the timer shows without the fraction as 14.
		Enter(s.checkpoint, s);
		Play(0.1f);
		Assert.Equal("+ 10", s.timeText.text);
		Assert.Equal("14", s.timer.text);
		// Fifteen more seconds empty the clock. The state turns to Timeout, the timer reads 0 and
		// the revive window replaces the in-game panel.
		Play(15);
		Assert.Equal(LevelState.Timeout, LevelManager.Instance.gameState);
		Assert.Equal("0", s.timer.text);
		Assert.True(s.reviveWindow.activeSelf);
		Assert.False(s.ingamePanel.activeSelf);
	}

	[Fact]
	public void ArenaArrowsGiveTimeAndGoals ()
	{
		var s = Race(GameMode.Arena);
		// The first arrow sits 40 m ahead on z. Entering it shows + 5 and moves the radar target
		// blip off centre. The second entry shows + 10, counts two goals and moves the arrow to
		// the second spawn point.
		Near(new Vector3(0, 0, 40), s.arrow.position);
		Enter(s.arrow.gameObject, s);
		Play(0.1f);
		Assert.Equal("+ 5", s.timeText.text);
		Assert.NotEqual(0, s.targetBlip.localPosition.sqrMagnitude);
		Enter(s.arrow.gameObject, s);
		Play(0.1f);
		Assert.Equal("+ 10", s.timeText.text);
		Assert.Equal("GOALS: 2", s.goals.text);
		Near(s.spawnPoints[1].position, s.arrow.position);
	}

	[Fact]
	public void TimeTrialLapsEndInGameOver ()
	{
		var s = Race(GameMode.TimeTrial);
		// The clock stays at zero until the first checkpoint starts the run, which then shows LAP
		// 1/3. The next entry ends a lap of about 2 s, setting BEST and showing LAP 2/3. The
		// fourth entry, which completes the third lap, ends the game.
		Play(1);
		Assert.Equal("TIME 00:00.00", s.timer.text);
		Enter(s.checkpoint, s);
		Play(2.05f);
		Assert.StartsWith("TIME 00:02.0", s.timer.text);
		Assert.Equal("LAP 1/3", s.laps.text);
		Enter(s.checkpoint, s);
		Play(0.1f);
		Assert.StartsWith("BEST 00:02.0", s.best.text);
		Assert.Equal("LAP 2/3", s.laps.text);
		Enter(s.checkpoint, s);
		Enter(s.checkpoint, s);
		Assert.Equal(LevelState.GameOver, LevelManager.Instance.gameState);
		Assert.True(s.gameOverWindow.activeSelf);
	}

	[Fact]
	public void GhostReplaysTheFinishedLap ()
	{
		var s = Race(GameMode.TimeTrial);
		Press(s.gas, true);
		Enter(s.checkpoint, s);
		Play(2);
		// About forty samples in 2 s means the ghost records roughly every 0.05 s.
		Assert.InRange(GhostManager.Instance.positions.Count, 38, 41);
		Enter(s.checkpoint, s);
		Play(1);
		// The ghost is read through reflection from a non-public instance field. After the next
		// checkpoint it replays the finished lap, staying behind the car, while the sample buffer
		// starts over and holds about 20 after 1 s.
		var ghost = (GhostObject)typeof(GhostManager).GetField("ghost", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(GhostManager.Instance);
		Assert.True(ghost.gameObject.activeInHierarchy);
		Assert.InRange(ghost.transform.position.z, 1, s.car.transform.position.z - 1);
		Assert.InRange(GhostManager.Instance.positions.Count, 18, 21);
	}

	[Fact]
	public void HandbrakeDriftScoresHits ()
	{
		var s = Race(GameMode.Survival);
		Press(s.gas, true);
		Play(3);
		StartDrift(s, 0.5f);
		Assert.True(LevelManager.Instance.isDrifting);
		float hits = LevelManager.Instance.hits;
		// Hits rise in steps of 10 while drifting, and the hit label shows the value one step
		// behind the counter.
		Assert.True(hits > 0 && hits % 10 == 0);
		Assert.Equal(hits - 10 + " HIT", s.hitText.text);
		Press(s.handBrake, false);
		Press(s.right, false);
		// Letting go and waiting 1.2 s banks the drift. driftPoint gets the count read earlier
		// plus one more step of 10, and the counter resets to 0.
		Play(1.2f);
		Assert.Equal(hits + 10, LevelManager.Instance.driftPoint);
		Assert.Equal(0, LevelManager.Instance.hits);
	}

	[Fact]
	public void ReviveBuysMoreTime ()
	{
		// The player holds 7000 under the key mni. The revive costs 6000 and leaves 1000, and it
		// sets the key try to 1, the revive count to 1 and the clock back to 3.
		SaveUser("mni", "7000");
		var s = Race(GameMode.Survival, 3);
		Play(3.5f);
		Assert.Equal("6000", s.price.text);
		Click(s.reviveButton);
		Assert.Equal("1000", GameManager.userinfo["mni"]);
		Assert.Equal("1", Saved("try"));
		Assert.Equal(1, LevelManager.Instance.revive);
		Assert.Equal(3, LevelManager.Instance.time);
		Play(0.5f);
		// After the revive, a tap to play hides the intro. About 1.1 s later the in-game panel
		// returns and the timer shows 1, and 2 more seconds run the clock out into the revive
		// window again.
		Assert.True(s.tapToPlay.activeInHierarchy);
		Click(s.tapToPlay);
		Assert.False(s.intro.activeSelf);
		Play(1.1f);
		Assert.True(s.ingamePanel.activeSelf);
		Assert.False(s.reviveWindow.activeSelf);
		Assert.Equal("1", s.timer.text);
		Play(2);
		Assert.True(s.reviveWindow.activeSelf);
	}

	[Fact]
	public void GameOverSettlesTheRun ()
	{
		GameServices.Instance.SignIn("Ayla Demir");
		var s = Race(GameMode.Survival);
		Press(s.gas, true);
		Play(3);
		Click(s.cancelRevive);
		Play(5);
		// This run is signed in and has no drift. The distance is rounded by Convert.ToInt32 and
		// shown with M, and it becomes the hm record. The money paid is 0 and connect stays
		// hidden. The first leaderboard row shows rank 1., the first word of the signed-in name
		// and the same distance.
		int metres = System.Convert.ToInt32(LevelManager.Instance.distance);
		Assert.Equal(metres + " M", s.goDistance.text);
		Assert.Equal(metres.ToString(), Saved("hm"));
		Assert.True(s.hiScoreTitle.activeSelf);
		Assert.True(s.record.activeSelf);
		Assert.Equal("0", s.goMoney.text);
		Assert.False(s.connect.activeSelf);
		Transform row = s.scoreList.transform.GetChild(0);
		Assert.Equal("1.", Custom.SearchHierarchyForBone(row, "Rank").GetComponent<UILabel>().text);
		Assert.Equal("Ayla", Custom.SearchHierarchyForBone(row, "Name").GetComponent<UILabel>().text);
		Assert.Equal(metres.ToString(), Custom.SearchHierarchyForBone(row, "Score").GetComponent<UILabel>().text);
		Assert.False(s.loading.gameObject.activeSelf);
	}

	[Fact]
	public void RestartAndLeaveLoadALevel ()
	{
		var s = Race(GameMode.Arena);
		// Restart loads level 2 and leaves no LevelManager while the GameManager survives. The
		// menu button loads level 0 and sets currentLevelInd to 0.
		Click(s.restart);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(LevelManager.Instance == null);
		Assert.True(GameManager.Instance);
		s = Race(GameMode.Arena);
		Click(s.toMenu);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, GameManager.Instance.currentLevelInd);
	}

	[Fact]
	public void SoundAndVolumeLastAfterARestart ()
	{
		var s = new MenuScene();
		// The defaults are sound on and volume 0.6. Turning sound off zeroes AudioListener.volume,
		// and the slider sets NGUITools.soundVolume. Both settings come back in a new menu after
		// DropAll.
		Assert.True(s.sound.value);
		Assert.Equal(0.6f, s.volume.value);
		s.sound.value = false;
		s.volume.value = 0.3f;
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0.3f, NGUITools.soundVolume);
		EngineLoop.DropAll();
		s = new MenuScene();
		Assert.False(s.sound.value);
		Assert.Equal(0.3f, s.volume.value);
		Assert.Equal(0.3f, GameManager.volume);
	}

	[Fact]
	public void FacebookSignInAndOut ()
	{
		FB.localUser["first_name"] = "Ayla";
		var s = new MenuScene();
		s.FBObj.SetActive(true);
		Assert.Same(GameManager.Instance.defaultPicture, s.FBObj.GetComponent<UITexture>().mainTexture);
		// Before sign-in, the active picture keeps the default texture. Split gives one more piece
		// than there are matches, so 51 pieces mean 50 lines saying not signed in.
		Assert.Equal(51, log.ToString().Split("not signed in").Length);
		s.FBObj.SetActive(false);
		// Logging in takes the user name from first_name, loads a picture and swaps the login
		// button for logout. Logging out reverses all of this.
		Click(s.login);
		Assert.Equal("Ayla", GameManager.userName);
		Assert.NotNull(GameManager.picture);
		Assert.True(s.FBObj.activeSelf);
		Assert.False(s.message.activeSelf);
		Assert.False(s.login.activeSelf);
		Assert.True(s.logout.activeSelf);
		Click(s.logout);
		Assert.False(FB.IsLoggedIn);
		Assert.True(s.login.activeSelf);
		Assert.False(s.FBObj.activeSelf);
	}

	[Fact]
	public void ShareRecordPostsThenComesBack ()
	{
		var s = Race(GameMode.Arena);
		Click(s.cancelRevive);
		// Sharing the record signs in first and shows SHARED, then reverts to SHARE after about 3
		// s.
		Click(s.shareRecord);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("SHARED", s.shareLabel.text);
		Play(3.1f);
		Assert.Equal("SHARE", s.shareLabel.text);
	}

	[Fact]
	public void MoreAppsShowsAndDismisses ()
	{
		var s = new MenuScene();
		// The ad overlay shows while more apps are open and goes away when Chartboost dismisses
		// them. hasMoreApps stays true afterwards.
		Click(s.moreApps);
		Assert.True(s.adOverlay.activeSelf);
		Chartboost.dismissMoreApps(CBLocation.MainMenu);
		Assert.False(s.adOverlay.activeSelf);
		Assert.True(Chartboost.hasMoreApps(CBLocation.MainMenu));
	}

	[Fact]
	public void HouseAdStopsAtItsFourthShowing ()
	{
		// Each pass builds a new menu after DropAll, so the count of showings outlasts the scene.
		// The house ad shows three times and is hidden on the fourth, while the ad named ad2 still
		// shows.
		for (int i = 0; i < 3; i++)
		{
			Assert.True(new MenuScene().houseAd.activeSelf);
			EngineLoop.DropAll();
		}
		Assert.False(new MenuScene().houseAd.activeSelf);
		Assert.True(new MenuScene("ad2").houseAd.activeSelf);
	}

	[Fact]
	public void AnalyticsHitsHaveTheirOwnSessions ()
	{
		new MenuScene();
		Analytics.Instance.TrackScreen("Menu");
		Analytics.Instance.TrackEvent("FB Login", "Tap");
		// Takes only the analytics log lines and keeps the text after the first ": ". Each screen
		// view and each event comes wrapped in its own session start and session end.
		string[] hits = log.ToString().Split('\n').Where(l => l.StartsWith("GA UA-0 Rally")).Select(l => l.Substring(l.IndexOf(": ") + 2).Trim()).ToArray();
		Assert.Equal(new[] { "session start", "appview Menu", "session end", "session start", "event FB Login / Tap /  / 0", "session end" }, hits);
		// A new menu scene keeps the same Analytics instance.
		Analytics first = Analytics.Instance;
		new MenuScene();
		Assert.Same(first, Analytics.Instance);
	}

	[Fact]
	public void DriverLabelShowsTheNameOverTheCar ()
	{
		var s = new MenuScene();
		// The driver label shows the given name in upper case and moves to the target transform.
		s.driver.ShowDriver("ayla", null, s.driverTarget);
		Play(0.1f);
		Assert.Equal("AYLA", s.driverName.text);
		Near(s.driverTarget.position, s.driver.transform.position);
	}

	[Fact]
	public void PathGizmosWalkThePoints ()
	{
		var s = new LevelScene(GameMode.Survival);
		// Drawing the gizmos through SendMessage walks the path, which holds four waypoints.
		s.drawPath.SendMessage("OnDrawGizmos");
		Assert.Equal(4, s.drawPath.GetComponent<DrawPath>().wayPoints.Length);
	}
}
