/*
 * One decoration row with text fields, integer costs, levels and sizes, and flags-free layout,
 * serialized field by field in a fixed order. Every int is stored encoded through EnDe.en and read
 * through EnDe.de via its property. readObject must mirror writeObject exactly. The readInstance
 * overloads fill a fresh instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Deco
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=2126029 */
public class Deco : B2Serial {
	
	public const int _CID = 2126029;

	public Deco() {
	}
	public static Deco _G = new Deco();

	private int _ID;
	public int ID {
		get { return EnDe.de(_ID); }
		set { _ID = EnDe.en(value); }
	}
	public string Name = string.Empty;
	public string TID = string.Empty;
	public string InfoTID = string.Empty;
	public string SWF = string.Empty;
	public string ExportName = string.Empty;
	public string ExportNameConstruction = string.Empty;
	public string BuildResource = string.Empty;
	/// <summary>
	/// As with every int here, BuildCost's backing field holds EnDe.en of the value, so code should
	/// read and write it only through the property.
	/// </summary>
	private int _BuildCost;
	public int BuildCost {
		get { return EnDe.de(_BuildCost); }
		set { _BuildCost = EnDe.en(value); }
	}
	private int _RequiredExpLevel;
	public int RequiredExpLevel {
		get { return EnDe.de(_RequiredExpLevel); }
		set { _RequiredExpLevel = EnDe.en(value); }
	}
	private int _publicExpLevel;
	public int publicExpLevel {
		get { return EnDe.de(_publicExpLevel); }
		set { _publicExpLevel = EnDe.en(value); }
	}
	private int _MaxCount;
	public int MaxCount {
		get { return EnDe.de(_MaxCount); }
		set { _MaxCount = EnDe.en(value); }
	}
	private int _Width;
	public int Width {
		get { return EnDe.de(_Width); }
		set { _Width = EnDe.en(value); }
	}
	private int _Height;
	public int Height {
		get { return EnDe.de(_Height); }
		set { _Height = EnDe.en(value); }
	}
	public string Icon = string.Empty;
	public string ExportNameBase = string.Empty;
	public string ExportNameBaseNpc = string.Empty;



	/// <summary>
	/// Here Name is written before TID, the reverse of Character's order, so the two layouts are
	/// not interchangeable. All eight strings up to BuildResource come before the six ints, then
	/// the three trailing strings.
	/// </summary>
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, TID);
		writeString(_out, InfoTID);
		writeString(_out, SWF);
		writeString(_out, ExportName);
		writeString(_out, ExportNameConstruction);
		writeString(_out, BuildResource);
		writeInt(_out, BuildCost);
		writeInt(_out, RequiredExpLevel);
		writeInt(_out, publicExpLevel);
		writeInt(_out, MaxCount);
		writeInt(_out, Width);
		writeInt(_out, Height);
		writeString(_out, Icon);
		writeString(_out, ExportNameBase);
		writeString(_out, ExportNameBaseNpc);
	}

	/// <summary>
	/// Reads in the same order writeObject writes: ID, seven strings, six ints, three strings.
	/// Changing one method without the other shifts every later field onto the wrong bytes.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		TID = readString(_in);
		InfoTID = readString(_in);
		SWF = readString(_in);
		ExportName = readString(_in);
		ExportNameConstruction = readString(_in);
		BuildResource = readString(_in);
		BuildCost = readInt(_in);
		RequiredExpLevel = readInt(_in);
		publicExpLevel = readInt(_in);
		MaxCount = readInt(_in);
		Width = readInt(_in);
		Height = readInt(_in);
		Icon = readString(_in);
		ExportNameBase = readString(_in);
		ExportNameBaseNpc = readString(_in);
	}

	public static Deco readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Deco readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Creates a new Deco and fills it from the input; an exception from readObject propagates and
	/// no partial object is returned.
	/// </summary>
	public static Deco readInstance(B2Input _in) {
		Deco _value = new Deco();
		_value.readObject(_in);

		return _value;
	}

	/// <summary>
	/// Follows the writeObject order, printing ints decoded through their properties.
	/// </summary>
	public override string ToString() {
		return "Deco["
			 + "ID=" + ID
			 + ", Name=" + Name
			 + ", TID=" + TID
			 + ", InfoTID=" + InfoTID
			 + ", SWF=" + SWF
			 + ", ExportName=" + ExportName
			 + ", ExportNameConstruction=" + ExportNameConstruction
			 + ", BuildResource=" + BuildResource
			 + ", BuildCost=" + BuildCost
			 + ", RequiredExpLevel=" + RequiredExpLevel
			 + ", publicExpLevel=" + publicExpLevel
			 + ", MaxCount=" + MaxCount
			 + ", Width=" + Width
			 + ", Height=" + Height
			 + ", Icon=" + Icon
			 + ", ExportNameBase=" + ExportNameBase
			 + ", ExportNameBaseNpc=" + ExportNameBaseNpc
			 + "]";
	}

}

}
