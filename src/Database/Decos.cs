/*
 * Holds a list of Deco rows and serializes it as a single list through writeList and readList. The
 * readInstance overloads build it from bytes, a stream or a B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Decos
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=65907014 */
public class Decos : B2Serial {
	
	public const int _CID = 65907014;

	public Decos() {
	}
	public static Decos _G = new Decos();

	public ArrayList datas;



	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}

	public override void readObject(B2Input _in) {
		// Deco._G is passed to readList with the input, and datas takes the returned list.
		datas = readList(_in, Deco._G);
	}

	public static Decos readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Decos readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	public static Decos readInstance(B2Input _in) {
		Decos _value = new Decos();
		_value.readObject(_in);

		return _value;
	}

	public override string ToString() {
		// The ArrayList prints as its type name, not its rows; a null datas prints as nothing.
		return "Decos["
			 + "datas=" + datas
			 + "]";
	}

}

}
