/*
 * Wraps a list of Dead records, and the whole payload is that one list. It is written with
 * writeList and read with readList, using Dead._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: list of Dead records.
	/// </summary>
	public class Deads : B2Serial
	{
		public const int _CID = 65904751;

		public ArrayList deads;

		public static Deads _G = new Deads();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, deads);
		}

		public override void readObject(B2Input _in)
		{
			deads = readList(_in, Dead._G);
		}

		public static Deads readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static Deads readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static Deads readInstance(B2Input _in)
		{
			Deads _out = new Deads();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// ArrayList keeps object's ToString, so this prints the list's type name rather than
			// the dead units.
			return "Deads[deads=" + deads + "]";
		}
	}
}
