/*
 * Holds one row of unit data as integers, strings and flags, and moves it to and from the B2
 * binary format through B2Serial's writeInt, writeString and writeBool helpers. writeObject and
 * readObject walk the same fixed field sequence, so bytes written by one read back correctly by
 * the other only while both lists stay in step. Every integer sits in a private field in encoded
 * form, set through EnDe.en and read through EnDe.de. The static readInstance overloads wrap bytes
 * or a stream in a B2Input and fill a fresh instance.
 */
using System.IO;
using Toolkit;

namespace Database {
////////////////////////////////////////////////////////////////////////////////
//
// Database.Character
//
////////////////////////////////////////////////////////////////////////////////
/* _CID=-726803703 */
public class Character : B2Serial {
	
	/// <summary>
	/// Public compile-time constant matching the number in the comment above the class. Other
	/// assemblies that use it get the value baked in when they are built.
	/// </summary>
	public const int _CID = -726803703;

	public Character() {
	}
	/// <summary>
	/// A shared instance created when the type loads; Characters hands it to readList. It is an
	/// ordinary mutable object, so anything set on it is seen by every user of _G.
	/// </summary>
	public static Character _G = new Character();

	/// <summary>
	/// The backing field holds the encoded form: the setter stores EnDe.en(value) and the getter
	/// returns EnDe.de(_ID). Touching _ID directly bypasses that conversion. The same pair pattern
	/// repeats for every int below.
	/// </summary>
	private int _ID;
	public int ID {
		get { return EnDe.de(_ID); }
		set { _ID = EnDe.en(value); }
	}
	/// <summary>
	/// Public strings start as string.Empty rather than null, so a new instance hands writeString
	/// and ToString an empty string.
	/// </summary>
	public string TID = string.Empty;
	public string Name = string.Empty;
	public string SWF = string.Empty;
	public string TrainingResource = string.Empty;
	public string UpgradeResource = string.Empty;
	private int _GID;
	public int GID {
		get { return EnDe.de(_GID); }
		set { _GID = EnDe.en(value); }
	}
	private int _Lvl;
	public int Lvl {
		get { return EnDe.de(_Lvl); }
		set { _Lvl = EnDe.en(value); }
	}
	private int _HousingSpace;
	public int HousingSpace {
		get { return EnDe.de(_HousingSpace); }
		set { _HousingSpace = EnDe.en(value); }
	}
	private int _BarrackLevel;
	public int BarrackLevel {
		get { return EnDe.de(_BarrackLevel); }
		set { _BarrackLevel = EnDe.en(value); }
	}
	private int _LaboratoryLevel;
	public int LaboratoryLevel {
		get { return EnDe.de(_LaboratoryLevel); }
		set { _LaboratoryLevel = EnDe.en(value); }
	}
	private int _Speed;
	public int Speed {
		get { return EnDe.de(_Speed); }
		set { _Speed = EnDe.en(value); }
	}
	private int _Hitpoints;
	public int Hitpoints {
		get { return EnDe.de(_Hitpoints); }
		set { _Hitpoints = EnDe.en(value); }
	}
	private int _TrainingTime;
	public int TrainingTime {
		get { return EnDe.de(_TrainingTime); }
		set { _TrainingTime = EnDe.en(value); }
	}
	private int _TrainingCost;
	public int TrainingCost {
		get { return EnDe.de(_TrainingCost); }
		set { _TrainingCost = EnDe.en(value); }
	}
	private int _UpgradeTimeH;
	public int UpgradeTimeH {
		get { return EnDe.de(_UpgradeTimeH); }
		set { _UpgradeTimeH = EnDe.en(value); }
	}
	private int _UpgradeCost;
	public int UpgradeCost {
		get { return EnDe.de(_UpgradeCost); }
		set { _UpgradeCost = EnDe.en(value); }
	}
	private int _AttackRange;
	public int AttackRange {
		get { return EnDe.de(_AttackRange); }
		set { _AttackRange = EnDe.en(value); }
	}
	private int _AttackSpeed;
	public int AttackSpeed {
		get { return EnDe.de(_AttackSpeed); }
		set { _AttackSpeed = EnDe.en(value); }
	}
	private int _Damage;
	public int Damage {
		get { return EnDe.de(_Damage); }
		set { _Damage = EnDe.en(value); }
	}
	private int _PreferedTargetDamageMod;
	public int PreferedTargetDamageMod {
		get { return EnDe.de(_PreferedTargetDamageMod); }
		set { _PreferedTargetDamageMod = EnDe.en(value); }
	}
	private int _DamageRadius;
	public int DamageRadius {
		get { return EnDe.de(_DamageRadius); }
		set { _DamageRadius = EnDe.en(value); }
	}
	public string IconSWF = string.Empty;
	public string IconExportName = string.Empty;
	public string BigPicture = string.Empty;
	public string Projectile = string.Empty;
	public string PreferedTargetBuilding = string.Empty;
	public string DeployEffect = string.Empty;
	public string AttackEffect = string.Empty;
	public string HitEffect = string.Empty;
	/// <summary>
	/// Flags are plain public bools, stored as given and false until set.
	/// </summary>
	public bool IsFlying;
	public bool AirTargets;
	public bool GroundTargets;
	private int _AttackCount;
	public int AttackCount {
		get { return EnDe.de(_AttackCount); }
		set { _AttackCount = EnDe.en(value); }
	}
	public string DieEffect = string.Empty;
	public string Animation = string.Empty;



	/// <summary>
	/// Writes in wire order, which is not declaration order: TID and GID come before Name, and
	/// TrainingResource falls between TrainingTime and TrainingCost. Ints are read through their
	/// properties, so writeInt receives the decoded value, not the backing field.
	/// </summary>
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, TID);
		writeInt(_out, GID);
		writeString(_out, Name);
		writeInt(_out, Lvl);
		writeString(_out, SWF);
		writeInt(_out, HousingSpace);
		writeInt(_out, BarrackLevel);
		writeInt(_out, LaboratoryLevel);
		writeInt(_out, Speed);
		writeInt(_out, Hitpoints);
		writeInt(_out, TrainingTime);
		writeString(_out, TrainingResource);
		writeInt(_out, TrainingCost);
		writeInt(_out, UpgradeTimeH);
		writeString(_out, UpgradeResource);
		writeInt(_out, UpgradeCost);
		writeInt(_out, AttackRange);
		writeInt(_out, AttackSpeed);
		writeInt(_out, Damage);
		writeInt(_out, PreferedTargetDamageMod);
		writeInt(_out, DamageRadius);
		writeString(_out, IconSWF);
		writeString(_out, IconExportName);
		writeString(_out, BigPicture);
		writeString(_out, Projectile);
		writeString(_out, PreferedTargetBuilding);
		writeString(_out, DeployEffect);
		writeString(_out, AttackEffect);
		writeString(_out, HitEffect);
		writeBool(_out, IsFlying);
		writeBool(_out, AirTargets);
		writeBool(_out, GroundTargets);
		writeInt(_out, AttackCount);
		writeString(_out, DieEffect);
		writeString(_out, Animation);
	}

	/// <summary>
	/// Must read in exactly the order writeObject writes. Adding, removing or moving a field in one
	/// method but not the other shifts every later read onto the wrong bytes. Each int is assigned
	/// through its property, so it is encoded again on storage.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		TID = readString(_in);
		GID = readInt(_in);
		Name = readString(_in);
		Lvl = readInt(_in);
		SWF = readString(_in);
		HousingSpace = readInt(_in);
		BarrackLevel = readInt(_in);
		LaboratoryLevel = readInt(_in);
		Speed = readInt(_in);
		Hitpoints = readInt(_in);
		TrainingTime = readInt(_in);
		TrainingResource = readString(_in);
		TrainingCost = readInt(_in);
		UpgradeTimeH = readInt(_in);
		UpgradeResource = readString(_in);
		UpgradeCost = readInt(_in);
		AttackRange = readInt(_in);
		AttackSpeed = readInt(_in);
		Damage = readInt(_in);
		PreferedTargetDamageMod = readInt(_in);
		DamageRadius = readInt(_in);
		IconSWF = readString(_in);
		IconExportName = readString(_in);
		BigPicture = readString(_in);
		Projectile = readString(_in);
		PreferedTargetBuilding = readString(_in);
		DeployEffect = readString(_in);
		AttackEffect = readString(_in);
		HitEffect = readString(_in);
		IsFlying = readBool(_in);
		AirTargets = readBool(_in);
		GroundTargets = readBool(_in);
		AttackCount = readInt(_in);
		DieEffect = readString(_in);
		Animation = readString(_in);
	}

	/// <summary>
	/// Wraps the array in a B2Input and defers to the B2Input overload, as the Stream overload
	/// does.
	/// </summary>
	public static Character readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Character readInstance(Stream _in) {
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Builds a new instance and fills it. If readObject throws, the exception leaves this method
	/// and no half-read object is returned.
	/// </summary>
	public static Character readInstance(B2Input _in) {
		Character _value = new Character();
		_value.readObject(_in);

		return _value;
	}

	/// <summary>
	/// Prints fields in the same order as writeObject, with ints decoded through their properties
	/// and bools shown as True or False.
	/// </summary>
	public override string ToString() {
		return "Character["
			 + "ID=" + ID
			 + ", TID=" + TID
			 + ", GID=" + GID
			 + ", Name=" + Name
			 + ", Lvl=" + Lvl
			 + ", SWF=" + SWF
			 + ", HousingSpace=" + HousingSpace
			 + ", BarrackLevel=" + BarrackLevel
			 + ", LaboratoryLevel=" + LaboratoryLevel
			 + ", Speed=" + Speed
			 + ", Hitpoints=" + Hitpoints
			 + ", TrainingTime=" + TrainingTime
			 + ", TrainingResource=" + TrainingResource
			 + ", TrainingCost=" + TrainingCost
			 + ", UpgradeTimeH=" + UpgradeTimeH
			 + ", UpgradeResource=" + UpgradeResource
			 + ", UpgradeCost=" + UpgradeCost
			 + ", AttackRange=" + AttackRange
			 + ", AttackSpeed=" + AttackSpeed
			 + ", Damage=" + Damage
			 + ", PreferedTargetDamageMod=" + PreferedTargetDamageMod
			 + ", DamageRadius=" + DamageRadius
			 + ", IconSWF=" + IconSWF
			 + ", IconExportName=" + IconExportName
			 + ", BigPicture=" + BigPicture
			 + ", Projectile=" + Projectile
			 + ", PreferedTargetBuilding=" + PreferedTargetBuilding
			 + ", DeployEffect=" + DeployEffect
			 + ", AttackEffect=" + AttackEffect
			 + ", HitEffect=" + HitEffect
			 + ", IsFlying=" + IsFlying
			 + ", AirTargets=" + AirTargets
			 + ", GroundTargets=" + GroundTargets
			 + ", AttackCount=" + AttackCount
			 + ", DieEffect=" + DieEffect
			 + ", Animation=" + Animation
			 + "]";
	}

}

}
