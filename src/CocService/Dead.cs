/*
 * Carries one dead unit's map coordinates. writeObject and readObject handle x and then y, and
 * Deads reads lists of these through Dead._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: map position of one dead unit.
	/// </summary>
	public class Dead : B2Serial
	{
		public const int _CID = 2125956;

		public int x;
		public int y;

		public static Dead _G = new Dead();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, x);
			writeInt(_out, y);
		}

		public override void readObject(B2Input _in)
		{
			// The order x then y must match writeObject, or every position comes out transposed.
			x = readInt(_in);
			y = readInt(_in);
		}

		public static Dead readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static Dead readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static Dead readInstance(B2Input _in)
		{
			Dead _out = new Dead();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "Dead[x=" + x + ", y=" + y + "]";
		}
	}
}
