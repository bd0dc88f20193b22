// Stand-in for the iApppay SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class ChannelIapppay : MonoBehaviour
{
	public static ChannelIapppay self;

	public ChannelIapppay() { self = this; }

	/// <summary>
	/// Starting the SDK needs no device, so the callback runs at once.
	/// </summary>
	public void init(CallbackNoneParam callback)
	{
		if (callback != null) {
			callback();
		}
	}

	public void pay(string orderId, int amount, int wareId, int count)
	{
		Debug.Log(GetType().Name + ": no payment service here, nothing is paid");
	}
}
