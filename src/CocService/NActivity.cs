/*
 * Serializes one activity progress record: seven ints and two bools in a fixed, interleaved order,
 * ending with the data string that carries JSON text. readObject must consume the fields in
 * exactly the order writeObject emits them, because the stream carries no field names. NActivitys
 * reads lists of these through NActivity._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Activity progress record; data holds JSON text.
	/// </summary>
	public class NActivity : B2Serial
	{
		public const int _CID = -838850179;

		public int id;
		public int activityId;
		public bool canComplete;
		public bool complete;
		public int canCompleteCount;
		public int completeCount;
		public int day;
		public int sub;
		public string data = string.Empty;

		public static NActivity _G = new NActivity();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, activityId);
			// The two bools sit between activityId and canCompleteCount, so moving them on one
			// side only would shift every value that follows.
			writeBool(_out, canComplete);
			writeBool(_out, complete);
			writeInt(_out, canCompleteCount);
			writeInt(_out, completeCount);
			writeInt(_out, day);
			writeInt(_out, sub);
			writeString(_out, data);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			activityId = readInt(_in);
			canComplete = readBool(_in);
			complete = readBool(_in);
			canCompleteCount = readInt(_in);
			completeCount = readInt(_in);
			day = readInt(_in);
			sub = readInt(_in);
			// data is read as an opaque string; this class does not parse the JSON.
			data = readString(_in);
		}

		public static NActivity readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NActivity readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NActivity readInstance(B2Input _in)
		{
			NActivity _out = new NActivity();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NActivity[id=" + id + ", activityId=" + activityId + ", canComplete="
					+ canComplete + ", complete=" + complete + ", canCompleteCount="
					+ canCompleteCount + ", completeCount=" + completeCount + ", day=" + day
					+ ", sub=" + sub + ", data=" + data + "]";
		}
	}
}
