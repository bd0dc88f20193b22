using UnityEngine;

/// <summary>
/// Attaching this script to a button scales it when pressed and sends a message once the scale tween finishes after a click.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Scale (Call)"), RequireComponent(typeof(UIButton))]
public class UIButtonScaleCall : UIButtonScale
{
    /// <summary>
    /// Object that will receive the callWhenFinished message of the scale tween.
    /// </summary>

    public GameObject eventReceiver;
    public string callWhenFinished = string.Empty;

    Vector3 mCallScale;
	bool mCallStarted = false;
	bool mCallHighlighted = false;

	void Start ()
	{
	}

	/// <summary>
	/// The resting scale is captured on the first press, and pressed and hover are multiplied onto
	/// it. For example, a resting scale of (1,1,1) with pressed (1.1,1.1,1) tweens to (1.1,1.1,1).
	/// </summary>
	void initStart ()
	{
		if (!mCallStarted)
		{
			mCallStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mCallScale = tweenTarget.localScale;

		}
	}

	void OnEnable ()
	{
		if (mCallStarted && mCallHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnDisable()
	{
		if (mCallStarted && tweenTarget != null)
		{
			TweenScale sc = tweenTarget.GetComponent<TweenScale>();

			if (sc != null)
			{
				sc.scale = mCallScale;
				sc.enabled = false;
			}
		}
	}

	void OnPress (bool isPressed)
	{

		if (enabled)
		{
			if (!mCallStarted) initStart();
			TweenScale tw = TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mCallScale, pressed) :
				(UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mCallScale, hover) : mCallScale));
            tw.method = UITweener.Method.EaseInOut;
            tw.eventReceiver = eventReceiver;
            // The press tween is cleared of any message, so only the tween started by OnClick
            // reports callWhenFinished.
            tw.callWhenFinished = string.Empty;	
		}
	}

	void OnHover (bool isOver)
	{
		// Hover does not change the scale on this variant.
		if (enabled)
		{
			
		}
	}

    void OnClick()
    {
        // Reuses the TweenScale that OnPress started on the target, so a press must come before
        // the click or tw is null here.
        TweenScale tw = tweenTarget.GetComponent<TweenScale>();
        tw.eventReceiver = eventReceiver;
        tw.callWhenFinished = callWhenFinished;
    }
}
