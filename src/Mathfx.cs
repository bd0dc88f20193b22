using UnityEngine;

public class Mathfx
{
	public static float Clamp01(float v)
	{
		return v < 0 ? 0 : (v > 1 ? 1 : v);
	}

	/// <summary>
	/// Where on the line from a to b the point nearest p lies, as a factor of a-b (0 at a, 1 at
	/// b, outside 0..1 beyond the ends).
	/// </summary>
	public static float NearestPointFactor(Vector3 a, Vector3 b, Vector3 p)
	{
		Vector3 d = b - a;
		float m = d.sqrMagnitude;
		return m == 0 ? 0 : Vector3.Dot(p - a, d) / m;
	}
}
