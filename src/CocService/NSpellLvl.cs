/*
 * Pairs a spell type with its level as two ints, spellId then lvl, in that order on both the write
 * and the read side. NSpellLvls reads lists of these through NSpellLvl._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Level for one spell type.
	/// </summary>
	public class NSpellLvl : B2Serial
	{
		public const int _CID = -1307381688;

		public int spellId;
		public int lvl;

		public static NSpellLvl _G = new NSpellLvl();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, spellId);
			writeInt(_out, lvl);
		}

		public override void readObject(B2Input _in)
		{
			// Both fields are ints, so reversing the order on one side reads lvl as spellId
			// without any error.
			spellId = readInt(_in);
			lvl = readInt(_in);
		}

		public static NSpellLvl readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellLvl readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellLvl readInstance(B2Input _in)
		{
			NSpellLvl _out = new NSpellLvl();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NSpellLvl[spellId=" + spellId + ", lvl=" + lvl + "]";
		}
	}
}
