// Stand-in for the Downjoy SDK wrapper (see SdkChannel).
public class ChannelDownjoy : SdkChannel
{
	public static ChannelDownjoy self;

	public ChannelDownjoy() { self = this; }

	public void pay(string orderId, string amount, string name)
	{
		unpaid();
	}

	public void enterCenter()
	{
	}
}
