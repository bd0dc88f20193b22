using UnityEngine;

/// <summary>
/// On the full-screen panel behind the HUD (SCfg.panelScreemProc): drags move the map camera, the
/// scroll wheel zooms it. The camera's first position and size are the middle view.
/// </summary>
public class MyUIDragObject : MonoBehaviour
{
	public static MyUIDragObject self;
	bool mInit;
	Vector3 mHome;
	float mMid;

	public MyUIDragObject()
	{
		self = this;
	}

	public void OnPress(bool isPressed)
	{
		Camera cam = Cam();
		// A finger on the map takes the camera over from a running follow.
		SmoothFollow follow = cam != null ? cam.GetComponent<SmoothFollow>() : null;
		if (isPressed && follow)
		{
			follow.target = null;
		}
	}

	/// <summary>The map follows the finger: delta in screen pixels.</summary>
	public void OnDrag(Vector2 delta)
	{
		Camera cam = Cam();
		if (cam == null || !enabled)
		{
			return;
		}
		float unit = 2f * cam.orthographicSize / Screen.height;
		cam.transform.position -= cam.transform.rotation * new Vector3(delta.x * unit, delta.y * unit, 0f);
	}

	/// <summary>A positive delta zooms in, between half and twice the middle view's size.</summary>
	public void OnScroll(float delta)
	{
		Camera cam = Cam();
		if (cam == null || !enabled)
		{
			return;
		}
		cam.orthographicSize = Mathf.Clamp(cam.orthographicSize * (1f - delta), mMid * 0.5f, mMid * 2f);
	}

	/// <summary>Zooms fully out over the map's middle.</summary>
	public void fullScreem()
	{
		Camera cam = Cam();
		if (cam != null)
		{
			cam.transform.position = mHome;
			cam.orthographicSize = mMid * 2f;
		}
	}

	/// <summary>Back to the middle view.</summary>
	public void midleScreem()
	{
		Camera cam = Cam();
		if (cam != null)
		{
			cam.transform.position = mHome;
			cam.orthographicSize = mMid;
		}
	}

	/// <summary>The main camera; its state on first use is kept as the middle view.</summary>
	Camera Cam()
	{
		if (SCfg.self == null || !SCfg.self.mainCamera)
		{
			return null;
		}
		Camera cam = SCfg.self.mainCamera.camera;
		if (!mInit)
		{
			mInit = true;
			mHome = cam.transform.position;
			mMid = cam.orthographicSize;
		}
		return cam;
	}
}
