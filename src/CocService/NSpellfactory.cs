/*
 * Encodes one queued spell entry as spellId then num, both ints, in the same order on both sides.
 * NSpellfactorys reads lists of these through NSpellfactory._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// One queued spell entry: spell type id and count.
	/// </summary>
	public class NSpellfactory : B2Serial
	{
		public const int _CID = -833265072;

		public int spellId;
		public int num;

		public static NSpellfactory _G = new NSpellfactory();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, spellId);
			writeInt(_out, num);
		}

		public override void readObject(B2Input _in)
		{
			// Nothing tags the ints, so a swapped read would silently return num as spellId.
			spellId = readInt(_in);
			num = readInt(_in);
		}

		public static NSpellfactory readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellfactory readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NSpellfactory readInstance(B2Input _in)
		{
			NSpellfactory _out = new NSpellfactory();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NSpellfactory[spellId=" + spellId + ", num=" + num + "]";
		}
	}
}
