/*
 * Checks the rules the game flows rest on. These are timer warnings, arrow bonuses and spawn
 * points, drift grades and failures, revive pricing, and game-over pay and records. They also
 * cover leaderboard and sign-in branches, the saved camera view, input gating, tilt steering and
 * time formatting. Drift banks one drift, and GameOver takes one run to its settled game-over
 * screen. Saved keys and money carry across EngineLoop.DropAll, which several tests use to run a
 * mode more than once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void TimerWarnsUnderTenSecondsOnlyAfterTheFirstCheckpoint ()
	{
		var s = Race(GameMode.Survival, 5);
		AudioSource warning = s.timer.GetComponent<AudioSource>();
		// Before any checkpoint the clock of 5 drops to 4 after a second and stays white. After a
		// checkpoint adds 10, six more seconds leave 5 - 1 + 10 - 6 = 8, under ten, so the timer
		// turns red and the warning plays at volume 0.6. The next checkpoint lifts the clock back
		// over ten, which makes it white and silent again.
		Play(1);
		Assert.Equal(Color.white, s.timer.color);
		Enter(s.checkpoint, s);
		Play(6);
		Assert.Equal(Color.red, s.timer.color);
		Assert.True(warning.isPlaying);
		Assert.Equal(0.6f, warning.volume);
		Enter(s.checkpoint, s);
		Play(0.6f);
		Assert.Equal(Color.white, s.timer.color);
		Assert.False(warning.isPlaying);
	}

	[Fact]
	public void ArrowTimeRisesAfterTheLevelUpGoalAndTheSpawnBandWidens ()
	{
		var s = Race(GameMode.Arena);
		var shown = new List<string>();
		for (int i = 0; i < 6; i++)
		{
			Enter(s.arrow.gameObject, s);
			shown.Add(s.timeText.text);
			if (i == 3) Near(s.spawnPoints[1].position, s.arrow.position);
		}
		Assert.Equal(new[] { "+ 5", "+ 10", "+ 10", "+ 10", "+ 10", "+ 15" }, shown);
		Near(s.spawnPoints[2].position, s.arrow.position);
		Assert.Equal(30 + 5 + 40 + 15, LevelManager.Instance.time, 0);
	}

	/// <summary>
	/// Holds a drift for the given seconds, then releases handbrake and right and plays 1.2 s so
	/// that the drift is banked.
	/// </summary>
	static void Drift (LevelScene s, float seconds)
	{
		StartDrift(s, seconds);
		Press(s.handBrake, false);
		Press(s.right, false);
		Play(1.2f);
	}

	[Fact]
	public void LongerDriftsEarnPraise ()
	{
		var s = Race(GameMode.Survival, 100);
		Press(s.gas, true);
		Play(5);
		// A 1 s drift earns no grade. Drifts of 2.2 s, 3.2 s and 4.2 s earn perfect, excelent and
		// outstanding, each counted once. The four drifts bank between 5000 and 5400 points in
		// total.
		Drift(s, 1);
		Assert.Equal(0, LevelManager.Instance.perfect);
		Drift(s, 2.2f);
		Assert.Equal(1, LevelManager.Instance.perfect);
		Drift(s, 3.2f);
		Assert.Equal(1, LevelManager.Instance.excelent);
		Drift(s, 4.2f);
		Assert.Equal(1, LevelManager.Instance.outstanding);
		Assert.InRange(LevelManager.Instance.driftPoint, 5000, 5400);
	}

	[Fact]
	public void OffRoadContactDropsTheDriftForASecond ()
	{
		var s = Race(GameMode.Survival);
		Press(s.gas, true);
		Play(3);
		StartDrift(s, 0.5f);
		// Hitting the off-road object mid-drift shows DRIFT FAILED, zeroes hits and stops the
		// drift. With the keys still held, hits count again after about a second, yet nothing is
		// banked.
		s.car.SendMessage("OnCollisionEnter", new Collision { gameObject = s.offroad });
		Assert.Equal("DRIFT FAILED", s.hitText.text);
		Assert.Equal(0, LevelManager.Instance.hits);
		Play(0.5f);
		Assert.Equal(0, LevelManager.Instance.hits);
		Assert.False(LevelManager.Instance.isDrifting);
		Play(0.6f);
		Assert.True(LevelManager.Instance.hits > 0);
		Assert.Equal(0, LevelManager.Instance.driftPoint);
	}

	[Fact]
	public void ReviveWithoutMoneyGoesToTheMenuAndTheCounterCountsDown ()
	{
		// 5999 is one short of the 6000 revive price.
		SaveUser("mni", "5999");
		var s = Race(GameMode.Survival, 1);
		Play(1.5f);
		s.reviveCounter.SetActive(true);
		// The counter shows 3 for its first 1.5 s, then drops by one each second until a go button
		// appears. Pressing revive then loads the menu, level 0, and leaves the money unchanged.
		Assert.Equal("3", s.reviveCount.text);
		Play(1.5f);
		Assert.Equal("2", s.reviveCount.text);
		Play(1);
		Assert.Equal("1", s.reviveCount.text);
		Play(1);
		Assert.False(s.reviveCount.gameObject.activeSelf);
		Assert.True(s.reviveGo.activeSelf);
		Click(s.reviveButton);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("5999", GameManager.userinfo["mni"]);
	}

	/// <summary>
	/// Runs a race through the given steps and on to its game-over screen. Modes other than
	/// TimeTrial pass through the revive window first, so cancelRevive is clicked, and the final 5
	/// s let the panel settle.
	/// </summary>
	static LevelScene GameOver (GameMode mode, System.Action<LevelScene> run)
	{
		var s = Race(mode);
		run(s);
		if (mode != GameMode.TimeTrial) Click(s.cancelRevive);
		Play(5);
		return s;
	}

	[Fact]
	public void SurvivalWithoutARecordPaysTheDriftAndCountsCheckpoints ()
	{
		SaveUser("hm", "100000");
		SaveUser("mni", "100");
		// Against a 100000 record this run sets no record, so hm stays as it was. hdr takes the
		// drift points. The money shown equals the drift and is added to mni as 100 + drift, and
		// hch counts the one checkpoint.
		var s = GameOver(GameMode.Survival, r => { Press(r.gas, true); Play(3); Drift(r, 1); Enter(r.checkpoint, r); });
		int drift = (int)LevelManager.Instance.driftPoint;
		Assert.False(s.hiScoreTitle.activeSelf);
		Assert.True(s.result.activeSelf);
		Assert.Equal("100000", Saved("hm"));
		Assert.Equal(drift.ToString(), Saved("hdr"));
		Assert.Equal(drift + " HIT", s.goHit.text);
		Assert.Equal(drift.ToString(), s.goMoney.text);
		Assert.Equal((100 + drift).ToString(), Saved("mni"));
		Assert.Equal("1", Saved("hch"));
	}

	[Fact]
	public void TimeTrialPaysPerLapAndMoreForARecord ()
	{
		// Game over with no finished lap pays 3000 and sets no record.
		var s = GameOver(GameMode.TimeTrial, r => LevelManager.Instance.OpenGameOverPanel());
		Assert.Equal("3000", s.goMoney.text);
		Assert.False(s.hiScoreTitle.activeSelf);

		EngineLoop.DropAll();
		// Three 1 s laps set a record. The run pays 4500, saves the best time under trs and shows
		// it formatted.
		s = GameOver(GameMode.TimeTrial, r => { for (int i = 0; i < 4; i++) { Enter(r.checkpoint, r); Play(1); } });
		Assert.Equal("4500", s.goMoney.text);
		Assert.Equal(LevelManager.Instance.bestTrialTime.ToString(), Saved("trs"));
		Assert.Equal(Custom.FormatTime(LevelManager.Instance.bestTrialTime), s.goTrialTime.text);
		Assert.True(s.hiScoreTitle.activeSelf);

		EngineLoop.DropAll();
		// Three slower laps of 2 s set no record and pay 3000, so mni over the three runs totals
		// 3000 + 4500 + 3000 = 10500.
		s = GameOver(GameMode.TimeTrial, r => { for (int i = 0; i < 4; i++) { Enter(r.checkpoint, r); Play(2); } });
		Assert.Equal("3000", s.goMoney.text);
		Assert.False(s.hiScoreTitle.activeSelf);
		Assert.Equal("10500", Saved("mni"));
	}

	[Fact]
	public void ArenaRecordFollowsTheDriftAndArrowsAddToThePay ()
	{
		// Two arrows without a drift set no record and pay 2 × 50 = 100.
		var s = GameOver(GameMode.Arena, r => { Enter(r.arrow.gameObject, r); Enter(r.arrow.gameObject, r); });
		Assert.False(s.hiScoreTitle.activeSelf);
		Assert.Equal("2 GOALS", s.goGoals.text);
		Assert.Equal("100", s.goMoney.text);

		EngineLoop.DropAll();
		// A drift plus one arrow sets the record in hdr and pays drift + 50.
		s = GameOver(GameMode.Arena, r => { Press(r.gas, true); Play(3); Drift(r, 1); Enter(r.arrow.gameObject, r); });
		int drift = (int)LevelManager.Instance.driftPoint;
		Assert.True(s.hiScoreTitle.activeSelf);
		Assert.Equal((drift + 50).ToString(), s.goMoney.text);
		Assert.Equal(drift.ToString(), Saved("hdr"));
	}

	[Fact]
	public void LeaderboardEmptyOrSignedOut ()
	{
		// Signed in with an empty board, the loading label says the board is empty and the list
		// hides. Signed out, it asks for a Google login and shows connect, which on a click
		// switches the label to LOADING... and hides itself.
		GameServices.Instance.SignIn("Ayla");
		var s = GameOver(GameMode.Survival, r => { });
		Assert.Equal("THE LEADERBOARD IS EMPTY.", s.loading.text);
		Assert.False(s.scoreList.activeSelf);

		EngineLoop.DropAll();
		GameServices.Instance.SignIn(null);
		s = GameOver(GameMode.Survival, r => { });
		Assert.Equal("YOU NEED TO LOGIN WITH GOOGLE TO SEE THE LEADERBOARD!", s.loading.text);
		Assert.True(s.connect.activeSelf);
		Click(s.connect);
		Assert.Equal("LOADING...", s.loading.text);
		Assert.False(s.connect.activeSelf);
	}

	[Fact]
	public void LeaderboardNamesOutsideTheFontShowAsPlayer ()
	{
		// A signed-in name with letters that HasInvalidChar rejects appears on the board as
		// PLAYER.
		GameServices.Instance.SignIn("Çağla");
		var s = GameOver(GameMode.Survival, r => { Press(r.gas, true); Play(2); });
		Assert.Equal("PLAYER", Custom.SearchHierarchyForBone(s.scoreList.transform, "Name").GetComponent<UILabel>().text);
	}

	[Fact]
	public void FailedOrCancelledLoginGivesTheButtonBack ()
	{
		var s = new MenuScene();
		// Both a login error and a cancel leave the user signed out, with the login button shown
		// and enabled again and the picture hidden.
		foreach (FB.LoginOutcome outcome in new[] { FB.LoginOutcome.Error, FB.LoginOutcome.Cancel })
		{
			FB.nextLogin = outcome;
			Click(s.login);
			Assert.False(FB.IsLoggedIn);
			Assert.True(s.login.GetComponent<UIButton>().isEnabled);
			Assert.True(s.login.activeSelf);
			Assert.False(s.FBObj.activeSelf);
		}
	}

	[Fact]
	public void CancelledLoginRestoresTheShareButton ()
	{
		// Cancelling the login that share started gives back the button, enabled and labelled
		// SHARE.
		var s = GameOver(GameMode.Survival, r => { });
		FB.nextLogin = FB.LoginOutcome.Cancel;
		Click(s.shareRecord);
		Assert.Equal("SHARE", s.shareLabel.text);
		Assert.True(s.shareRecord.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void ShareScoreFromTheMenuSignsInFirst ()
	{
		// Sharing from the menu signs in first. Afterwards the button is enabled and FBConnect's
		// process is back to Default.
		var s = new MenuScene();
		Click(s.share);
		Assert.True(FB.IsLoggedIn);
		Assert.True(s.share.GetComponent<UIButton>().isEnabled);
		Assert.Equal(FBConnect.AfterLogin.Default, FBConnect.Instance.process);
	}

	[Fact]
	public void CameraViewIsSavedForTheNextLevel ()
	{
		var s = Race(GameMode.Survival);
		// Two clicks choose view 2. A new level after DropAll starts in that view, with CamFixPos
		// on and the camera at the driver front pivot.
		Click(s.switchCamera);
		Click(s.switchCamera);
		EngineLoop.DropAll();
		s = new LevelScene(GameMode.Survival);
		Play(0.1f);
		Assert.Equal(2, CameraControl.Instance.currentCamInd);
		Assert.True(s.mainCamera.GetComponent<CamFixPos>().enabled);
		Near(s.car.GetComponent<CarControl>().driverFrontPivot.position, s.mainCamera.position);
	}

	[Fact]
	public void ButtonsIgnoredOutsidePlay ()
	{
		// A plain LevelScene is still counting down at 3 s, since play starts at about 5.7 s. So
		// pause opens nothing and the odometer stays at zero.
		var s = new LevelScene(GameMode.Survival);
		Press(s.gas, true);
		Play(3);
		Click(s.pause);
		Assert.False(s.pauseWindow.activeSelf);
		Assert.Equal("00000000", string.Concat(System.Linq.Enumerable.Select(s.odometer, l => l.text)));
		Click(s.cancelRevive);
		// While GO_TryAgain is disabled, try again loads nothing and loadedLevel stays -1. Once it
		// is enabled, the click loads level 1.
		s.tryAgain.GetComponent<GO_TryAgain>().enabled = false;
		Click(s.tryAgain);
		Assert.Equal(-1, Application.loadedLevel);
		s.tryAgain.GetComponent<GO_TryAgain>().enabled = true;
		Click(s.tryAgain);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TiltSteersInTheGyroScheme ()
	{
		var s = new LevelScene(GameMode.TimeTrial, Control.Gyro);
		// In the gyro scheme, 5.7 s covers the countdown. After resume the gyro is on, the x tilt
		// of -0.5 becomes the steer input even with right held, and the gas stays at 1.
		Play(5.7f);
		Click(s.resume);
		Assert.True(Input.gyro.enabled);
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Press(s.right, true);
		Play(0.1f);
		Assert.Equal(-0.5f, s.car.GetComponent<CarControl>().steerInput);
		Assert.Equal(1, s.car.GetComponent<CarControl>().gasInput);
	}

	[Fact]
	public void FormatTimeCutsToHundredths ()
	{
		// Times are cut, not rounded, to hundredths, so 62.349 gives 01:02.34 and not 01:02.35.
		// HasInvalidChar accepts a space and digits, and rejects a tab or letters outside the
		// font.
		Assert.Equal("00:00.00", Custom.FormatTime(0));
		Assert.Equal("00:12.40", Custom.FormatTime(12.4f));
		Assert.Equal("01:02.34", Custom.FormatTime(62.349f));
		Assert.False(Custom.HasInvalidChar("Ayla 2"));
		Assert.True(Custom.HasInvalidChar("Çağla"));
		Assert.True(Custom.HasInvalidChar("a\tb"));
	}
}
