// Stand-in for the Getui push SDK wrapper: the native SDK is not here, so init registers nothing
// and no push ever comes.
using UnityEngine;

public class GetuiListener : MonoBehaviour
{
	public static GetuiListener self;

	public GetuiListener() { self = this; }

	public void init()
	{
	}
}
