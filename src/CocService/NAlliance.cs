/*
 * Serializes an alliance as a flat run of scalars followed by the member list. The order is id,
 * name, icon, summary, createUserId, point, memberCount, god, godLvl, the two long fields, and
 * then allianceMembers. readObject mirrors that order and rebuilds the members through
 * NAllianceMember._G. NAlliances reads lists of these, so each entry in an alliance list nests its
 * own member list.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Alliance record: scalars, then the member list.
	/// </summary>
	public class NAlliance : B2Serial
	{
		public const int _CID = -1670906203;

		public int id;
		public string name = string.Empty;
		public int icon;
		public string summary = string.Empty;
		public int createUserId;
		public int point;
		/// <summary>
		/// memberCount travels as its own int and is not derived from allianceMembers, so the two
		/// can differ if only one of them is updated.
		/// </summary>
		public int memberCount;
		public int god;
		public int godLvl;
		public long subRecommendTime;
		public long subRefreshGodTime;
		public ArrayList allianceMembers;

		public static NAlliance _G = new NAlliance();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeString(_out, name);
			writeInt(_out, icon);
			writeString(_out, summary);
			writeInt(_out, createUserId);
			writeInt(_out, point);
			writeInt(_out, memberCount);
			writeInt(_out, god);
			writeInt(_out, godLvl);
			writeLong(_out, subRecommendTime);
			writeLong(_out, subRefreshGodTime);
			writeList(_out, allianceMembers);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			name = readString(_in);
			icon = readInt(_in);
			summary = readString(_in);
			createUserId = readInt(_in);
			point = readInt(_in);
			memberCount = readInt(_in);
			god = readInt(_in);
			godLvl = readInt(_in);
			subRecommendTime = readLong(_in);
			subRefreshGodTime = readLong(_in);
			// The list comes last, so every scalar must be read before it. Adding a field means
			// inserting it at the same position in both methods.
			allianceMembers = readList(_in, NAllianceMember._G);
		}

		public static NAlliance readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAlliance readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAlliance readInstance(B2Input _in)
		{
			NAlliance _out = new NAlliance();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NAlliance[id=" + id + ", name=" + name + ", icon=" + icon + ", summary="
					+ summary + ", createUserId=" + createUserId + ", point=" + point
					+ ", memberCount=" + memberCount + ", god=" + god + ", godLvl=" + godLvl
					+ ", subRecommendTime=" + subRecommendTime + ", subRefreshGodTime="
					+ subRefreshGodTime + ", allianceMembers=" + allianceMembers + "]";
		}
	}
}
