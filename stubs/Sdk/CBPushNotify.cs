// Stand-in for the local push notification SDK wrapper: the native SDK is not here, so init
// registers nothing and no notification is ever shown.
using UnityEngine;

public class CBPushNotify : MonoBehaviour
{
	public static CBPushNotify self;

	public CBPushNotify() { self = this; }

	public void init()
	{
	}
}
