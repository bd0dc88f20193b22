/*
 * Wraps the spell queue in one list. It is written with writeList and rebuilt by readList, which
 * is given NSpellfactory._G for the entries.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NSpellfactory records.
	/// </summary>
	public class NSpellfactorys : B2Serial
	{
		public const int _CID = -61413341;

		public ArrayList spellfactorys;

		public static NSpellfactorys _G = new NSpellfactorys();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, spellfactorys);
		}

		public override void readObject(B2Input _in)
		{
			spellfactorys = readList(_in, NSpellfactory._G);
		}

		public static NSpellfactorys readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellfactorys readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellfactorys readInstance(B2Input _in)
		{
			// Every readInstance overload ends here, and the byte[] and Stream overloads only wrap
			// their source in a new B2Input first. To read several records in a row, pass one
			// B2Input to this overload.
			NSpellfactorys _out = new NSpellfactorys();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NSpellfactorys[spellfactorys=" + spellfactorys + "]";
		}
	}
}
