/*
 * One effect row mixing strings, encoded integers and bools, serialized field by field in a fixed
 * order. Ints pass through EnDe.en on set and EnDe.de on get, while strings and bools are stored
 * as given. writeObject and readObject must list the same fields in the same order. The
 * readInstance overloads fill a fresh instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Effect
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=2072749489 */
public class Effect : B2Serial {
	
	public const int _CID = 2072749489;

	public Effect() {
	}
	public static Effect _G = new Effect();

	private int _ID;
	public int ID {
		get { return EnDe.de(_ID); }
		set { _ID = EnDe.en(value); }
	}
	public string Name = string.Empty;
	public string SWF = string.Empty;
	public string ExportName = string.Empty;
	public string Sound = string.Empty;
	private int _Volume;
	public int Volume {
		get { return EnDe.de(_Volume); }
		set { _Volume = EnDe.en(value); }
	}
	private int _MinPitch;
	public int MinPitch {
		get { return EnDe.de(_MinPitch); }
		set { _MinPitch = EnDe.en(value); }
	}
	private int _MaxPitch;
	public int MaxPitch {
		get { return EnDe.de(_MaxPitch); }
		set { _MaxPitch = EnDe.en(value); }
	}
	public string ParticleEmitter = string.Empty;
	private int _CameraShake;
	public int CameraShake {
		get { return EnDe.de(_CameraShake); }
		set { _CameraShake = EnDe.en(value); }
	}
	/// <summary>
	/// Bools are plain fields, false until set. In the wire order they are interleaved with
	/// strings, not grouped.
	/// </summary>
	public bool AttachToParent;
	public bool Looping;
	public string IsoLayer = string.Empty;
	public bool Targeted;
	/// <summary>
	/// The LowEnd fields are separate values of their own, serialized after Targeted and before
	/// MaxCount.
	/// </summary>
	public string LowEndSound = string.Empty;
	private int _LowEndVolume;
	public int LowEndVolume {
		get { return EnDe.de(_LowEndVolume); }
		set { _LowEndVolume = EnDe.en(value); }
	}
	private int _LowEndMinPitch;
	public int LowEndMinPitch {
		get { return EnDe.de(_LowEndMinPitch); }
		set { _LowEndMinPitch = EnDe.en(value); }
	}
	private int _LowEndMaxPitch;
	public int LowEndMaxPitch {
		get { return EnDe.de(_LowEndMaxPitch); }
		set { _LowEndMaxPitch = EnDe.en(value); }
	}
	private int _MaxCount;
	public int MaxCount {
		get { return EnDe.de(_MaxCount); }
		set { _MaxCount = EnDe.en(value); }
	}



	/// <summary>
	/// Order is ID, four strings, three ints, a string, an int, two bools, a string, a bool, a
	/// string, then four ints. The mix of types means that moving one step changes how every later
	/// byte is read.
	/// </summary>
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, SWF);
		writeString(_out, ExportName);
		writeString(_out, Sound);
		writeInt(_out, Volume);
		writeInt(_out, MinPitch);
		writeInt(_out, MaxPitch);
		writeString(_out, ParticleEmitter);
		writeInt(_out, CameraShake);
		writeBool(_out, AttachToParent);
		writeBool(_out, Looping);
		writeString(_out, IsoLayer);
		writeBool(_out, Targeted);
		writeString(_out, LowEndSound);
		writeInt(_out, LowEndVolume);
		writeInt(_out, LowEndMinPitch);
		writeInt(_out, LowEndMaxPitch);
		writeInt(_out, MaxCount);
	}

	/// <summary>
	/// Mirrors writeObject step for step. Each readX call must match the type the writer used at
	/// that position.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		SWF = readString(_in);
		ExportName = readString(_in);
		Sound = readString(_in);
		Volume = readInt(_in);
		MinPitch = readInt(_in);
		MaxPitch = readInt(_in);
		ParticleEmitter = readString(_in);
		CameraShake = readInt(_in);
		AttachToParent = readBool(_in);
		Looping = readBool(_in);
		IsoLayer = readString(_in);
		Targeted = readBool(_in);
		LowEndSound = readString(_in);
		LowEndVolume = readInt(_in);
		LowEndMinPitch = readInt(_in);
		LowEndMaxPitch = readInt(_in);
		MaxCount = readInt(_in);
	}

	public static Effect readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Effect readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Builds a new Effect and fills it; a failure inside readObject propagates and no object is
	/// returned.
	/// </summary>
	public static Effect readInstance(B2Input _in) {
		Effect _value = new Effect();
		_value.readObject(_in);

		return _value;
	}

	/// <summary>
	/// Prints fields in wire order, with ints decoded and bools shown as True or False.
	/// </summary>
	public override string ToString() {
		return "Effect["
			 + "ID=" + ID
			 + ", Name=" + Name
			 + ", SWF=" + SWF
			 + ", ExportName=" + ExportName
			 + ", Sound=" + Sound
			 + ", Volume=" + Volume
			 + ", MinPitch=" + MinPitch
			 + ", MaxPitch=" + MaxPitch
			 + ", ParticleEmitter=" + ParticleEmitter
			 + ", CameraShake=" + CameraShake
			 + ", AttachToParent=" + AttachToParent
			 + ", Looping=" + Looping
			 + ", IsoLayer=" + IsoLayer
			 + ", Targeted=" + Targeted
			 + ", LowEndSound=" + LowEndSound
			 + ", LowEndVolume=" + LowEndVolume
			 + ", LowEndMinPitch=" + LowEndMinPitch
			 + ", LowEndMaxPitch=" + LowEndMaxPitch
			 + ", MaxCount=" + MaxCount
			 + "]";
	}

}

}
