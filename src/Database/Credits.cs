/*
 * Holds a list of Credit entries and serializes it as a single list through writeList and
 * readList. The readInstance overloads build it from bytes, a stream or a B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Credits
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=-1601680262 */
public class Credits : B2Serial {
	
	public const int _CID = -1601680262;

	public Credits() {
	}
	public static Credits _G = new Credits();

	public ArrayList datas;



	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}

	public override void readObject(B2Input _in) {
		// Credit._G goes to readList with the input; datas is overwritten with the result.
		datas = readList(_in, Credit._G);
	}

	public static Credits readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Credits readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	public static Credits readInstance(B2Input _in) {
		Credits _value = new Credits();
		_value.readObject(_in);

		return _value;
	}

	public override string ToString() {
		// The ArrayList prints as its type name rather than its entries; a null datas prints as
		// nothing.
		return "Credits["
			 + "datas=" + datas
			 + "]";
	}

}

}
