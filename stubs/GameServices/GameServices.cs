// Plain stand-in for the game-services (sign-in and leaderboard) plug-in: signed out until the host
// signs in; keeps the local player's best submitted score per type.
using System.Collections.Generic;

public class GameServices
{
	public static GameServices Instance = new GameServices();

	Dictionary<ScoreType, long> best = new Dictionary<ScoreType, long>();
	string playerName;

	public bool IsUserLoggedIn { get { return playerName != null; } }

	/// <summary>Host call: the player signs in, or out with null.</summary>
	public void SignIn (string name) { playerName = name; }

	/// <summary>Keeps the better score: lower for trial times, higher for the others.</summary>
	public void SubmitScore (ScoreType type, long score)
	{
		if (!IsUserLoggedIn) return;
		bool lowerIsBetter = type == ScoreType.TrialTime;
		if (!best.TryGetValue(type, out long old) || (lowerIsBetter ? score < old : score > old)) best[type] = score;
	}

	/// <summary>Hands the board of the current mode to the game-over screen, ranked.</summary>
	public void ShowLeaderboard ()
	{
		GameMode mode = GameManager.Instance.gameMode;
		ScoreType type = mode == GameMode.TimeTrial ? ScoreType.TrialTime : mode == GameMode.Arena ? ScoreType.Drift : ScoreType.Distance;
		var board = new List<Score>();
		if (best.TryGetValue(type, out long score)) board.Add(new Score { name = playerName, score = score.ToString(), rank = 1 });
		GameOver.Instance.ShowScores(board);
	}
}
