// Stand-in for the UC SDK wrapper (see SdkChannel).
public class ChannelUCAnd : SdkChannel
{
	public static ChannelUCAnd self;

	public ChannelUCAnd() { self = this; }

	public void pay(string orderId)
	{
		unpaid();
	}

	public void enterUCCenter()
	{
	}
}
