/*
 * Uses the same layout as DestroyBuildings, here for triggered traps. It holds one list of boxed
 * ints, written by writeList and read back by readList with 0 as the element argument instead of a
 * record's _G.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: ids of traps triggered in battle, as a list of boxed ints.
	/// </summary>
	public class DestroyTraps : B2Serial
	{
		public const int _CID = -1160535252;

		public ArrayList ids;

		public static DestroyTraps _G = new DestroyTraps();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, ids);
		}

		public override void readObject(B2Input _in)
		{
			ids = readList(_in, 0);
		}

		public static DestroyTraps readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static DestroyTraps readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static DestroyTraps readInstance(B2Input _in)
		{
			DestroyTraps _out = new DestroyTraps();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// This prints the ArrayList type name rather than the ids, because ArrayList does not
			// override ToString.
			return "DestroyTraps[ids=" + ids + "]";
		}
	}
}
