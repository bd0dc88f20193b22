using UnityEngine;

/// <summary>
/// Moves a unit straight to a point at a set speed, reporting each step and the arrival.
/// </summary>
public class Reposition : MonoBehaviour
{
	/// <summary>True while a move runs; setting it false stops the move.</summary>
	public bool isMoveNow;
	Vector3 mTo;
	float mSpeed, mStop, mTotal;
	bool mGround;
	int mRun;
	CallbackWithParam mOnMove, mOnArrive;
	AnimationCurve mCurve;

	/// <summary>
	/// Moves toward to at speed units per second until within stopRange. onGround: to is a world
	/// point and the move runs over the ground (world x/z, the height is left to the caller's depth
	/// sorting); otherwise to is a local position reached on all axes. onMove gets the progress
	/// 0..1 as a float, passed through curve when one is given; onArrive gets this.
	/// </summary>
	public void repositionNow(Vector3 to, float speed, float stopRange, CallbackWithParam onMove = null, CallbackWithParam onArrive = null, bool onGround = false, AnimationCurve curve = null)
	{
		mTo = to;
		mSpeed = speed;
		mStop = stopRange;
		mOnMove = onMove;
		mOnArrive = onArrive;
		mGround = onGround;
		mCurve = curve;
		mTotal = Gap(Pos()).magnitude;
		mRun++;
		isMoveNow = true;
	}

	/// <summary>Stops the move and drops its callbacks.</summary>
	public void clean()
	{
		isMoveNow = false;
		mOnMove = mOnArrive = null;
		mCurve = null;
	}

	Vector3 Pos()
	{
		return mGround ? transform.position : transform.localPosition;
	}

	Vector3 Gap(Vector3 p)
	{
		Vector3 d = mTo - p;
		if (mGround)
		{
			d.y = 0f;
		}
		return d;
	}

	void Update()
	{
		if (!isMoveNow)
		{
			return;
		}
		int run = mRun;
		Vector3 p = Pos(), d = Gap(p);
		float left = d.magnitude;
		if (left > mStop)
		{
			float step = Mathf.Min(mSpeed * Time.deltaTime, left);
			p += d * (step / left);
			left -= step;
			if (mGround)
			{
				transform.position = p;
			}
			else
			{
				transform.localPosition = p;
			}
			if (mOnMove != null)
			{
				float t = mTotal > 0f ? 1f - left / mTotal : 1f;
				mOnMove(mCurve != null ? mCurve.Evaluate(t) : t);
			}
			// The callback may have stopped or restarted the move.
			if (run != mRun || !isMoveNow)
			{
				return;
			}
		}
		if (left <= mStop)
		{
			isMoveNow = false;
			if (mOnArrive != null)
			{
				mOnArrive(this);
			}
		}
	}
}
