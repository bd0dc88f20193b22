/*
 * Holds one hero record and serializes it to and from a B2 stream. Int values pass through EnDe.en
 * when set and EnDe.de when read, and strings and bools are kept as given. writeObject and
 * readObject move 44 values in one shared fixed order, so the two methods define the record layout
 * together. The readInstance overloads turn bytes or a stream into a B2Input and fill a fresh
 * Heroe through readObject.
 */
using System.IO;
using Toolkit;

namespace Database
{
	public class Heroe : B2Serial
	{
		public Heroe() {}
		
		/// <summary>
		/// Heroes hands this single shared instance to readList; none of the readInstance overloads
		/// return or modify it.
		/// </summary>
		public static Heroe _G = new Heroe();	
		
		public const int _CID = 69615499;

	/// <summary>
	/// The setter keeps only EnDe.en(value) in _ID and the getter decodes it with EnDe.de. Every
	/// int property below repeats this pair, so assigning a backing field directly would bypass the
	/// encoding and make its getter decode a raw number.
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
	/// Left at 0 until ID is set, so a fresh Heroe reports EnDe.de(0) here rather than a guaranteed
	/// 0. The same applies to each int property.
	/// </summary>
	int _ID;


	/// <summary>
	/// Strings start as string.Empty and stay non-null until readObject stores the result of
	/// readString.
	/// </summary>
	public string Name = string.Empty;

	public string TID = string.Empty;

	public string InfoTID = string.Empty;

	public string SWF = string.Empty;

	public int Speed  {
		get {
			return EnDe.de(_Speed);
		}
	 set {
			_Speed  = EnDe.en(value);
		}
	}	

	int _Speed;


	public int Hitpoints  {
		get {
			return EnDe.de(_Hitpoints);
		}
	 set {
			_Hitpoints  = EnDe.en(value);
		}
	}	

	int _Hitpoints;


	public int UpgradeTimeH  {
		get {
			return EnDe.de(_UpgradeTimeH);
		}
	 set {
			_UpgradeTimeH  = EnDe.en(value);
		}
	}	

	int _UpgradeTimeH;


	public string UpgradeResource = string.Empty;

	public int UpgradeCost  {
		get {
			return EnDe.de(_UpgradeCost);
		}
	 set {
			_UpgradeCost  = EnDe.en(value);
		}
	}	

	int _UpgradeCost;


	public int RequiredTownHallLevel  {
		get {
			return EnDe.de(_RequiredTownHallLevel);
		}
	 set {
			_RequiredTownHallLevel  = EnDe.en(value);
		}
	}	

	int _RequiredTownHallLevel;


	public int publicTownHallLevel  {
		get {
			return EnDe.de(_publicTownHallLevel);
		}
	 set {
			_publicTownHallLevel  = EnDe.en(value);
		}
	}	

	int _publicTownHallLevel;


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


	public string IconSWF = string.Empty;

	public string IconExportName = string.Empty;

	public string BigPicture = string.Empty;

	public string Projectile = string.Empty;

	public string PreferedTargetBuilding = string.Empty;

	public string DeployEffect = string.Empty;

	public string AttackEffect = string.Empty;

	public string HitEffect = string.Empty;

	/// <summary>
	/// IsFlying, AirTargets and GroundTargets are plain bools with no EnDe step.
	/// </summary>
	public bool IsFlying;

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


	public string DieEffect = string.Empty;

	public string Animation = string.Empty;

	public int MaxSearchRadiusForDefender  {
		get {
			return EnDe.de(_MaxSearchRadiusForDefender);
		}
	 set {
			_MaxSearchRadiusForDefender  = EnDe.en(value);
		}
	}	

	int _MaxSearchRadiusForDefender;


	public int HousingSpace  {
		get {
			return EnDe.de(_HousingSpace);
		}
	 set {
			_HousingSpace  = EnDe.en(value);
		}
	}	

	int _HousingSpace;


	public string SpawnTroopType = string.Empty;

	public int SpawnTroopUpgradeLevel  {
		get {
			return EnDe.de(_SpawnTroopUpgradeLevel);
		}
	 set {
			_SpawnTroopUpgradeLevel  = EnDe.en(value);
		}
	}	

	int _SpawnTroopUpgradeLevel;


	public int SpawnTroopCount  {
		get {
			return EnDe.de(_SpawnTroopCount);
		}
	 set {
			_SpawnTroopCount  = EnDe.en(value);
		}
	}	

	int _SpawnTroopCount;


	public string SpecialAbilityEffect = string.Empty;

	public int RegenerationTimeMinutes  {
		get {
			return EnDe.de(_RegenerationTimeMinutes);
		}
	 set {
			_RegenerationTimeMinutes  = EnDe.en(value);
		}
	}	

	int _RegenerationTimeMinutes;


	public int TrainingTime  {
		get {
			return EnDe.de(_TrainingTime);
		}
	 set {
			_TrainingTime  = EnDe.en(value);
		}
	}	

	int _TrainingTime;


	public string TrainingResource = string.Empty;

	public int TrainingCost  {
		get {
			return EnDe.de(_TrainingCost);
		}
	 set {
			_TrainingCost  = EnDe.en(value);
		}
	}	

	int _TrainingCost;


	public string CelebrateEffect = string.Empty;

	public int SleepOffsetX  {
		get {
			return EnDe.de(_SleepOffsetX);
		}
	 set {
			_SleepOffsetX  = EnDe.en(value);
		}
	}	

	int _SleepOffsetX;


	public int SleepOffsetY  {
		get {
			return EnDe.de(_SleepOffsetY);
		}
	 set {
			_SleepOffsetY  = EnDe.en(value);
		}
	}	

	int _SleepOffsetY;


		#region COMPAP GENERATED CODE

		/// <summary>
		/// Emits the members in this fixed order with no field names. Ints go through their
		/// getters, so decoded numbers reach the output. Any added, removed or moved member must
		/// change readObject at the same position, or every later value is read into the wrong
		/// member.
		/// </summary>
		public override void writeObject(B2Output _out) {
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, TID);
			writeString(_out, InfoTID);
			writeString(_out, SWF);
			writeInt(_out, Speed);
			writeInt(_out, Hitpoints);
			writeInt(_out, UpgradeTimeH);
			writeString(_out, UpgradeResource);
			writeInt(_out, UpgradeCost);
			writeInt(_out, RequiredTownHallLevel);
			writeInt(_out, publicTownHallLevel);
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
			writeInt(_out, MaxSearchRadiusForDefender);
			writeInt(_out, HousingSpace);
			writeString(_out, SpawnTroopType);
			writeInt(_out, SpawnTroopUpgradeLevel);
			writeInt(_out, SpawnTroopCount);
			writeString(_out, SpecialAbilityEffect);
			writeInt(_out, RegenerationTimeMinutes);
			writeInt(_out, TrainingTime);
			writeString(_out, TrainingResource);
			writeInt(_out, TrainingCost);
			writeString(_out, CelebrateEffect);
			writeInt(_out, SleepOffsetX);
			writeInt(_out, SleepOffsetY);
		}

		/// <summary>
		/// Mirrors writeObject line for line. Each int goes back through its setter and is
		/// re-encoded with EnDe.en. The type of each read must match the write at the same
		/// position: readInt where writeInt was used, readString where writeString was used.
		/// </summary>
		public override void readObject(B2Input _in) {
			this.ID = readInt(_in);
			this.Name = readString(_in);
			this.TID = readString(_in);
			this.InfoTID = readString(_in);
			this.SWF = readString(_in);
			this.Speed = readInt(_in);
			this.Hitpoints = readInt(_in);
			this.UpgradeTimeH = readInt(_in);
			this.UpgradeResource = readString(_in);
			this.UpgradeCost = readInt(_in);
			this.RequiredTownHallLevel = readInt(_in);
			this.publicTownHallLevel = readInt(_in);
			this.AttackRange = readInt(_in);
			this.AttackSpeed = readInt(_in);
			this.Damage = readInt(_in);
			this.PreferedTargetDamageMod = readInt(_in);
			this.DamageRadius = readInt(_in);
			this.IconSWF = readString(_in);
			this.IconExportName = readString(_in);
			this.BigPicture = readString(_in);
			this.Projectile = readString(_in);
			this.PreferedTargetBuilding = readString(_in);
			this.DeployEffect = readString(_in);
			this.AttackEffect = readString(_in);
			this.HitEffect = readString(_in);
			// The three bools follow HitEffect and precede AttackCount, the same placement as in
			// writeObject.
			this.IsFlying = readBool(_in);
			this.AirTargets = readBool(_in);
			this.GroundTargets = readBool(_in);
			this.AttackCount = readInt(_in);
			this.DieEffect = readString(_in);
			this.Animation = readString(_in);
			this.MaxSearchRadiusForDefender = readInt(_in);
			this.HousingSpace = readInt(_in);
			this.SpawnTroopType = readString(_in);
			this.SpawnTroopUpgradeLevel = readInt(_in);
			this.SpawnTroopCount = readInt(_in);
			this.SpecialAbilityEffect = readString(_in);
			this.RegenerationTimeMinutes = readInt(_in);
			this.TrainingTime = readInt(_in);
			this.TrainingResource = readString(_in);
			this.TrainingCost = readInt(_in);
			this.CelebrateEffect = readString(_in);
			this.SleepOffsetX = readInt(_in);
			this.SleepOffsetY = readInt(_in);
		}

		/// <summary>
		/// Wraps the bytes in a B2Input and defers to the B2Input overload.
		/// </summary>
		public static Heroe readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		/// <summary>
		/// Takes a stream through the same path. No Dispose call is made here, so the stream stays
		/// open for the caller to close.
		/// </summary>
		public static Heroe readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		/// <summary>
		/// Creates a new Heroe, lets readObject fill it from the input's current position, and
		/// returns it.
		/// </summary>
		public static Heroe readInstance(B2Input _in) {
		 
	         Heroe obj = new Heroe();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		/// <summary>
		/// Uses new, not override, so only calls on a Heroe-typed reference reach this text. String
		/// concatenation and calls through object use the inherited ToString. The ints shown come
		/// from the getters and are already decoded.
		/// </summary>
		public new string ToString() { 
	        return "Heroe[" + "ID=" + ID + ", Name=" + Name + ", TID=" + TID + ", InfoTID=" + InfoTID + ", SWF=" + SWF + ", Speed=" + Speed + ", Hitpoints=" + Hitpoints + ", UpgradeTimeH=" + UpgradeTimeH + ", UpgradeResource=" + UpgradeResource + ", UpgradeCost=" + UpgradeCost + ", RequiredTownHallLevel=" + RequiredTownHallLevel + ", publicTownHallLevel=" + publicTownHallLevel + ", AttackRange=" + AttackRange + ", AttackSpeed=" + AttackSpeed + ", Damage=" + Damage + ", PreferedTargetDamageMod=" + PreferedTargetDamageMod + ", DamageRadius=" + DamageRadius + ", IconSWF=" + IconSWF + ", IconExportName=" + IconExportName + ", BigPicture=" + BigPicture + ", Projectile=" + Projectile + ", PreferedTargetBuilding=" + PreferedTargetBuilding + ", DeployEffect=" + DeployEffect + ", AttackEffect=" + AttackEffect + ", HitEffect=" + HitEffect + ", IsFlying=" + IsFlying + ", AirTargets=" + AirTargets + ", GroundTargets=" + GroundTargets + ", AttackCount=" + AttackCount + ", DieEffect=" + DieEffect + ", Animation=" + Animation + ", MaxSearchRadiusForDefender=" + MaxSearchRadiusForDefender + ", HousingSpace=" + HousingSpace + ", SpawnTroopType=" + SpawnTroopType + ", SpawnTroopUpgradeLevel=" + SpawnTroopUpgradeLevel + ", SpawnTroopCount=" + SpawnTroopCount + ", SpecialAbilityEffect=" + SpecialAbilityEffect + ", RegenerationTimeMinutes=" + RegenerationTimeMinutes + ", TrainingTime=" + TrainingTime + ", TrainingResource=" + TrainingResource + ", TrainingCost=" + TrainingCost + ", CelebrateEffect=" + CelebrateEffect + ", SleepOffsetX=" + SleepOffsetX + ", SleepOffsetY=" + SleepOffsetY + "]";
		}
		
		#endregion
	}
}
