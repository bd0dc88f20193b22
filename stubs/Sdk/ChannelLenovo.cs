// Stand-in for the Lenovo SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class ChannelLenovo : MonoBehaviour
{
	public static ChannelLenovo self;
	private CallbackNoneParam loginCallback;

	public ChannelLenovo() { self = this; }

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
		Debug.Log("ChannelLenovo: no account service here, nobody is signed in");
	}

	public void pay(string orderId, int amount, int wareId, int count)
	{
		Debug.Log(GetType().Name + ": no payment service here, nothing is paid");
	}

	/// <summary>
	/// The server's answer to getUIDForLenovo; with nobody signed in it never comes.
	/// </summary>
	public void OnGetUID(string uid)
	{
	}

	public void checkLogin()
	{
	}

	public void showAccountPage()
	{
	}
}
