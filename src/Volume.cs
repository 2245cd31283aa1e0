/*
 * Binds a volume slider, its own if none is assigned, to the saved "vol" value, which defaults to
 * 0.6. Each change is saved, applied to NGUI's sound volume and reported to GameManager.
 */
using UnityEngine;

public class Volume : MonoBehaviour
{
	public bool inGame;
	public UISlider mSlider;

	// Use this for initialization
	void Awake ()
	{
		if ( mSlider == null )
		{
			mSlider = GetComponent<UISlider>();
		}
		if (!ES2.Exists("vol"))
		{
			ES2.Save(0.6f, "vol");
		}
		mSlider.value = ES2.Load<float>("vol");
		// Added after the saved value is applied, so loading doesn't write it back.
		EventDelegate.Add(mSlider.onChange, OnValueChange);
	}

	void OnValueChange()
	{
		float vol = mSlider.value;
		ES2.Save (vol, "vol");
		NGUITools.soundVolume = vol;
		GameManager.Instance.OnVolumeChanged( vol );
	}
}
