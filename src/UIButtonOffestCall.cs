/*
 * Moves a button's tween target by hover and pressed offsets using TweenPosition. The offsets are
 * measured from a rest position captured on the first press or hover, not in Start. On disable,
 * any position tween is set back to that rest position and stopped. On enable, the hover state is
 * applied again if the button was highlighted before.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a button offsets its rectangle when the mouse hovers over it.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Offset (Call)"), RequireComponent(typeof(UIButton))]
public class UIButtonOffestCall : UIButtonOffset
{
	/// <summary>
	/// The rest position. It is valid only after mCallStarted becomes true.
	/// </summary>
	Vector3 mCallPos;
	bool mCallStarted = false;
	bool mCallHighlighted = false;

	void Start ()
	{
	}

	void initStart ()
	{
		if (!mCallStarted)
		{
			mCallStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mCallPos = tweenTarget.localPosition;

		}
	}

	void OnEnable ()
	{
		if (mCallStarted && mCallHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnDisable ()
	{
	    if (mCallStarted && tweenTarget != null)
		{
			TweenPosition tp = tweenTarget.GetComponent<TweenPosition>();

			if (tp != null)
			{
				tp.position = mCallPos;
				tp.enabled = false;
			}
		}
	}

	void OnPress (bool isPressed)
	{

		if (enabled)
		{
			if (!mCallStarted) initStart();

			// Pressing moves the target to the pressed offset. On release it goes to the hover
			// offset if the pointer still highlights the button, otherwise back to rest.
			TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? (mCallPos + pressed) :
				(UICamera.IsHighlighted(gameObject) ? (mCallPos + hover) : mCallPos)).method = UITweener.Method.EaseInOut;
		}
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (!mCallStarted) initStart();

			TweenPosition.Begin(tweenTarget.gameObject, duration, isOver ? (mCallPos + hover) : mCallPos)
				.method = UITweener.Method.EaseInOut;
			mCallHighlighted = isOver;
		}
	}
}
