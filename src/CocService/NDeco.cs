/*
 * Holds five integer fields and moves them through the B2 binary format. writeObject emits them in
 * declaration order, and readObject must consume them in that same order, or each later field is
 * filled with another field's value.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NDeco : B2Serial
	{
		public const int _CID = 74160667;

		public int id;
		public int decoId;
		public int uid;
		public int x;
		public int y;

		public static NDeco _G = new NDeco();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, decoId);
			writeInt(_out, uid);
			writeInt(_out, x);
			writeInt(_out, y);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			decoId = readInt(_in);
			uid = readInt(_in);
			x = readInt(_in);
			y = readInt(_in);
		}

		public static NDeco readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NDeco readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Always builds a fresh instance, so reading never fills the shared _G object.
		/// </summary>
		public static NDeco readInstance(B2Input _in)
		{
			NDeco _out = new NDeco();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NDeco[id=" + id + ", decoId=" + decoId + ", uid=" + uid + ", x=" + x
					+ ", y=" + y + "]";
		}
	}
}
