/*
 * Serializes one alliance member as a fixed run of fields: userId, userName, userLvl, the
 * createDate long, eight ints from donate through gxd, and finally the subUseTime long. readObject
 * consumes them in the identical order. Ints and longs use different read calls, so swapping an
 * int and a long on one side would pair a value with the wrong call and misalign everything after
 * it. NAlliance reads lists of these members through NAllianceMember._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Alliance member record.
	/// </summary>
	public class NAllianceMember : B2Serial
	{
		public const int _CID = -2088950369;

		public int userId;
		public string userName = string.Empty;
		public int userLvl;
		public long createDate;
		public int donate;
		public int receive;
		public int point;
		public int yesterdayPoint;
		public int post;
		public int top;
		public int previousTop;
		public int gxd;
		public long subUseTime;

		public static NAllianceMember _G = new NAllianceMember();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, userId);
			writeString(_out, userName);
			writeInt(_out, userLvl);
			// createDate is the only long before the run of ints, and it sits between userLvl and
			// donate on both sides.
			writeLong(_out, createDate);
			writeInt(_out, donate);
			writeInt(_out, receive);
			writeInt(_out, point);
			writeInt(_out, yesterdayPoint);
			writeInt(_out, post);
			writeInt(_out, top);
			writeInt(_out, previousTop);
			writeInt(_out, gxd);
			writeLong(_out, subUseTime);
		}

		public override void readObject(B2Input _in)
		{
			userId = readInt(_in);
			userName = readString(_in);
			userLvl = readInt(_in);
			createDate = readLong(_in);
			donate = readInt(_in);
			receive = readInt(_in);
			point = readInt(_in);
			yesterdayPoint = readInt(_in);
			post = readInt(_in);
			top = readInt(_in);
			previousTop = readInt(_in);
			gxd = readInt(_in);
			subUseTime = readLong(_in);
		}

		public static NAllianceMember readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceMember readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceMember readInstance(B2Input _in)
		{
			NAllianceMember _out = new NAllianceMember();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// The string lists every field in serialization order, which makes it easy to compare
			// a logged record with the stream.
			return "NAllianceMember[userId=" + userId + ", userName=" + userName + ", userLvl="
					+ userLvl + ", createDate=" + createDate + ", donate=" + donate + ", receive="
					+ receive + ", point=" + point + ", yesterdayPoint=" + yesterdayPoint
					+ ", post=" + post + ", top=" + top + ", previousTop=" + previousTop + ", gxd="
					+ gxd + ", subUseTime=" + subUseTime + "]";
		}
	}
}
