/*
 * Holds the brewed spell stock as a list of NSpell records. The list is written by writeList and
 * read by readList, with NSpell._G as the element argument.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NSpell records.
	/// </summary>
	public class NSpells : B2Serial
	{
		public const int _CID = -1306386887;

		public ArrayList spells;

		public static NSpells _G = new NSpells();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, spells);
		}

		public override void readObject(B2Input _in)
		{
			spells = readList(_in, NSpell._G);
		}

		public static NSpells readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpells readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpells readInstance(B2Input _in)
		{
			NSpells _out = new NSpells();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// This prints the ArrayList type name rather than each spell, because ArrayList keeps
			// object's ToString.
			return "NSpells[spells=" + spells + "]";
		}
	}
}
