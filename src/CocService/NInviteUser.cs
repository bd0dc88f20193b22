/*
 * Holds one record of an id, a name and two integer counts, written and read in the same order
 * through the B2 format. NInviteUsers reads its list with this class's _G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NInviteUser : B2Serial
	{
		public const int _CID = 468333922;

		public int uid;
		/// <summary>
		/// Starts as string.Empty so a new, unread instance has a non-null name. readObject
		/// replaces it with whatever readString returns.
		/// </summary>
		public string name = string.Empty;
		public int lvl;
		public int points;

		public static NInviteUser _G = new NInviteUser();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, uid);
			writeString(_out, name);
			writeInt(_out, lvl);
			writeInt(_out, points);
		}

		public override void readObject(B2Input _in)
		{
			uid = readInt(_in);
			name = readString(_in);
			lvl = readInt(_in);
			points = readInt(_in);
		}

		public static NInviteUser readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NInviteUser readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NInviteUser readInstance(B2Input _in)
		{
			NInviteUser _out = new NInviteUser();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NInviteUser[uid=" + uid + ", name=" + name + ", lvl=" + lvl
					+ ", points=" + points + "]";
		}
	}
}
