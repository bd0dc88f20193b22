/*
 * Serializes a training request. writeObject emits beginDate and then the items list, and
 * readObject reads them back in that same order. The list elements are rebuilt as
 * BuildCharacterItem records by passing BuildCharacterItem._G to readList.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: training queue start time and the queued BuildCharacterItem records.
	/// </summary>
	public class BuildCharacter : B2Serial
	{
		public const int _CID = 1992703099;

		public long beginDate;
		public ArrayList items;

		public static BuildCharacter _G = new BuildCharacter();

		public override void writeObject(B2Output _out)
		{
			writeLong(_out, beginDate);
			writeList(_out, items);
		}

		public override void readObject(B2Input _in)
		{
			beginDate = readLong(_in);
			// This must mirror the order in writeObject, because reading items before beginDate
			// would misalign every later value.
			items = readList(_in, BuildCharacterItem._G);
		}

		public static BuildCharacter readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static BuildCharacter readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static BuildCharacter readInstance(B2Input _in)
		{
			BuildCharacter _out = new BuildCharacter();
			_out.readObject(_in);
			return _out;
		}

		/// <summary>
		/// This hides object.ToString rather than overriding it, so a call through a base-typed
		/// reference skips it.
		/// </summary>
		new public string ToString()
		{
			return "BuildCharacter[beginDate=" + beginDate + ", items=" + items + "]";
		}
	}
}
