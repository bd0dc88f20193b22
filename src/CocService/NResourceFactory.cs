/*
 * Holds an integer clientId followed by five long fields and moves them through the B2 format.
 * writeObject and readObject use the same order: clientId first, then lastHarvestDate,
 * lastUpgradeDate, upgradeCompleteDate, quickenBeginDate and quickenEndDate. Because all five
 * longs share one type, swapping two of them in only one method would not fail; it would silently
 * put values into the wrong fields.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NResourceFactory : B2Serial
	{
		public const int _CID = 1674070766;

		public int clientId;
		public long lastHarvestDate;
		public long lastUpgradeDate;
		public long upgradeCompleteDate;
		public long quickenBeginDate;
		public long quickenEndDate;

		public static NResourceFactory _G = new NResourceFactory();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, clientId);
			writeLong(_out, lastHarvestDate);
			writeLong(_out, lastUpgradeDate);
			writeLong(_out, upgradeCompleteDate);
			writeLong(_out, quickenBeginDate);
			writeLong(_out, quickenEndDate);
		}

		public override void readObject(B2Input _in)
		{
			clientId = readInt(_in);
			lastHarvestDate = readLong(_in);
			lastUpgradeDate = readLong(_in);
			upgradeCompleteDate = readLong(_in);
			quickenBeginDate = readLong(_in);
			quickenEndDate = readLong(_in);
		}

		public static NResourceFactory readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NResourceFactory readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Returns a new filled instance. NResourceFactorys instead passes _G to readList.
		/// </summary>
		public static NResourceFactory readInstance(B2Input _in)
		{
			NResourceFactory _out = new NResourceFactory();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NResourceFactory[clientId=" + clientId + ", lastHarvestDate="
					+ lastHarvestDate + ", lastUpgradeDate=" + lastUpgradeDate
					+ ", upgradeCompleteDate=" + upgradeCompleteDate + ", quickenBeginDate="
					+ quickenBeginDate + ", quickenEndDate=" + quickenEndDate + "]";
		}
	}
}
