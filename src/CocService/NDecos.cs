/*
 * Wraps a list of NDeco records. readObject hands NDeco._G to readList for the elements, and the
 * readInstance overloads turn a byte array or Stream into a B2Input before delegating to the
 * B2Input overload.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NDecos : B2Serial
	{
		public const int _CID = -1995986504;

		public ArrayList decos;

		public static NDecos _G = new NDecos();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, decos);
		}

		public override void readObject(B2Input _in)
		{
			decos = readList(_in, NDeco._G);
		}

		public static NDecos readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NDecos readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NDecos readInstance(B2Input _in)
		{
			NDecos _out = new NDecos();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Concatenating the ArrayList calls ArrayList.ToString, which gives its type name
			// rather than the elements.
			return "NDecos[decos=" + decos + "]";
		}
	}
}
