// Stand-in for the Nduoa SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class ChannelNduoa : MonoBehaviour
{
	public static ChannelNduoa self;

	public ChannelNduoa() { self = this; }

	/// <summary>
	/// Starting the SDK needs no device, so the callback runs at once.
	/// </summary>
	public void init(CallbackNoneParam callback)
	{
		if (callback != null) {
			callback();
		}
	}

	public void pay(int orderId, int wareId, int amount, int count)
	{
		Debug.Log(GetType().Name + ": no payment service here, nothing is paid");
	}
}
