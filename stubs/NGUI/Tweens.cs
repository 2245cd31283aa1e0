// Small working replacement for NGUI's tweens: each moves its value from where it is to the target
// over the duration, in real time (as NGUI's tweens ignore the time scale), then switches off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	float duration, elapsed;

	protected abstract void Apply (float t);

	protected static T Begin<T> (GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = duration > 0;
		if (duration <= 0) tween.Apply(1);
		return tween;
	}

	void Update ()
	{
		elapsed += Time.unscaledDeltaTime;
		float t = Mathf.Clamp(elapsed / duration, 0, 1);
		Apply(t);
		if (t >= 1) enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	float from, to;

	float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w ? w.alpha : GetComponent<UIPanel>() ? GetComponent<UIPanel>().alpha : 1; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w) w.alpha = value; else if (GetComponent<UIPanel>()) GetComponent<UIPanel>().alpha = value; }
	}

	protected override void Apply (float t) { value = Mathf.Lerp(from, to, t); }

	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = tween.value;
		tween.to = alpha;
		return Begin<TweenAlpha>(go, duration);
	}
}

public class TweenScale : UITweener
{
	Vector3 from, to;

	protected override void Apply (float t) { transform.localScale = Vector3.Lerp(from, to, t); }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		return Begin<TweenScale>(go, duration);
	}
}

public class TweenPosition : UITweener
{
	Vector3 from, to;

	protected override void Apply (float t) { transform.localPosition = Vector3.Lerp(from, to, t); }

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return Begin<TweenPosition>(go, duration);
	}
}

public class TweenColor : UITweener
{
	Color from, to;

	protected override void Apply (float t)
	{
		// Colours only a UIWidget here; NGUI's TweenColor also colours lights and renderer
		// materials.
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = Color.Lerp(from, to, t);
	}

	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		UIWidget w = go.GetComponent<UIWidget>();
		tween.from = w ? w.color : color;
		tween.to = color;
		return Begin<TweenColor>(go, duration);
	}
}
