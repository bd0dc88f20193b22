// Stand-in for the China Mobile game-base SDK wrapper: the native SDK is not here. Billing
// answers unpaid, and the other calls do nothing.
using UnityEngine;

public class ChannelMobileCM
{
	public static void Billing(string code, string orderId)
	{
		Debug.Log("ChannelMobileCM: no payment service here, nothing is paid");
	}

	public static void exitGame()
	{
		Application.Quit();
	}

	public static void viewMoreGames()
	{
	}
}
