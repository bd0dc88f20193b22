// Stand-in for the Getui push SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class GetuiListener : MonoBehaviour
{
	public static GetuiListener self;

	public GetuiListener() { self = this; }

	public void init()
	{
	}
}
