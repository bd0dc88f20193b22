/*
 * Holds a list of Character rows and serializes it as one list through B2Serial's writeList and
 * readList. The readInstance overloads build it from bytes, a stream or a B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Characters
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=-1056078198 */
public class Characters : B2Serial {
	
	public const int _CID = -1056078198;

	public Characters() {
	}
	public static Characters _G = new Characters();

	public ArrayList datas;



	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}

	public override void readObject(B2Input _in) {
		// readList is given Character._G along with the input, and datas is replaced by whatever
		// list it returns.
		datas = readList(_in, Character._G);
	}

	public static Characters readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Characters readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	public static Characters readInstance(B2Input _in) {
		Characters _value = new Characters();
		_value.readObject(_in);

		return _value;
	}

	/// <summary>
	/// Concatenating an ArrayList prints its type name, not its elements; a null datas adds
	/// nothing.
	/// </summary>
	public override string ToString() {
		return "Characters["
			 + "datas=" + datas
			 + "]";
	}

}

}
