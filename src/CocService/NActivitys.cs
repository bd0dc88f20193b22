/*
 * Carries a list of activity records in its single list field. The list is written with writeList
 * and rebuilt by readList, which is given NActivity._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NActivity records.
	/// </summary>
	public class NActivitys : B2Serial
	{
		public const int _CID = -234551658;

		public ArrayList activities;

		public static NActivitys _G = new NActivitys();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, activities);
		}

		public override void readObject(B2Input _in)
		{
			activities = readList(_in, NActivity._G);
		}

		public static NActivitys readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NActivitys readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NActivitys readInstance(B2Input _in)
		{
			NActivitys _out = new NActivitys();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Because this is hidden with new, only a call on an NActivitys-typed reference
			// reaches it, and the list part prints as the ArrayList type name.
			return "NActivitys[activities=" + activities + "]";
		}
	}
}
