using UnityEngine;

public class GearText : MonoBehaviour
{

	private UILabel txt;
	private float g;

	// Use this for initialization
	void Awake ()
	{
		txt = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		int gearNum = LevelManager.Instance.m_CarSound.currentGear;
		// Gear 0 shows as 1 and any negative gear as R.
		string gear = gearNum > 0 ? gearNum.ToString() : (gearNum < 0 ? "R" : "1");
		txt.text = gear;
	}
}
