// Stand-in for the Nduoa SDK wrapper (see SdkChannel).
public class ChannelNduoa : SdkChannel
{
	public static ChannelNduoa self;

	public ChannelNduoa() { self = this; }

	public void pay(int orderId, int wareId, int amount, int count)
	{
		unpaid();
	}
}
