/*
 * Holds one request record and moves it through the B2 format in a fixed order: an id, a user id,
 * a user name, a level and the long createDate. writeObject and readObject must keep that order
 * and those types in step.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NJoinAllianceRequest : B2Serial
	{
		public const int _CID = 2124423328;

		public int id;
		public int userId;
		/// <summary>
		/// Initialized to string.Empty so an instance built with new has a non-null name before
		/// readObject sets it.
		/// </summary>
		public string userName = string.Empty;
		public int lvl;
		public long createDate;

		public static NJoinAllianceRequest _G = new NJoinAllianceRequest();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, userId);
			writeString(_out, userName);
			writeInt(_out, lvl);
			writeLong(_out, createDate);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			userId = readInt(_in);
			userName = readString(_in);
			lvl = readInt(_in);
			createDate = readLong(_in);
		}

		public static NJoinAllianceRequest readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NJoinAllianceRequest readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Creates a new instance per call. NJoinAllianceRequests passes _G to readList instead of
		/// calling this.
		/// </summary>
		public static NJoinAllianceRequest readInstance(B2Input _in)
		{
			NJoinAllianceRequest _out = new NJoinAllianceRequest();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NJoinAllianceRequest[id=" + id + ", userId=" + userId + ", userName="
					+ userName + ", lvl=" + lvl + ", createDate=" + createDate + "]";
		}
	}
}
