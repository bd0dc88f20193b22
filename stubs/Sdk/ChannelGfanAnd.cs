// Stand-in for the Gfan SDK wrapper (see SdkChannel).
public class ChannelGfanAnd : SdkChannel
{
	public static ChannelGfanAnd self;

	public ChannelGfanAnd() { self = this; }

	public void pay(string orderId, string name, int amount)
	{
		unpaid();
	}
}
