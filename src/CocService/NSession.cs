/*
 * Carries a single integer, sessionKey, through the B2 format. writeObject and readObject each
 * handle only that field, and the readInstance overloads wrap bytes or a Stream in B2Input and
 * return a new filled NSession.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NSession : B2Serial
	{
		public const int _CID = -2145073560;

		public int sessionKey;

		public static NSession _G = new NSession();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, sessionKey);
		}

		public override void readObject(B2Input _in)
		{
			sessionKey = readInt(_in);
		}

		public static NSession readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSession readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSession readInstance(B2Input _in)
		{
			NSession _out = new NSession();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NSession[sessionKey=" + sessionKey + "]";
		}
	}
}
