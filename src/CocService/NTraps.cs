/*
 * Bundles a list of NTrap records into one B2 message, written with writeList and read with
 * readList using NTrap._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NTrap records.
	/// </summary>
	public class NTraps : B2Serial
	{
		public const int _CID = -1980824776;

		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList traps;

		public static NTraps _G = new NTraps();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, traps);
		}

		public override void readObject(B2Input _in)
		{
			traps = readList(_in, NTrap._G);
		}

		public static NTraps readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTraps readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTraps readInstance(B2Input _in)
		{
			NTraps _out = new NTraps();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Prints the ArrayList's type name, not the traps.
			return "NTraps[traps=" + traps + "]";
		}
	}
}
