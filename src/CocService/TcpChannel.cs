namespace CocService
{
	/// <summary>
	/// Transport that CallCocServiceI sends its encoded requests through; CocChannel implements it.
	/// </summary>
	public interface TcpChannel
	{
		void send(string method, byte[] buff, bool isAsynchronous);
	}
}
