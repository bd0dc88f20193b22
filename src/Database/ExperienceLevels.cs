/*
 * Holds a list of ExperienceLevel entries and serializes it as a single list through writeList and
 * readList. The static readInstance overloads build one from bytes, a stream or a B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.ExperienceLevels
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=-40949863 */
public class ExperienceLevels : B2Serial {
	
	public const int _CID = -40949863;

	public ExperienceLevels() {
	}
	public static ExperienceLevels _G = new ExperienceLevels();

	public ArrayList datas;



	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}

	public override void readObject(B2Input _in) {
		// ExperienceLevel._G is handed to readList together with the input, and datas takes the
		// list it returns.
		datas = readList(_in, ExperienceLevel._G);
	}

	public static ExperienceLevels readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static ExperienceLevels readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	public static ExperienceLevels readInstance(B2Input _in) {
		ExperienceLevels _value = new ExperienceLevels();
		_value.readObject(_in);

		return _value;
	}

	public override string ToString() {
		// Concatenation prints the ArrayList's type name rather than its entries; a null datas
		// adds nothing.
		return "ExperienceLevels["
			 + "datas=" + datas
			 + "]";
	}

}

}
