// Stand-in for the Lenovo SDK wrapper (see SdkChannel).
public class ChannelLenovo : SdkChannel
{
	public static ChannelLenovo self;

	public ChannelLenovo() { self = this; }

	public void pay(string orderId, int amount, int wareId, int count)
	{
		unpaid();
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
