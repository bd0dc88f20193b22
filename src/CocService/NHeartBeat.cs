/*
 * Carries one ArrayList, types, through the B2 format. writeObject and readObject each touch only
 * that list, and the readInstance overloads wrap bytes or a Stream in B2Input and return a newly
 * filled object.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NHeartBeat : B2Serial
	{
		public const int _CID = -239240082;

		public ArrayList types;

		public static NHeartBeat _G = new NHeartBeat();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, types);
		}

		public override void readObject(B2Input _in)
		{
			// Passes 0 where the other list classes pass an element class's _G instance.
			types = readList(_in, 0);
		}

		public static NHeartBeat readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHeartBeat readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHeartBeat readInstance(B2Input _in)
		{
			NHeartBeat _out = new NHeartBeat();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NHeartBeat[types=" + types + "]";
		}
	}
}
