/*
 * One entry made of ID, Name and val, written and read in that order. Both ints are kept encoded
 * with EnDe and exposed decoded through their properties. The readInstance overloads fill a new
 * instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Credit
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=2026542873 */
public class Credit : B2Serial {
	
	public const int _CID = 2026542873;

	public Credit() {
	}
	public static Credit _G = new Credit();

	private int _ID;
	public int ID {
		get { return EnDe.de(_ID); }
		set { _ID = EnDe.en(value); }
	}
	public string Name = string.Empty;
	private int _val;
	public int val {
		get { return EnDe.de(_val); }
		set { _val = EnDe.en(value); }
	}



	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeInt(_out, val);
	}

	/// <summary>
	/// Must mirror writeObject's order: int, string, int. Swapping any two of these steps misreads
	/// the stream.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		val = readInt(_in);
	}

	public static Credit readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Credit readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// A fresh Credit is filled and returned; an exception from readObject propagates and no object
	/// is returned.
	/// </summary>
	public static Credit readInstance(B2Input _in) {
		Credit _value = new Credit();
		_value.readObject(_in);

		return _value;
	}

	public override string ToString() {
		return "Credit["
			 + "ID=" + ID
			 + ", Name=" + Name
			 + ", val=" + val
			 + "]";
	}

}

}
