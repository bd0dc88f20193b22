using System.Collections;
using UnityEngine;

/// <summary>
/// Orders objects (GameObjects or components) by their distance on the map (local x, y) from one object, nearest first.
/// </summary>
public class DistanceComparer2 : IComparer
{
	private GameObject from;

	public DistanceComparer2(GameObject from)
	{
		this.from = from;
	}

	public int Compare(object a, object b)
	{
		return dist(a).CompareTo(dist(b));
	}

	private float dist(object o)
	{
		Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
		Vector3 d = t.localPosition - from.transform.localPosition;
		return new Vector2(d.x, d.y).magnitude;
	}
}
