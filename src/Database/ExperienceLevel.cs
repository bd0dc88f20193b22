/*
 * One level entry of ID, Name and ExpPoints, written and read in that order. Both ints are stored
 * through EnDe.en and returned through EnDe.de. The readInstance overloads fill a fresh instance
 * from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.ExperienceLevel
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=1107057690 */
public class ExperienceLevel : B2Serial {
	
	public const int _CID = 1107057690;

	public ExperienceLevel() {
	}
	public static ExperienceLevel _G = new ExperienceLevel();

	private int _ID;
	public int ID {
		get { return EnDe.de(_ID); }
		set { _ID = EnDe.en(value); }
	}
	public string Name = string.Empty;
	private int _ExpPoints;
	public int ExpPoints {
		get { return EnDe.de(_ExpPoints); }
		set { _ExpPoints = EnDe.en(value); }
	}



	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeInt(_out, ExpPoints);
	}

	/// <summary>
	/// Must mirror writeObject: int, string, int. Changing one side alone misreads every later
	/// byte.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		ExpPoints = readInt(_in);
	}

	public static ExperienceLevel readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static ExperienceLevel readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Creates a new instance and fills it; an exception from readObject propagates, so no partial
	/// object is returned.
	/// </summary>
	public static ExperienceLevel readInstance(B2Input _in) {
		ExperienceLevel _value = new ExperienceLevel();
		_value.readObject(_in);

		return _value;
	}

	public override string ToString() {
		return "ExperienceLevel["
			 + "ID=" + ID
			 + ", Name=" + Name
			 + ", ExpPoints=" + ExpPoints
			 + "]";
	}

}

}
