/*
 * Wraps a list of NOrderNotify records. writeObject emits notifys, and readObject rebuilds it by
 * passing NOrderNotify._G to readList. The byte array and Stream overloads of readInstance wrap
 * their input in B2Input and delegate.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NOrderNotifys : B2Serial
	{
		public const int _CID = 1773108874;

		public ArrayList notifys;

		public static NOrderNotifys _G = new NOrderNotifys();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, notifys);
		}

		public override void readObject(B2Input _in)
		{
			notifys = readList(_in, NOrderNotify._G);
		}

		public static NOrderNotifys readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NOrderNotifys readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NOrderNotifys readInstance(B2Input _in)
		{
			NOrderNotifys _out = new NOrderNotifys();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NOrderNotifys[notifys=" + notifys + "]";
		}
	}
}
