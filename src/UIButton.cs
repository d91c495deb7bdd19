using UnityEngine;

/// <summary>
/// Add this script to a collider with the same size and it will handle clicking of a UI button.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	/// <summary>
	/// Color to tint the widgets when the button is disabled.
	/// </summary>

	public Color disabledColor = Color.grey;

	/// <summary>
	/// Register the event listeners.
	/// </summary>

	protected override void OnEnable ()
	{
		// A disabled button skips base setup and snaps straight to disabledColor without tweening.
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			UpdateColor(false, true);
		}
	}

	/// <summary>
	/// Send out the press message when the mouse hovers over the collider.
	/// </summary>

	public override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	/// <summary>
	/// Send out the press message when the mouse gets clicked.
	/// </summary>

	public override void OnPress (bool isPressed)
	{
		// Presses are ignored while the collider is disabled.
		if (isEnabled) base.OnPress(isPressed);
	}

	/// <summary>
	/// Whether the button is enabled, based on its collider.
	/// </summary>

	public bool isEnabled
	{
		get
		{
			// No collider counts as disabled.
			Collider c = collider;
			return c && c.enabled;
		}
		set
		{
			Collider c = collider;
			if (!c) return;

			// Recolors only on an actual change, so repeated sets do not restart the tween.
			if (c.enabled != value)
			{
				c.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Update the button's color based on whether the button is enabled.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// Init runs first so defaultColor is set before it is used.
			if (!mStarted) { mStarted = true; Init (); }
			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// Immediate mode jumps to the final color and stops the 0.15 s tween.
			if (immediate) { tc.color = c; tc.enabled = false; }
		}
	}
}
