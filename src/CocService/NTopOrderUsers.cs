/*
 * Wraps a whole payment ranking as one B2 message: the list of NTopOrderUser rows is written with
 * writeList and read back with readList, which is handed NTopOrderUser._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NTopOrderUser records.
	/// </summary>
	public class NTopOrderUsers : B2Serial
	{
		public const int _CID = 838913249;

		/// <summary>
		/// Stays null until readObject runs or a caller assigns it.
		/// </summary>
		public ArrayList topOrderUsers;

		public static NTopOrderUsers _G = new NTopOrderUsers();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, topOrderUsers);
		}

		public override void readObject(B2Input _in)
		{
			topOrderUsers = readList(_in, NTopOrderUser._G);
		}

		public static NTopOrderUsers readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopOrderUsers readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopOrderUsers readInstance(B2Input _in)
		{
			NTopOrderUsers _out = new NTopOrderUsers();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// ArrayList does not override ToString, so this prints the list's type name, not the
			// rows.
			return "NTopOrderUsers[topOrderUsers=" + topOrderUsers + "]";
		}
	}
}
