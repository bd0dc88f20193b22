/*
 * Serializes one achievement progress record as the achievementId and schedule ints followed by
 * the complate bool, and reads them back in the same order. NTasks reads lists of these through
 * NTask._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Achievement progress record.
	/// </summary>
	public class NTask : B2Serial
	{
		public const int _CID = 74633971;

		public int achievementId;
		public int schedule;
		public bool complate;

		public static NTask _G = new NTask();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, achievementId);
			writeInt(_out, schedule);
			// The bool goes last, so a reader must take both ints before it.
			writeBool(_out, complate);
		}

		public override void readObject(B2Input _in)
		{
			achievementId = readInt(_in);
			schedule = readInt(_in);
			complate = readBool(_in);
		}

		public static NTask readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTask readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTask readInstance(B2Input _in)
		{
			NTask _out = new NTask();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NTask[achievementId=" + achievementId + ", schedule=" + schedule + ", complate="
					+ complate + "]";
		}
	}
}
