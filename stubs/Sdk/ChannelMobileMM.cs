// Stand-in for the China Mobile MM billing SDK wrapper: the native SDK is not here. Asking for the
// products gets no answer and a purchase pays nothing: neither callback is ever called.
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
