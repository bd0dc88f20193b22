// Stand-in base of the sign-in and payment SDK wrappers (ChannelMI, ChannelDownjoy, ...): the
// native SDKs are not here. Starting needs no device, sign-in never signs anyone in, payment
// answers unpaid, and the rest does nothing.
using UnityEngine;

public class SdkChannel : MonoBehaviour
{
	/// <summary>
	/// Starting the SDK needs no device, so the callback runs at once.
	/// </summary>
	public void init(CallbackNoneParam callback)
	{
		if (callback != null) {
			callback();
		}
	}

	/// <summary>
	/// No account service here: the callback is never called.
	/// </summary>
	public void login(CallbackNoneParam callback)
	{
		Debug.Log(GetType().Name + ": no account service here, nobody is signed in");
	}

	protected void unpaid()
	{
		Debug.Log(GetType().Name + ": no payment service here, nothing is paid");
	}
}
