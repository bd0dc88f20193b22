// Replacement of NGUI (the Unity UI add-on), not the real library: event delivery (UICamera, UIEventListener) and the interactive widgets.
// No screen input is read: the host calls UICamera.Press/Release/Click/Drag/Submit.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> mList = new List<UICamera>();
	static GameObject mSel, mPressed;

	/// <summary>The camera delivering the current event, null between events.</summary>
	public static UICamera current;

	/// <summary>Setting it sends OnSelect(false) to the old object and OnSelect(true) to the new one.</summary>
	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			GameObject old = mSel;
			mSel = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	/// <summary>True while go is held down (a touch screen highlights only what the finger is on).</summary>
	public static bool IsHighlighted(GameObject go) { return go != null && mPressed == go; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// Host API (stand-in only): what a finger on the screen would do to go.
	/// <summary>OnPress(true) to go.</summary>
	public static void Press(GameObject go) { Deliver(() => { mPressed = go; Notify(go, "OnPress", true); }); }
	/// <summary>OnPress(false), then go becomes selectedObject (OnSelect), then OnClick.</summary>
	public static void Release(GameObject go)
	{
		Deliver(() =>
		{
			if (mPressed == go) mPressed = null;
			Notify(go, "OnPress", false);
			selectedObject = go;
			Notify(go, "OnClick", null);
		});
	}
	/// <summary>OnPress(false) without a click, as a finger lifted after a drag.</summary>
	public static void Lift(GameObject go) { Deliver(() => { if (mPressed == go) mPressed = null; Notify(go, "OnPress", false); }); }
	/// <summary>Press then Release.</summary>
	public static void Click(GameObject go) { Press(go); Release(go); }
	/// <summary>OnDrag(delta) to go.</summary>
	public static void Drag(GameObject go, Vector2 delta) { Deliver(() => Notify(go, "OnDrag", delta)); }
	/// <summary>OnSubmit() to go.</summary>
	public static void Submit(GameObject go) { Deliver(() => Notify(go, "OnSubmit", null)); }

	static void Deliver(System.Action a)
	{
		current = null;
		foreach (UICamera c in mList) if (c && c.enabled) { current = c; break; }
		try { a(); } finally { current = null; }
	}

	void Awake() { mList.Add(this); }
	void OnDestroy() { mList.Remove(this); }
}

/// <summary>Passes the events an object receives on to delegates. Subclasses may declare their own
/// OnClick/OnPress/...: the engine then delivers to theirs.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public object parameter;
	public VoidDelegate onSubmit, onClick;
	public BoolDelegate onPress, onSelect;
	public VectorDelegate onDrag;

	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		return NGUITools.Find<UIEventListener>(go) ?? go.AddComponent<UIEventListener>();
	}
}

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;
	/// <summary>Follows the object's collider when it has one.</summary>
	public bool isEnabled
	{
		get { Collider c = NGUITools.Find<Collider>(gameObject); return c != null ? c.enabled : mEnabled; }
		set { Collider c = NGUITools.Find<Collider>(gameObject); if (c != null) c.enabled = value; mEnabled = value; }
	}
}

/// <summary>Scales tweenTarget (this object if unset) by pressed while held, by hover while highlighted.</summary>
public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget { get; set; }
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f), pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
	Vector3 mScale;
	bool mStarted;

	void Start() { if (!mStarted) { mStarted = true; if (tweenTarget == null) tweenTarget = transform; mScale = tweenTarget.localScale; } }
	void OnPress(bool isPressed) { if (enabled) To(isPressed ? Vector3.Scale(mScale, pressed) : UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale); }
	void OnHover(bool isOver) { if (enabled) To(isOver ? Vector3.Scale(mScale, hover) : mScale); }
	void To(Vector3 s) { Start(); TweenScale.Begin(tweenTarget.gameObject, duration, s).method = UITweener.Method.EaseInOut; }
}

/// <summary>Moves tweenTarget (this object if unset) by pressed while held, by hover while highlighted.</summary>
public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget { get; set; }
	public Vector3 hover = Vector3.zero, pressed = new Vector3(2f, -2f, 0f);
	public float duration = 0.2f;
	Vector3 mPos;
	bool mStarted;

	void Start() { if (!mStarted) { mStarted = true; if (tweenTarget == null) tweenTarget = transform; mPos = tweenTarget.localPosition; } }
	void OnPress(bool isPressed) { if (enabled) To(isPressed ? mPos + pressed : UICamera.IsHighlighted(gameObject) ? mPos + hover : mPos); }
	void OnHover(bool isOver) { if (enabled) To(isOver ? mPos + hover : mPos); }
	void To(Vector3 p) { Start(); TweenPosition.Begin(tweenTarget.gameObject, duration, p).method = UITweener.Method.EaseInOut; }
}

/// <summary>A click toggles it. Checking one unchecks the other checkboxes under the same
/// radioButtonRoot. Each change calls onStateChange and sends functionName(bool) to eventReceiver.</summary>
public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public static UICheckbox current;
	public Transform radioButtonRoot { get; set; }
	public GameObject eventReceiver { get; set; }
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;
	/// <summary>Checked when it starts, telling its receiver (the prefab's setting).</summary>
	public bool startsChecked;
	bool mChecked;

	public bool isChecked { get { return mChecked; } set { Set(value); } }

	void Start() { if (startsChecked) Set(true); }

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
		UICheckbox prev = current;
		current = this;
		if (onStateChange != null) onStateChange(state);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
		current = prev;
	}
}

/// <summary>sliderValue in 0..1 (snapped to numberOfSteps if over 1); a change scales the
/// foreground to fullSize times the value and calls onValueChange and functionName(float) on eventReceiver.</summary>
public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }
	public delegate void OnValueChange(float val);

	public static UISlider current;
	public Transform foreground { get; set; }
	public GameObject eventReceiver { get; set; }
	public Direction direction = Direction.Horizontal;
	public Vector2 fullSize = Vector2.zero;
	public string functionName = "OnSliderChange";
	public int numberOfSteps;
	public OnValueChange onValueChange;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;
			if (foreground != null)
			{
				if (fullSize == Vector2.zero) fullSize = foreground.localScale;
				Vector3 s = foreground.localScale;
				if (direction == Direction.Horizontal) s.x = fullSize.x * v; else s.y = fullSize.y * v;
				foreground.localScale = s;
			}
			UISlider prev = current;
			current = this;
			if (onValueChange != null) onValueChange(v);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
			current = prev;
		}
	}
}

/// <summary>Tints sprite along colors by the slider's value on this object.</summary>
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite { get; set; }
	public Color[] colors = { Color.red, Color.yellow, Color.green };

	void Update()
	{
		UISlider s = NGUITools.Find<UISlider>(gameObject);
		if (sprite == null || s == null || colors.Length == 0) return;
		float v = s.sliderValue * (colors.Length - 1);
		int i = Mathf.Min(Mathf.FloorToInt(v), colors.Length - 1);
		sprite.color = i + 1 < colors.Length ? Color.Lerp(colors[i], colors[i + 1], v - i) : colors[i];
	}
}

/// <summary>An edit box. Typed text arrives as OnInput(string) ('\b' deletes, '\n' or '\r' submits);
/// a change sends OnInputChanged(this) to this object; OnSubmit sends functionName(text) to eventReceiver.
/// label shows the text, or the label's own prompt text while the text is empty.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public UILabel label;
	public GameObject eventReceiver { get; set; }
	public string functionName = "OnSubmit";
	public int maxChars;
	string mText = "", mPrompt, mShown;
	bool mSubmitting;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label == null) return;
			if (mPrompt == null || label.text != mShown) mPrompt = label.text;
			mShown = mText.Length > 0 ? mText : mPrompt;
			label.text = mShown;
		}
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set { if (value) UICamera.selectedObject = gameObject; else if (selected) UICamera.selectedObject = null; }
	}

	void OnInput(string input)
	{
		if (!enabled || input == null) return;
		string t = mText;
		foreach (char c in input)
		{
			if (c == '\b') { if (t.Length > 0) t = t.Substring(0, t.Length - 1); }
			else if (c == '\n' || c == '\r') { Changed(t); OnSubmit(); t = mText; }
			else if (c >= ' ' && (maxChars <= 0 || t.Length < maxChars)) t += c;
		}
		Changed(t);
	}
	void Changed(string t)
	{
		if (t == mText) return;
		text = t;
		SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
	}

	void OnSubmit()
	{
		if (mSubmitting) return;
		mSubmitting = true;
		current = this;
		try { if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver); }
		finally { current = null; mSubmitting = false; }
	}
}

/// <summary>A drop-down: items, the chosen selection (the first item at start if none), and a change
/// calls onSelectionChange and sends functionName(item) to eventReceiver.</summary>
public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);

	public static UIPopupList current;
	public List<string> items = new List<string>();
	public GameObject eventReceiver { get; set; }
	public string functionName = "OnSelectionChange";
	public OnSelectionChange onSelectionChange;
	string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList prev = current;
			current = this;
			if (onSelectionChange != null) onSelectionChange(value);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			current = prev;
		}
	}

	void Start() { if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) selection = items[0]; }
}

/// <summary>Drags on this object move draggableCamera.</summary>
public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera { get; set; }
	void OnDrag(Vector2 delta) { if (enabled && draggableCamera != null) draggableCamera.Drag(delta); }
}

/// <summary>A camera moved by drags: against the drag, scaled per axis by scale ((1,0) = only sideways).</summary>
public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
	public void Drag(Vector2 delta)
	{
		if (!enabled) return;
		SpringPosition sp = NGUITools.Find<SpringPosition>(gameObject);
		if (sp != null) sp.enabled = false;
		transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
	}
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera { get; set; }
}

/// <summary>Keeps the viewport corners, source camera and size; there is no screen to clip.</summary>
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera { get; set; }
	public Transform topLeft { get; set; }
	public Transform bottomRight { get; set; }
	public float fullSize = 1f;
}

/// <summary>
/// A button linked to a method by name, as the prefabs link buttons to their panels: a click sends
/// functionName (with the button as argument) to target.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target { get; set; }
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
