/*
 * Builds the game-over leaderboard on Awake. With no score info it tells GameOver and stops.
 * Otherwise it adds one row per score under this object, fills the row's Rank, Name and Score
 * labels, and then resets the scroll view.
 */
using UnityEngine;

public class GO_ScoreList : MonoBehaviour {
	
	public GameObject scrollObj;
	
	void Awake () {
		
		if(GameOver.Instance.scoreInfo == null || GameOver.Instance.scoreInfo.Count == 0){
			GameOver.Instance.NoScores();
			return;
		}
		
		GameOver.Instance.ScoresListed();
		
		// Rows start at y -208 and step down 110 units each, so the third row sits at -428.
		int y = -208;
		
		
		
		foreach(Score score in GameOver.Instance.scoreInfo){
			
			string n = Custom.GetFirstName(score.name);
			// A blank first name, or one with an invalid character, is shown as PLAYER.
			if(string.IsNullOrEmpty(n.Trim()) || Custom.HasInvalidChar(n)){
				n = "PLAYER";
			}
			 
			
			string _score = score.score;
			string rank = score.rank+".";
			GameObject scorePlayer = (GameObject) Instantiate(scrollObj, Vector3.zero, Quaternion.identity);
			scorePlayer.transform.parent = transform;
			scorePlayer.transform.localPosition = new Vector3(-315,y, 0);
			scorePlayer.transform.localRotation = Quaternion.identity;
			scorePlayer.transform.localScale = Vector3.one;
			
			UILabel rankLabel = Custom.SearchHierarchyForBone(
				scorePlayer.transform, 
				"Rank").GetComponent<UILabel>();
			
			UILabel nameLabel = Custom.SearchHierarchyForBone(
				scorePlayer.transform, 
				"Name").GetComponent<UILabel>();
		
			UILabel scoreLabel = Custom.SearchHierarchyForBone(
				scorePlayer.transform, 
				"Score").GetComponent<UILabel>();
		
			
			nameLabel.text = n;
			scoreLabel.text = _score;
			rankLabel.text = rank;
			
			y -= 110;
		}
		
		
		
		// Reset once every row exists so the scroll view fits the new content.
		GetComponent<UIScrollView>().ResetPosition();
	}
}
