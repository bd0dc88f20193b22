/*
 * Holds a list of Effect rows and serializes it as a single list through writeList and readList.
 * The readInstance overloads build it from bytes, a stream or a B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Effects
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=-169275166 */
public class Effects : B2Serial {
	
	public const int _CID = -169275166;

	public Effects() {
	}
	public static Effects _G = new Effects();

	public ArrayList datas;



	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}

	public override void readObject(B2Input _in) {
		// Effect._G is passed to readList along with the input; datas is replaced by the result.
		datas = readList(_in, Effect._G);
	}

	public static Effects readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Effects readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	public static Effects readInstance(B2Input _in) {
		Effects _value = new Effects();
		_value.readObject(_in);

		return _value;
	}

	public override string ToString() {
		// An ArrayList prints as its type name, not its entries; a null datas prints as nothing.
		return "Effects["
			 + "datas=" + datas
			 + "]";
	}

}

}
