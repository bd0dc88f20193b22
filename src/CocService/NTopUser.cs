/*
 * One row of the player ranking with its B2 binary form. writeObject and readObject move the eight
 * fields in one fixed order. Each readInstance overload turns bytes, a stream or a B2Input into a
 * newly filled object, and NTopUsers reads its rows through the shared _G instance.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Player ranking entry.
	/// </summary>
	public class NTopUser : B2Serial
	{
		public const int _CID = -974933358;

		public int uid;
		public string name = string.Empty;
		public int top;
		public int yesterdayTop;
		public int points;
		public int allianceId;
		public string allianceName = string.Empty;
		public int icon;

		public static NTopUser _G = new NTopUser();

		public override void writeObject(B2Output _out)
		{
			// Ints and strings interleave here and readObject mirrors the exact sequence, so
			// swapping two fields on one side only misreads every field after them.
			writeInt(_out, uid);
			writeString(_out, name);
			writeInt(_out, top);
			writeInt(_out, yesterdayTop);
			writeInt(_out, points);
			writeInt(_out, allianceId);
			writeString(_out, allianceName);
			writeInt(_out, icon);
		}

		public override void readObject(B2Input _in)
		{
			uid = readInt(_in);
			name = readString(_in);
			top = readInt(_in);
			yesterdayTop = readInt(_in);
			points = readInt(_in);
			allianceId = readInt(_in);
			allianceName = readString(_in);
			icon = readInt(_in);
		}

		public static NTopUser readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopUser readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Both other overloads end here, and each call builds a new instance, so reading never
		/// fills _G.
		/// </summary>
		public static NTopUser readInstance(B2Input _in)
		{
			NTopUser _out = new NTopUser();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NTopUser[uid=" + uid + ", name=" + name + ", top=" + top + ", yesterdayTop="
					+ yesterdayTop + ", points=" + points + ", allianceId=" + allianceId
					+ ", allianceName=" + allianceName + ", icon=" + icon + "]";
		}
	}
}
