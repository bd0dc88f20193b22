/*
 * Wraps the bought shields in one list. The list is encoded by writeList and decoded by readList,
 * with NShield._G as the element argument.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NShield records.
	/// </summary>
	public class NShields : B2Serial
	{
		public const int _CID = -2068835844;

		public ArrayList shields;

		public static NShields _G = new NShields();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, shields);
		}

		public override void readObject(B2Input _in)
		{
			shields = readList(_in, NShield._G);
		}

		public static NShields readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NShields readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NShields readInstance(B2Input _in)
		{
			NShields _out = new NShields();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// ToString is hidden with new and ArrayList prints only its type name, so this gives a
			// short summary rather than the individual shields.
			return "NShields[shields=" + shields + "]";
		}
	}
}
