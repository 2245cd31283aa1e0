using UnityEngine;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour {

	public static MenuManager Instance;

	// The house ad's fields.
	public static Dictionary<string, string> gameAd = new Dictionary<string, string>();

	public GameObject houseAd;
	public string houseAdId;

	void Awake ()
	{
		Instance = this;
		// houseAdId must be set before Awake; Scene's inactive build allows this.
		gameAd["id"] = houseAdId;
	}

	public void TurnOffHouseAd ()
	{
		houseAd.SetActive(false);
	}
}
