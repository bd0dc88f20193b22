/*
 * Encodes one alliance event in a fixed order on both the write and the read side: the id and
 * eventType ints, the fromName and toName strings, and the createDate long. NAllianceEvents reads
 * lists of these through NAllianceEvent._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Alliance event record.
	/// </summary>
	public class NAllianceEvent : B2Serial
	{
		public const int _CID = -1736842507;

		public int id;
		public int eventType;
		/// <summary>
		/// Both names default to empty strings rather than null, so an event created in code
		/// without names still has strings to write.
		/// </summary>
		public string fromName = string.Empty;
		public string toName = string.Empty;
		public long createDate;

		public static NAllianceEvent _G = new NAllianceEvent();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, eventType);
			writeString(_out, fromName);
			writeString(_out, toName);
			writeLong(_out, createDate);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			eventType = readInt(_in);
			fromName = readString(_in);
			toName = readString(_in);
			createDate = readLong(_in);
		}

		public static NAllianceEvent readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceEvent readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceEvent readInstance(B2Input _in)
		{
			NAllianceEvent _out = new NAllianceEvent();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NAllianceEvent[id=" + id + ", eventType=" + eventType + ", fromName=" + fromName
					+ ", toName=" + toName + ", createDate=" + createDate + "]";
		}
	}
}
