/*
 * Holds one record of integer, long, bool, double and list fields and moves it through the B2
 * format. writeObject and readObject walk the twelve fields in the same order with matching types:
 * writeLong/readLong for supHHTime and writeDouble/readDouble for x and y. Adding or moving a
 * field therefore means changing both methods together. The skills list is read with
 * NHeroSkill._G, which ties this record's layout to NHeroSkill's.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NHero : B2Serial
	{
		public const int _CID = 74280296;

		public int id;
		public int heroId;
		public int lvl;
		public int life;
		public long supHHTime;
		public bool isDefend;
		public int exp;
		public double x;
		public double y;
		public int freeCount;
		/// <summary>
		/// Null on a newly constructed instance until readObject or the caller assigns it.
		/// </summary>
		public ArrayList skills;
		public bool isBuy;

		public static NHero _G = new NHero();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, heroId);
			writeInt(_out, lvl);
			writeInt(_out, life);
			writeLong(_out, supHHTime);
			writeBool(_out, isDefend);
			writeInt(_out, exp);
			writeDouble(_out, x);
			writeDouble(_out, y);
			writeInt(_out, freeCount);
			writeList(_out, skills);
			writeBool(_out, isBuy);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			heroId = readInt(_in);
			lvl = readInt(_in);
			life = readInt(_in);
			supHHTime = readLong(_in);
			isDefend = readBool(_in);
			exp = readInt(_in);
			x = readDouble(_in);
			y = readDouble(_in);
			freeCount = readInt(_in);
			skills = readList(_in, NHeroSkill._G);
			isBuy = readBool(_in);
		}

		public static NHero readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHero readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHero readInstance(B2Input _in)
		{
			NHero _out = new NHero();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
            return "NHero[id=" + id + ", heroId=" + heroId + ", lvl=" + lvl + ", life=" + life
					+ ", supHHTime=" + supHHTime + ", isDefend=" + isDefend + ", exp=" + exp
					+ ", x=" + x + ", y=" + y + ", freeCount=" + freeCount + ", skills="
					+ skills + ", isBuy=" + isBuy + "]";
		}
	}
}
