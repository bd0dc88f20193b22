// Stand-in for the Mumayi SDK wrapper (see SdkChannel).
public class ChannelMumayi : SdkChannel
{
	public static ChannelMumayi self;

	public ChannelMumayi() { self = this; }

	public void pay(string orderId, string name, int amount, string userId)
	{
		unpaid();
	}

	public void enterCenter()
	{
	}
}
