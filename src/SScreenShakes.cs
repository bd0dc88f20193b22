using UnityEngine;

/// <summary>
/// Shakes an object (the main camera by default) for a short engine time, then puts it back. The
/// shake is added on top of other moves, so dragging or following goes on meanwhile.
/// </summary>
public class SScreenShakes : MonoBehaviour
{
	float mTime, mLeft, mPower;
	Vector3 mOffset;

	/// <summary>strong false gives a lighter, shorter shake.</summary>
	public static void play(GameObject target = null, bool strong = true)
	{
		if (SCfg.self == null || !SCfg.self.mainCamera)
		{
			return;
		}
		Camera cam = SCfg.self.mainCamera.camera;
		if (!target)
		{
			target = cam.gameObject;
		}
		SScreenShakes s = target.GetComponent<SScreenShakes>();
		if (!s)
		{
			s = target.AddComponent<SScreenShakes>();
		}
		s.mTime = s.mLeft = strong ? 0.4f : 0.2f;
		// Amplitude as a share of the visible height, so it looks the same at any zoom.
		s.mPower = cam.orthographicSize * (strong ? 0.03f : 0.015f);
		s.enabled = true;
	}

	void Update()
	{
		transform.position -= mOffset;
		mOffset = Vector3.zero;
		if (mLeft <= 0f)
		{
			enabled = false;
			return;
		}
		mLeft -= Time.deltaTime;
		float a = mPower * Mathf.Clamp01(mLeft / mTime);
		mOffset = transform.rotation * new Vector3(Random.Range(-a, a), Random.Range(-a, a), 0f);
		transform.position += mOffset;
	}
}
