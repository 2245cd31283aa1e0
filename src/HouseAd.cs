/*
 * Counts how often the current house ad has been shown, keeps the counts in saved storage, and
 * turns the ad off once it reaches four showings.
 */
using UnityEngine;
using System.Collections.Generic;

public class HouseAd : MonoBehaviour {

	Dictionary<string,int> shown = new Dictionary<string, int>();


	void OnEnable () {

		if(ES2.Exists("had4a6"))
		{
			shown = ES2.LoadDictionary<string, int>("had4a6");
			if(shown.ContainsKey(MenuManager.gameAd["id"]))
				shown[MenuManager.gameAd["id"]]++;
			else
				shown.Add(MenuManager.gameAd["id"], 1);
		}
		else
			shown.Add(MenuManager.gameAd["id"], 1);

			// The updated counts are saved on every enable, so each enable adds one to the total.
			ES2.Save(shown,"had4a6");

		if(shown[MenuManager.gameAd["id"]] >= 4)
		{
			Debug.Log("kapat");
			MenuManager.Instance.TurnOffHouseAd();
		}
	}

}
