/*
 * Buys a revive for 6000 from the stored "mni" money. With enough money it deducts the price,
 * counts the try, swaps windows, restarts play and syncs. Otherwise it returns to level 0.
 */
using UnityEngine;

public class Revive : MonoBehaviour {

	void OnClick () 
	{
		int money = System.Convert.ToInt32 (GameManager.userinfo ["mni"]);
		if (money >= 6000) 
		{
			LevelManager.Instance.revive ++;
			GameManager.UpdateUserInfo ("mni", ( money - 6000 ).ToString () );
			LevelUIs.Instance.reviveWindow.SetActive (false);
			LevelUIs.Instance.ingamePanel.SetActive (true);
			GameManager.UpdateUserInfo ( "try", ( int.Parse ( GameManager.userinfo ["try"] ) + 1 ).ToString ( ) );
			LevelManager.Instance.Revive ();
			SyncManager.Instance.SyncUser (AfterSync.None);
		}
		else 
		{
			GameManager.Instance.SwitchTo (0);
		}
	}
}
