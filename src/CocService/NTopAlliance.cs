/*
 * Serializes one alliance ranking entry in a fixed order on both the write and the read side: aid,
 * the name string, then six ints, top, yesterdayTop, points, members, maxMembers and icon. Nothing
 * in this class checks members against maxMembers or relates the two rank values.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Alliance ranking entry.
	/// </summary>
	public class NTopAlliance : B2Serial
	{
		public const int _CID = 1820447614;

		public int aid;
		/// <summary>
		/// name defaults to an empty string rather than null, so a record built in code always has
		/// a string to write.
		/// </summary>
		public string name = string.Empty;
		public int top;
		public int yesterdayTop;
		public int points;
		public int members;
		public int maxMembers;
		public int icon;

		public static NTopAlliance _G = new NTopAlliance();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, aid);
			writeString(_out, name);
			writeInt(_out, top);
			// top and yesterdayTop are adjacent ints, so swapping them on one side would silently
			// exchange the two ranks.
			writeInt(_out, yesterdayTop);
			writeInt(_out, points);
			writeInt(_out, members);
			writeInt(_out, maxMembers);
			writeInt(_out, icon);
		}

		public override void readObject(B2Input _in)
		{
			aid = readInt(_in);
			name = readString(_in);
			top = readInt(_in);
			yesterdayTop = readInt(_in);
			points = readInt(_in);
			members = readInt(_in);
			maxMembers = readInt(_in);
			icon = readInt(_in);
		}

		public static NTopAlliance readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopAlliance readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopAlliance readInstance(B2Input _in)
		{
			NTopAlliance _out = new NTopAlliance();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NTopAlliance[aid=" + aid + ", name=" + name + ", top=" + top + ", yesterdayTop="
					+ yesterdayTop + ", points=" + points + ", members=" + members + ", maxMembers="
					+ maxMembers + ", icon=" + icon + "]";
		}
	}
}
