using UnityEngine;

/// <summary>
/// Screen pixels per UI unit: the UI is laid out 640 units high, e.g. 2 on a 1280-pixel-high screen.
/// </summary>
public static class NSetZoom
{
	public static float zoomValue
	{
		get { return Screen.height / 640f; }
	}
}
