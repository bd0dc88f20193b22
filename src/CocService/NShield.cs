/*
 * Records one purchased shield as the shieldId int followed by the buyDate long, written and read
 * in that order. NShields reads lists of these through NShield._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Bought shield: shield id and purchase time.
	/// </summary>
	public class NShield : B2Serial
	{
		public const int _CID = -1313662633;

		public int shieldId;
		public long buyDate;

		public static NShield _G = new NShield();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, shieldId);
			writeLong(_out, buyDate);
		}

		public override void readObject(B2Input _in)
		{
			shieldId = readInt(_in);
			// buyDate is read with readLong to match writeLong; reading it as an int would throw
			// the rest of the stream out of step.
			buyDate = readLong(_in);
		}

		public static NShield readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NShield readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NShield readInstance(B2Input _in)
		{
			NShield _out = new NShield();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NShield[shieldId=" + shieldId + ", buyDate=" + buyDate + "]";
		}
	}
}
