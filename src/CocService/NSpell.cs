/*
 * Serializes one brewed-spell stock entry as four ints, id, uid, num and lvl, written and read in
 * exactly that order. NSpells reads lists of these through NSpell._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Brewed spell stock, same shape as NCharacter.
	/// </summary>
	public class NSpell : B2Serial
	{
		public const int _CID = -1981804166;

		public int id;
		public int uid;
		public int num;
		public int lvl;

		public static NSpell _G = new NSpell();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, uid);
			writeInt(_out, num);
			writeInt(_out, lvl);
		}

		public override void readObject(B2Input _in)
		{
			// All four fields are ints, so a misordered read still succeeds but silently swaps
			// values, for example id and uid.
			id = readInt(_in);
			uid = readInt(_in);
			num = readInt(_in);
			lvl = readInt(_in);
		}

		public static NSpell readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpell readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpell readInstance(B2Input _in)
		{
			NSpell _out = new NSpell();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NSpell[id=" + id + ", uid=" + uid + ", num=" + num + ", lvl=" + lvl + "]";
		}
	}
}
