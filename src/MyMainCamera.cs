using UnityEngine;

/// <summary>
/// On the main (map) camera, which also carries the music AudioSource. lastHit is what the pointer
/// hits on the map through this camera.
/// </summary>
public class MyMainCamera : MonoBehaviour
{
	static MyMainCamera mSelf;
	static RaycastHit mHit;

	public MyMainCamera()
	{
		mSelf = this;
	}

	/// <summary>
	/// The hit under Input.mousePosition (the last touch), read afresh while this camera is enabled;
	/// a miss gives a NaN point.
	/// </summary>
	public static RaycastHit lastHit
	{
		get
		{
			if (mSelf && mSelf.enabled)
			{
				Ray ray = mSelf.camera.ScreenPointToRay(Input.mousePosition);
				if (!Physics.Raycast(ray, out mHit))
				{
					mHit = new RaycastHit();
					mHit.point = new Vector3(float.NaN, float.NaN, float.NaN);
				}
			}
			return mHit;
		}
	}
}
