// Stand-in for the NGUI plug-in: a button that tints its tweenTarget (its own GameObject unless
// set) while hovered or pressed, tweening the target widget's colour from its default colour.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;

	protected Color mColor = Color.white;
	protected bool mStarted = false;
	protected bool mHighlighted = false;

	/// <summary>The target's colour when neither hovered nor pressed, read from its widget by Init.</summary>
	public Color defaultColor
	{
		get { return mColor; }
	}

	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			Init();
		}
	}

	protected void Init()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) mColor = widget.color;
	}

	/// <summary>Back to the default colour (or the hover colour while hovered) when enabled again.</summary>
	protected virtual void OnEnable()
	{
		if (mStarted) TweenColor.Begin(tweenTarget, 0.15f, mHighlighted ? hover : mColor);
	}

	public virtual void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted)
		{
			mStarted = true;
			Init();
		}
		mHighlighted = isOver;
		TweenColor.Begin(tweenTarget, 0.15f, isOver ? hover : mColor);
	}

	public virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted)
		{
			mStarted = true;
			Init();
		}
		TweenColor.Begin(tweenTarget, 0.05f, isPressed ? pressed : (mHighlighted ? hover : mColor));
	}
}
