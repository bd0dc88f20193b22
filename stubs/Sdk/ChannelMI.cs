// Stand-in for the Xiaomi SDK wrapper (see SdkChannel).
public class ChannelMI : SdkChannel
{
	public static ChannelMI self;

	public ChannelMI() { self = this; }

	public void pay(string orderId, int amount)
	{
		unpaid();
	}
}
