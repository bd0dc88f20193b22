/*
 * One placed trap and its B2 binary form: five ints written and read in one fixed order. The
 * readInstance overloads build and fill a new object from bytes, a stream or a B2Input, and NTraps
 * reads its list through the shared _G instance.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Placed trap record, same shape as NDeco.
	/// </summary>
	public class NTrap : B2Serial
	{
		public const int _CID = 74649755;

		public int id;
		public int trapId;
		public int uid;
		public int x;
		public int y;

		public static NTrap _G = new NTrap();

		public override void writeObject(B2Output _out)
		{
			// This order is the wire layout, and readObject must match it field for field.
			writeInt(_out, id);
			writeInt(_out, trapId);
			writeInt(_out, uid);
			writeInt(_out, x);
			writeInt(_out, y);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			trapId = readInt(_in);
			uid = readInt(_in);
			x = readInt(_in);
			y = readInt(_in);
		}

		public static NTrap readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTrap readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTrap readInstance(B2Input _in)
		{
			NTrap _out = new NTrap();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Declared new, so it hides object.ToString and only runs when called on an
			// NTrap-typed reference.
			return "NTrap[id=" + id + ", trapId=" + trapId + ", uid=" + uid + ", x=" + x + ", y="
					+ y + "]";
		}
	}
}
