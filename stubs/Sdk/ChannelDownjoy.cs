// Stand-in for the Downjoy SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class ChannelDownjoy : MonoBehaviour
{
	public static ChannelDownjoy self;
	private CallbackNoneParam loginCallback;

	public ChannelDownjoy() { self = this; }

	/// <summary>
	/// Starting the SDK needs no device, so the callback runs at once.
	/// </summary>
	public void init(CallbackNoneParam callback)
	{
		if (callback != null) {
			callback();
		}
	}

	public void login(CallbackNoneParam callback)
	{
		loginCallback = callback;
		Debug.Log("ChannelDownjoy: no account service here, nobody is signed in");
	}

	public void pay(string orderId, string amount, string name)
	{
		Debug.Log(GetType().Name + ": no payment service here, nothing is paid");
	}

	public void enterCenter()
	{
	}
}
