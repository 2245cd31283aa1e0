/// <summary>
/// One leaderboard row.
/// </summary>
[System.Serializable]
public class Score
{
	public string name;
	public string score;
	public int rank;
}
