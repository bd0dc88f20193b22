/*
 * Carries the spell levels as a single list. It is written by writeList and rebuilt by readList,
 * with NSpellLvl._G as the element argument.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NSpellLvl records.
	/// </summary>
	public class NSpellLvls : B2Serial
	{
		/// <summary>
		/// Because this is a const, its value is copied into any calling assembly at compile time,
		/// so changing it requires rebuilding those callers.
		/// </summary>
		public const int _CID = -1874126549;

		public ArrayList spellLvls;

		public static NSpellLvls _G = new NSpellLvls();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, spellLvls);
		}

		public override void readObject(B2Input _in)
		{
			spellLvls = readList(_in, NSpellLvl._G);
		}

		public static NSpellLvls readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellLvls readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellLvls readInstance(B2Input _in)
		{
			NSpellLvls _out = new NSpellLvls();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NSpellLvls[spellLvls=" + spellLvls + "]";
		}
	}
}
