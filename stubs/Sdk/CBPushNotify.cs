// Stand-in for the local push notification SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class CBPushNotify : MonoBehaviour
{
	public static CBPushNotify self;

	public CBPushNotify() { self = this; }

	public void init()
	{
	}
}
