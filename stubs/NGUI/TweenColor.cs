// Stand-in for the NGUI plug-in: the tween that moves the colour of its GameObject's widget from
// where it was to a target colour over a duration (by Time.time), then disables itself.
using UnityEngine;

public class TweenColor : MonoBehaviour
{
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1f;

	float startTime;
	Color mColor = Color.white;

	/// <summary>The widget's colour (kept here when the GameObject has no widget).</summary>
	public Color color
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color : mColor;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.color = value;
			else mColor = value;
		}
	}

	/// <summary>Tweens the GameObject's colour to color, with the TweenColor it has or a new one.</summary>
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null) tween = go.AddComponent<TweenColor>();
		tween.from = tween.color;
		tween.to = color;
		tween.duration = duration;
		tween.startTime = Time.time;
		tween.enabled = true;
		if (duration <= 0f)
		{
			tween.color = color;
			tween.enabled = false;
		}
		return tween;
	}

	void Update()
	{
		float t = Mathf.Clamp01((Time.time - startTime) / duration);
		color = Color.Lerp(from, to, t);
		if (t >= 1f) enabled = false;
	}
}
