/*
 * Holds one building move: the client value and the target x and y. They are serialized as three
 * ints in that order, and readObject reads them back in the same order. MoveItems reads lists of
 * these through MoveItem._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: new position of one building.
	/// </summary>
	public class MoveItem : B2Serial
	{
		public const int _CID = -40091996;

		public int client;
		public int x;
		public int y;

		public static MoveItem _G = new MoveItem();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, client);
			writeInt(_out, x);
			writeInt(_out, y);
		}

		public override void readObject(B2Input _in)
		{
			// Keep client first on both sides, because it comes before the coordinates in the
			// stream.
			client = readInt(_in);
			x = readInt(_in);
			y = readInt(_in);
		}

		public static MoveItem readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static MoveItem readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static MoveItem readInstance(B2Input _in)
		{
			MoveItem _out = new MoveItem();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "MoveItem[client=" + client + ", x=" + x + ", y=" + y + "]";
		}
	}
}
