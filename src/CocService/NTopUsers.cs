/*
 * Carries the whole player ranking as one B2 message: its only field is a list of NTopUser rows,
 * written with writeList and read with readList, which is given NTopUser._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NTopUser records.
	/// </summary>
	public class NTopUsers : B2Serial
	{
		public const int _CID = -158162911;

		/// <summary>
		/// Null until readObject runs or it is assigned.
		/// </summary>
		public ArrayList topUsers;

		public static NTopUsers _G = new NTopUsers();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, topUsers);
		}

		public override void readObject(B2Input _in)
		{
			topUsers = readList(_in, NTopUser._G);
		}

		public static NTopUsers readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopUsers readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopUsers readInstance(B2Input _in)
		{
			NTopUsers _out = new NTopUsers();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Shows the ArrayList's type name rather than its rows.
			return "NTopUsers[topUsers=" + topUsers + "]";
		}
	}
}
