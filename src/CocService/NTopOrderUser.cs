/*
 * Holds one row of the payment ranking and copies it to and from the B2 binary stream. writeObject
 * and readObject walk the five fields in one fixed order. The readInstance overloads wrap bytes or
 * a stream in a B2Input, build a fresh object and fill it.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Payment ranking entry.
	/// </summary>
	public class NTopOrderUser : B2Serial
	{
		public const int _CID = 27061714;

		public int top;
		public string name = string.Empty;
		public int allianceId;
		public string allianceName = string.Empty;
		public int icon;

		/// <summary>
		/// Shared instance that NTopOrderUsers passes to readList when it reads its list of rows.
		/// </summary>
		public static NTopOrderUser _G = new NTopOrderUser();

		public override void writeObject(B2Output _out)
		{
			// readObject must take the fields back in this same order and with the same types, so
			// a new field goes into both methods at the same place.
			writeInt(_out, top);
			writeString(_out, name);
			writeInt(_out, allianceId);
			writeString(_out, allianceName);
			writeInt(_out, icon);
		}

		public override void readObject(B2Input _in)
		{
			top = readInt(_in);
			name = readString(_in);
			allianceId = readInt(_in);
			allianceName = readString(_in);
			icon = readInt(_in);
		}

		public static NTopOrderUser readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopOrderUser readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTopOrderUser readInstance(B2Input _in)
		{
			NTopOrderUser _out = new NTopOrderUser();
			_out.readObject(_in);
			return _out;
		}

		/// <summary>
		/// Declared with new, so it hides object.ToString: string concatenation or a call through
		/// an object reference never reaches it.
		/// </summary>
		new public string ToString()
		{
			return "NTopOrderUser[top=" + top + ", name=" + name + ", allianceId=" + allianceId
					+ ", allianceName=" + allianceName + ", icon=" + icon + "]";
		}
	}
}
