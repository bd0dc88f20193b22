// Stand-in for the iApppay SDK wrapper (see SdkChannel).
public class ChannelIapppay : SdkChannel
{
	public static ChannelIapppay self;

	public ChannelIapppay() { self = this; }

	public void pay(string orderId, int amount, int wareId, int count)
	{
		unpaid();
	}
}
