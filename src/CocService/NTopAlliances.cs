using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NTopAlliance records; the field is named topUsers as the code reads it.
	/// </summary>
	public class NTopAlliances : B2Serial
	{
		public const int _CID = 599301301;

		public ArrayList topUsers;

		public static NTopAlliances _G = new NTopAlliances();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, topUsers);
		}

		public override void readObject(B2Input _in)
		{
			topUsers = readList(_in, NTopAlliance._G);
		}

		public static NTopAlliances readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopAlliances readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopAlliances readInstance(B2Input _in)
		{
			NTopAlliances _out = new NTopAlliances();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NTopAlliances[topUsers=" + topUsers + "]";
		}
	}
}
