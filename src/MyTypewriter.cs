using UnityEngine;

/// <summary>
/// Types a text into the UILabel on the same object a few characters at a time, then calls back
/// once and disables itself.
/// </summary>
public class MyTypewriter : MonoBehaviour
{
	const float charsPerSecond = 20f;
	string mText = "";
	int mShown;
	float mDue;
	CallbackWithParam mOnFinish;

	public void setText(string text, CallbackWithParam onFinish)
	{
		mText = text ?? "";
		mShown = 0;
		mDue = 0f;
		mOnFinish = onFinish;
		Label().text = "";
		enabled = true;
	}

	/// <summary>Shows the whole text at once and finishes.</summary>
	public void quickFinish()
	{
		mShown = mText.Length;
		Label().text = mText;
		Finish();
	}

	void Update()
	{
		mDue += charsPerSecond * Time.deltaTime;
		bool changed = false;
		while (mDue >= 1f && mShown < mText.Length)
		{
			mDue -= 1f;
			mShown += CodeLength(mShown);
			mShown = Mathf.Min(mShown + 1, mText.Length);
			changed = true;
		}
		if (changed)
		{
			Label().text = mText.Substring(0, mShown);
		}
		if (mShown >= mText.Length)
		{
			Finish();
		}
	}

	/// <summary>Length of an NGUI colour code ([rrggbb] or [-]) starting at i, else 0: codes are not typed out.</summary>
	int CodeLength(int i)
	{
		if (mText[i] != '[')
		{
			return 0;
		}
		if (i + 2 < mText.Length && mText[i + 1] == '-' && mText[i + 2] == ']')
		{
			return 3;
		}
		return i + 7 < mText.Length && mText[i + 7] == ']' ? 8 : 0;
	}

	void Finish()
	{
		enabled = false;
		CallbackWithParam cb = mOnFinish;
		mOnFinish = null;
		if (cb != null)
		{
			cb(this);
		}
	}

	UILabel Label()
	{
		return GetComponent<UILabel>();
	}
}
