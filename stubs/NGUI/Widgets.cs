// Small working replacement for the NGUI interface library: widgets, panels, buttons, toggles,
// sliders, the scroll view, follow target and sound, event delegates and NGUITools. Nothing is
// drawn; each widget holds what it would show.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget { public string text = string.Empty; }
public class UISprite : UIWidget {}
public class UITexture : UIWidget { public Texture mainTexture; }
public class UIPanel : MonoBehaviour { public float alpha = 1; }
public class UIButton : MonoBehaviour { public bool isEnabled = true; }

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	/// <summary>A change of value runs onChange, with current set to this toggle.</summary>
	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1;

	/// <summary>Between 0 and 1; a change runs onChange.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			value = Mathf.Clamp(value, 0, 1);
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the start of the content.</summary>
	public void ResetPosition () { transform.localPosition = Vector3.zero; }
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate ()
	{
		if (target) transform.position = target.position;
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	/// <summary>Nothing is heard here.</summary>
	public void Play () {}
}

public class EventDelegate
{
	public delegate void Callback ();
	Callback callback;

	public static void Add (List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate { callback = callback });
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}

	public static bool IsValid (List<EventDelegate> list) { return list != null && list.Count > 0; }
}

public static class NGUITools
{
	public static float soundVolume = 1;

	/// <summary>Adds a copy of the prefab under the parent, at its origin.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		go.transform.SetParent(parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
