/*
 * Holds one message record of eleven fields (ints, strings, a long and bools) and moves it through
 * the B2 format. writeObject and readObject visit the fields in exactly the same order with
 * matching types. The four string fields are interleaved with numeric ones, so moving any single
 * field must be done in both methods. NMails reads its list with NMail._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NMail : B2Serial
	{
		public const int _CID = 74425125;

		public int id;
		public int fromUserId;
		/// <summary>
		/// fromUserName, title, content and attachment all start as string.Empty. A newly
		/// constructed mail therefore hands empty strings, not nulls, to writeString unless they
		/// are assigned.
		/// </summary>
		public string fromUserName = string.Empty;
		public long createDate;
		public bool viewed;
		public string title = string.Empty;
		public string content = string.Empty;
		public int type;
		public int target_id;
		public string attachment = string.Empty;
		public bool isReceive;

		public static NMail _G = new NMail();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, fromUserId);
			writeString(_out, fromUserName);
			writeLong(_out, createDate);
			writeBool(_out, viewed);
			writeString(_out, title);
			writeString(_out, content);
			writeInt(_out, type);
			writeInt(_out, target_id);
			writeString(_out, attachment);
			writeBool(_out, isReceive);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			fromUserId = readInt(_in);
			fromUserName = readString(_in);
			createDate = readLong(_in);
			viewed = readBool(_in);
			title = readString(_in);
			content = readString(_in);
			type = readInt(_in);
			target_id = readInt(_in);
			attachment = readString(_in);
			isReceive = readBool(_in);
		}

		public static NMail readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NMail readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NMail readInstance(B2Input _in)
		{
			NMail _out = new NMail();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NMail[id=" + id + ", fromUserId=" + fromUserId + ", fromUserName="
					+ fromUserName + ", createDate=" + createDate + ", viewed=" + viewed
					+ ", title=" + title + ", content=" + content + ", type=" + type
					+ ", target_id=" + target_id + ", attachment=" + attachment
					+ ", isReceive=" + isReceive + "]";
		}
	}
}
