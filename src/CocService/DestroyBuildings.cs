/*
 * Sends the ids of destroyed buildings as a single list. Unlike the record containers, readObject
 * passes the int literal 0 to readList instead of a class's _G, which matches the boxed-int
 * elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: ids of buildings destroyed in battle, as a list of boxed ints.
	/// </summary>
	public class DestroyBuildings : B2Serial
	{
		public const int _CID = 2135318917;

		/// <summary>
		/// The elements are boxed ints, so reading one out needs an unboxing cast such as
		/// (int)ids[0].
		/// </summary>
		public ArrayList ids;

		public static DestroyBuildings _G = new DestroyBuildings();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, ids);
		}

		public override void readObject(B2Input _in)
		{
			ids = readList(_in, 0);
		}

		public static DestroyBuildings readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static DestroyBuildings readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static DestroyBuildings readInstance(B2Input _in)
		{
			DestroyBuildings _out = new DestroyBuildings();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "DestroyBuildings[ids=" + ids + "]";
		}
	}
}
