/*
 * Describes donated troops of one kind as three ints, characterId, num and lvl, written and read
 * in that order. NAllianceCharacters reads lists of these through NAllianceCharacter._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Troops donated by the alliance: character type, count and level.
	/// </summary>
	public class NAllianceCharacter : B2Serial
	{
		public const int _CID = -1917221372;

		public int characterId;
		public int num;
		public int lvl;

		public static NAllianceCharacter _G = new NAllianceCharacter();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, characterId);
			writeInt(_out, num);
			writeInt(_out, lvl);
		}

		public override void readObject(B2Input _in)
		{
			// The stream holds bare ints with no tags, so reading a field out of turn would
			// silently put num into characterId or lvl into num.
			characterId = readInt(_in);
			num = readInt(_in);
			lvl = readInt(_in);
		}

		public static NAllianceCharacter readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceCharacter readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceCharacter readInstance(B2Input _in)
		{
			NAllianceCharacter _out = new NAllianceCharacter();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NAllianceCharacter[characterId=" + characterId + ", num=" + num + ", lvl=" + lvl
					+ "]";
		}
	}
}
