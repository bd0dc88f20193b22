/*
 * A text record with an ID and three strings, written and read through B2Serial in the fixed order
 * ID, TID, EN, CN; readObject must keep writeObject's order for a round trip. The readInstance
 * overloads wrap bytes or a stream in a B2Input and fill a new instance.
 */
using System.IO;
using Toolkit;

namespace Data
{
	public class Text : B2Serial
	{
		public const int _CID = 0x27b94d;
		public int ID;
		public string TID = string.Empty;
		public string EN = string.Empty;
		public string CN = string.Empty;
		
		public Text()
		{
		}
		
		/// <summary>
		/// Shared instance that list readers receive as the element type to build.
		/// </summary>
		public static Text _G = new Text();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, TID);
			writeString(_out, EN);
			writeString(_out, CN);
		}

		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			TID = readString(_in);
			EN = readString(_in);
			CN = readString(_in);
		}
		
		public static Text readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Text readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Text readInstance(B2Input _in)
		{
			Text inst = new Text();
			inst.readObject(_in);
			return inst;
		}
		
		public string ToString()
		{
			return "Text[ID=" + ID +
				", TID=" + TID +
				", EN=" + EN +
				", CN=" + CN + "]";
		}
	}
}
