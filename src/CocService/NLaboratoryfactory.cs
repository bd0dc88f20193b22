/*
 * Holds objectType, objectId and upgradeDate and moves them through the B2 format. writeObject and
 * readObject must list them in the same order with the same types: int, int, then long.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Laboratory factory.
	/// </summary>
	public class NLaboratoryfactory : B2Serial
	{
		public const int _CID = 121857865;

		public int objectType;
		public int objectId;
		/// <summary>
		/// A long, unlike the two int fields, so it goes through writeLong and readLong.
		/// </summary>
		public long upgradeDate;

		public static NLaboratoryfactory _G = new NLaboratoryfactory();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, objectType);
			writeInt(_out, objectId);
			writeLong(_out, upgradeDate);
		}

		public override void readObject(B2Input _in)
		{
			objectType = readInt(_in);
			objectId = readInt(_in);
			upgradeDate = readLong(_in);
		}

		public static NLaboratoryfactory readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NLaboratoryfactory readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Each call fills a new instance and leaves the static _G untouched.
		/// </summary>
		public static NLaboratoryfactory readInstance(B2Input _in)
		{
			NLaboratoryfactory _out = new NLaboratoryfactory();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NLaboratoryfactory[objectType=" + objectType + ", objectId=" + objectId
					+ ", upgradeDate=" + upgradeDate + "]";
		}
	}
}
