/*
 * Batches several building moves into one request whose only content is a list of MoveItem
 * records. The list is encoded by writeList and decoded by readList, with MoveItem._G as the
 * element argument.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: list of MoveItem records for moving several buildings.
	/// </summary>
	public class MoveItems : B2Serial
	{
		public const int _CID = -1242851761;

		public ArrayList items;

		public static MoveItems _G = new MoveItems();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, items);
		}

		public override void readObject(B2Input _in)
		{
			items = readList(_in, MoveItem._G);
		}

		public static MoveItems readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static MoveItems readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static MoveItems readInstance(B2Input _in)
		{
			// Each call builds a new MoveItems, so readInstance never fills the shared _G.
			MoveItems _out = new MoveItems();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "MoveItems[items=" + items + "]";
		}
	}
}
