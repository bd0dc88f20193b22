/*
 * Holds one record of seven fields (ints, a long and a bool) and moves it through the B2 format.
 * NHero reads its skills list with NHeroSkill._G, so this layout sits inside each NHero.
 * writeObject and readObject must keep the same order and types, with lastAttackDate as the single
 * long and isFirst last.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NHeroSkill : B2Serial
	{
		public const int _CID = 1848282569;

		public int id;
		public int skillId;
		public int lvl;
		public int useCount;
		public long lastAttackDate;
		public int exp;
		public bool isFirst;

		public static NHeroSkill _G = new NHeroSkill();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, skillId);
			writeInt(_out, lvl);
			writeInt(_out, useCount);
			writeLong(_out, lastAttackDate);
			writeInt(_out, exp);
			writeBool(_out, isFirst);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			skillId = readInt(_in);
			lvl = readInt(_in);
			useCount = readInt(_in);
			lastAttackDate = readLong(_in);
			exp = readInt(_in);
			isFirst = readBool(_in);
		}

		public static NHeroSkill readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHeroSkill readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Fills a new object on each call rather than reusing _G.
		/// </summary>
		public static NHeroSkill readInstance(B2Input _in)
		{
			NHeroSkill _out = new NHeroSkill();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NHeroSkill[id=" + id + ", skillId=" + skillId + ", lvl=" + lvl
					+ ", useCount=" + useCount + ", lastAttackDate=" + lastAttackDate
					+ ", exp=" + exp + ", isFirst=" + isFirst + "]";
		}
	}
}
