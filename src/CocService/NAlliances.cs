/*
 * Holds a list of alliances, written with writeList and read with readList using NAlliance._G.
 * Each element therefore carries its own nested member list.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NAlliance records.
	/// </summary>
	public class NAlliances : B2Serial
	{
		public const int _CID = -258484626;

		public ArrayList alliances;

		public static NAlliances _G = new NAlliances();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, alliances);
		}

		public override void readObject(B2Input _in)
		{
			alliances = readList(_in, NAlliance._G);
		}

		public static NAlliances readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAlliances readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAlliances readInstance(B2Input _in)
		{
			// readObject fills the new instance directly, and no check is made on the list here.
			NAlliances _out = new NAlliances();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NAlliances[alliances=" + alliances + "]";
		}
	}
}
