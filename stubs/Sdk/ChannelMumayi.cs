// Stand-in for the Mumayi SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class ChannelMumayi : MonoBehaviour
{
	public static ChannelMumayi self;
	private CallbackNoneParam loginCallback;

	public ChannelMumayi() { self = this; }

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
		Debug.Log("ChannelMumayi: no account service here, nobody is signed in");
	}

	public void pay(string orderId, string name, int amount, string userId)
	{
		Debug.Log(GetType().Name + ": no payment service here, nothing is paid");
	}

	public void enterCenter()
	{
	}
}
