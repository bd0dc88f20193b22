/*
 * Holds one hero skill record and converts it to and from a B2 stream. Each int value sits in a
 * private backing field in its EnDe.en form and comes back through EnDe.de on every read, while
 * strings and bools are stored as given. writeObject and readObject walk the same fixed sequence
 * of 31 values, so a record written by one is restored member for member by the other. The static
 * readInstance overloads wrap bytes or a stream in a B2Input and run readObject on a new object.
 */
using System.IO;
using Toolkit;

namespace Database
{
	public class HeroSkill : B2Serial
	{
		public HeroSkill() {}
		
		/// <summary>
		/// HeroSkills passes this shared instance to readList. readInstance never returns it and
		/// builds a fresh object on each call.
		/// </summary>
		public static HeroSkill _G = new HeroSkill();	
		
		public const int _CID = -3533225;

	/// <summary>
	/// Every int property follows this pattern. The setter stores EnDe.en(value) and the getter
	/// returns EnDe.de of the field, so the field holds whatever EnDe.en produced, not the number
	/// that was set. Code in this class must read the property, not the field, to see the real
	/// value.
	/// </summary>
	public int ID  {
		get {
			return EnDe.de(_ID);
		}
	 set {
			_ID  = EnDe.en(value);
		}
	}	

	/// <summary>
	/// The backing field starts at 0. Before ID is set, the getter therefore returns EnDe.de(0),
	/// which need not be 0. The same holds for every int property on a new object.
	/// </summary>
	int _ID;


	/// <summary>
	/// String fields default to string.Empty, so a new instance has no null strings until
	/// readObject assigns whatever readString returns.
	/// </summary>
	public string Name = string.Empty;

	public int GID  {
		get {
			return EnDe.de(_GID);
		}
	 set {
			_GID  = EnDe.en(value);
		}
	}	

	int _GID;


	public int LV  {
		get {
			return EnDe.de(_LV);
		}
	 set {
			_LV  = EnDe.en(value);
		}
	}	

	int _LV;


	public string TID = string.Empty;

	public string InfoTID = string.Empty;

	public int UpgradeExperience  {
		get {
			return EnDe.de(_UpgradeExperience);
		}
	 set {
			_UpgradeExperience  = EnDe.en(value);
		}
	}	

	int _UpgradeExperience;


	public int AttackRange  {
		get {
			return EnDe.de(_AttackRange);
		}
	 set {
			_AttackRange  = EnDe.en(value);
		}
	}	

	int _AttackRange;


	public int AttackSpeed  {
		get {
			return EnDe.de(_AttackSpeed);
		}
	 set {
			_AttackSpeed  = EnDe.en(value);
		}
	}	

	int _AttackSpeed;


	public int Damage  {
		get {
			return EnDe.de(_Damage);
		}
	 set {
			_Damage  = EnDe.en(value);
		}
	}	

	int _Damage;


	public int PreferedTargetDamageMod  {
		get {
			return EnDe.de(_PreferedTargetDamageMod);
		}
	 set {
			_PreferedTargetDamageMod  = EnDe.en(value);
		}
	}	

	int _PreferedTargetDamageMod;


	public int DamageRadius  {
		get {
			return EnDe.de(_DamageRadius);
		}
	 set {
			_DamageRadius  = EnDe.en(value);
		}
	}	

	int _DamageRadius;


	public string Projectile = string.Empty;

	public string PreferedTargetBuilding = string.Empty;

	public string AttackEffect = string.Empty;

	/// <summary>
	/// Bools, like strings, skip the EnDe round trip and are stored directly.
	/// </summary>
	public bool AirTargets;

	public bool GroundTargets;

	public int AttackCount  {
		get {
			return EnDe.de(_AttackCount);
		}
	 set {
			_AttackCount  = EnDe.en(value);
		}
	}	

	int _AttackCount;


	public int RecoveryTakesTimeM  {
		get {
			return EnDe.de(_RecoveryTakesTimeM);
		}
	 set {
			_RecoveryTakesTimeM  = EnDe.en(value);
		}
	}	

	int _RecoveryTakesTimeM;


	public string Animation = string.Empty;

	public int ReleaseProbability  {
		get {
			return EnDe.de(_ReleaseProbability);
		}
	 set {
			_ReleaseProbability  = EnDe.en(value);
		}
	}	

	int _ReleaseProbability;


	public int HPAddition  {
		get {
			return EnDe.de(_HPAddition);
		}
	 set {
			_HPAddition  = EnDe.en(value);
		}
	}	

	int _HPAddition;


	public int DamageAddition  {
		get {
			return EnDe.de(_DamageAddition);
		}
	 set {
			_DamageAddition  = EnDe.en(value);
		}
	}	

	int _DamageAddition;


	public int recoveryAddition  {
		get {
			return EnDe.de(_recoveryAddition);
		}
	 set {
			_recoveryAddition  = EnDe.en(value);
		}
	}	

	int _recoveryAddition;


	public int speedAddition  {
		get {
			return EnDe.de(_speedAddition);
		}
	 set {
			_speedAddition  = EnDe.en(value);
		}
	}	

	int _speedAddition;


	public int AttackSpeedAddition  {
		get {
			return EnDe.de(_AttackSpeedAddition);
		}
	 set {
			_AttackSpeedAddition  = EnDe.en(value);
		}
	}	

	int _AttackSpeedAddition;


	public int DamageBackAddition  {
		get {
			return EnDe.de(_DamageBackAddition);
		}
	 set {
			_DamageBackAddition  = EnDe.en(value);
		}
	}	

	int _DamageBackAddition;


	public int SuckBloodAddition  {
		get {
			return EnDe.de(_SuckBloodAddition);
		}
	 set {
			_SuckBloodAddition  = EnDe.en(value);
		}
	}	

	int _SuckBloodAddition;


	public int SkillTimeM  {
		get {
			return EnDe.de(_SkillTimeM);
		}
	 set {
			_SkillTimeM  = EnDe.en(value);
		}
	}	

	int _SkillTimeM;


	public string Icon = string.Empty;

	public int IconLV  {
		get {
			return EnDe.de(_IconLV);
		}
	 set {
			_IconLV  = EnDe.en(value);
		}
	}	

	int _IconLV;


		#region COMPAP GENERATED CODE

		/// <summary>
		/// Writes the values positionally, with no names or tags. Each int is read through its
		/// property, so the decoded number is written rather than the stored field. Inserting,
		/// removing or reordering a line here changes the layout and must be mirrored at the same
		/// spot in readObject.
		/// </summary>
		public override void writeObject(B2Output _out) {
			writeInt(_out, ID);
			writeString(_out, Name);
			writeInt(_out, GID);
			writeInt(_out, LV);
			writeString(_out, TID);
			writeString(_out, InfoTID);
			writeInt(_out, UpgradeExperience);
			writeInt(_out, AttackRange);
			writeInt(_out, AttackSpeed);
			writeInt(_out, Damage);
			writeInt(_out, PreferedTargetDamageMod);
			writeInt(_out, DamageRadius);
			writeString(_out, Projectile);
			writeString(_out, PreferedTargetBuilding);
			writeString(_out, AttackEffect);
			writeBool(_out, AirTargets);
			writeBool(_out, GroundTargets);
			writeInt(_out, AttackCount);
			writeInt(_out, RecoveryTakesTimeM);
			writeString(_out, Animation);
			writeInt(_out, ReleaseProbability);
			writeInt(_out, HPAddition);
			writeInt(_out, DamageAddition);
			writeInt(_out, recoveryAddition);
			writeInt(_out, speedAddition);
			writeInt(_out, AttackSpeedAddition);
			writeInt(_out, DamageBackAddition);
			writeInt(_out, SuckBloodAddition);
			writeInt(_out, SkillTimeM);
			writeString(_out, Icon);
			writeInt(_out, IconLV);
		}

		/// <summary>
		/// Assigns values in exactly writeObject's order and goes through each setter, so ints are
		/// re-encoded with EnDe.en. Nothing in the stream marks which value is which, so one
		/// out-of-place line shifts every later value into the wrong member.
		/// </summary>
		public override void readObject(B2Input _in) {
			this.ID = readInt(_in);
			this.Name = readString(_in);
			this.GID = readInt(_in);
			this.LV = readInt(_in);
			this.TID = readString(_in);
			this.InfoTID = readString(_in);
			this.UpgradeExperience = readInt(_in);
			this.AttackRange = readInt(_in);
			this.AttackSpeed = readInt(_in);
			this.Damage = readInt(_in);
			this.PreferedTargetDamageMod = readInt(_in);
			this.DamageRadius = readInt(_in);
			this.Projectile = readString(_in);
			this.PreferedTargetBuilding = readString(_in);
			this.AttackEffect = readString(_in);
			this.AirTargets = readBool(_in);
			this.GroundTargets = readBool(_in);
			this.AttackCount = readInt(_in);
			this.RecoveryTakesTimeM = readInt(_in);
			this.Animation = readString(_in);
			this.ReleaseProbability = readInt(_in);
			this.HPAddition = readInt(_in);
			this.DamageAddition = readInt(_in);
			this.recoveryAddition = readInt(_in);
			this.speedAddition = readInt(_in);
			this.AttackSpeedAddition = readInt(_in);
			this.DamageBackAddition = readInt(_in);
			this.SuckBloodAddition = readInt(_in);
			this.SkillTimeM = readInt(_in);
			this.Icon = readString(_in);
			this.IconLV = readInt(_in);
		}

		/// <summary>
		/// Wraps the byte array in a B2Input and delegates, so all three entry points share one
		/// parse path.
		/// </summary>
		public static HeroSkill readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		/// <summary>
		/// Reads from a stream through the same path. No Dispose call is made here, so closing the
		/// stream is left to the caller.
		/// </summary>
		public static HeroSkill readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		/// <summary>
		/// Returns a new object filled by readObject and leaves _G untouched.
		/// </summary>
		public static HeroSkill readInstance(B2Input _in) {
		 
	         HeroSkill obj = new HeroSkill();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		/// <summary>
		/// Declared with new, so it hides rather than overrides object.ToString. It runs only on a
		/// HeroSkill-typed reference; concatenation, interpolation and base-typed calls use the
		/// inherited ToString. Ints appear decoded via their getters.
		/// </summary>
		public new string ToString() { 
	        return "HeroSkill[" + "ID=" + ID + ", Name=" + Name + ", GID=" + GID + ", LV=" + LV + ", TID=" + TID + ", InfoTID=" + InfoTID + ", UpgradeExperience=" + UpgradeExperience + ", AttackRange=" + AttackRange + ", AttackSpeed=" + AttackSpeed + ", Damage=" + Damage + ", PreferedTargetDamageMod=" + PreferedTargetDamageMod + ", DamageRadius=" + DamageRadius + ", Projectile=" + Projectile + ", PreferedTargetBuilding=" + PreferedTargetBuilding + ", AttackEffect=" + AttackEffect + ", AirTargets=" + AirTargets + ", GroundTargets=" + GroundTargets + ", AttackCount=" + AttackCount + ", RecoveryTakesTimeM=" + RecoveryTakesTimeM + ", Animation=" + Animation + ", ReleaseProbability=" + ReleaseProbability + ", HPAddition=" + HPAddition + ", DamageAddition=" + DamageAddition + ", recoveryAddition=" + recoveryAddition + ", speedAddition=" + speedAddition + ", AttackSpeedAddition=" + AttackSpeedAddition + ", DamageBackAddition=" + DamageBackAddition + ", SuckBloodAddition=" + SuckBloodAddition + ", SkillTimeM=" + SkillTimeM + ", Icon=" + Icon + ", IconLV=" + IconLV + "]";
		}
		
		#endregion
	}
}
