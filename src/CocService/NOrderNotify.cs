/*
 * Holds three integers, id, orderId and diamond, and moves them through the B2 format in that
 * order. writeObject and readObject must stay in step, and NOrderNotifys reads its list with this
 * class's _G.
 */
using System.IO;


using Toolkit;

namespace CocService
{
	public class NOrderNotify : B2Serial
	{
		public const int _CID = 334291721;

		public int id;
		public int orderId;
		public int diamond;

		public static NOrderNotify _G = new NOrderNotify();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, orderId);
			writeInt(_out, diamond);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			orderId = readInt(_in);
			diamond = readInt(_in);
		}

		public static NOrderNotify readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NOrderNotify readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Fills a new instance on every call, so separate reads never share state.
		/// </summary>
		public static NOrderNotify readInstance(B2Input _in)
		{
			NOrderNotify _out = new NOrderNotify();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NOrderNotify[id=" + id + ", orderId=" + orderId + ", diamond="
					+ diamond + "]";
		}
	}
}
