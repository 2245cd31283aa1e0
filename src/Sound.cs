/*
 * Keeps the sound toggle in step with the saved "sou" flag, which defaults to on, and saves and
 * reports each change to GameManager.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public bool inGame;
	private UIToggle check;

	// Use this for initialization
	void Awake ()
	{
		check = GetComponent<UIToggle>();
		if (!ES2.Exists("sou"))
		{
			ES2.Save(true, "sou");
		}
		check.value = ES2.Load<bool>("sou");
		// Added after the saved value is applied, so loading doesn't trigger a save.
		EventDelegate.Add(check.onChange, Toggle);
	}

	public void Toggle()
	{
		if (enabled)
		{
			bool isSound = UIToggle.current.value;
			ES2.Save(isSound, "sou");
			GameManager.Instance.OnSoundStateChanged( isSound );
		}
	}
}
