// Stand-in for the China Mobile MM billing SDK wrapper: the native SDK is not here. Sign-in never signs
// anyone in (the login callback is kept and never called), payment answers unpaid, and the rest
// does nothing.
using UnityEngine;

public class ChannelMobileMM : MonoBehaviour
{
	public static ChannelMobileMM self;

	public ChannelMobileMM() { self = this; }

	/// <summary>
	/// Would ask the billing SDK for its products; no answer comes.
	/// </summary>
	public void init(CallbackNoneParam callback)
	{
	}

	public void buyProduct(string orderId, string code, CallbackWithParam callback)
	{
		Debug.Log("ChannelMobileMM: no payment service here, nothing is paid");
	}
}
