/*
 * Holds one trap definition. Its integer stats are kept negated in private fields behind
 * EnDe-decoding properties, while strings and bools are plain public fields. writeObject and
 * readObject move all of them through B2Serial in one fixed order that mixes int, string and bool
 * calls. The readInstance overloads build a new Trap from bytes, a Stream or a B2Input, and Traps
 * reads lists of these records.
 */
using System.IO;
using Toolkit;
using Database;

namespace Database
{
	public class Trap : B2Serial
	{
		/// <summary>
		/// Hides the base class's _CID with this type's own constant.
		/// </summary>
		public new const int _CID = 2615117;
		/// <summary>
		/// Only the int fields are encoded. A fresh Trap reads 0 for each of them and an empty
		/// string for each string field.
		/// </summary>
		private int _ID;
		public string Name = string.Empty;
		public string TID = string.Empty;
		public string InfoTID = string.Empty;
		public string SWF = string.Empty;
		public string ExportName = string.Empty;
		private int _Damage;
		private int _DamageRadius;
		private int _TriggerRadius;
		private int _Width;
		private int _Height;
		public string Effect = string.Empty;
		public string Effect2 = string.Empty;
		public string DamageEffect = string.Empty;
		/// <summary>
		/// Bools are stored as is, with no encoding, and default to false.
		/// </summary>
		public bool Passable;
		public string BuildResource = string.Empty;
		private int _BuildCost;
		public bool EjectVictims;
		private int _EjectHousingLimit;
		public string ExportNameTriggered = string.Empty;
		private int _ActionFrame;
		public string PickUpEffect = string.Empty;
		public string PlacingEffect = string.Empty;
		public string AppearEffect = string.Empty;
		private int _DurationMS;
		private int _SpeedMod;
		private int _DamageMod;
		public bool AirTrigger;
		public bool GroundTrigger;
		private int _HitDelayMS;
		private int _HitCnt;
		public string Projectile = string.Empty;
		private int _TownHallLevel;

		/// <summary>
		/// Shared instance that Traps passes to B2Serial.readList.
		/// </summary>
		public static Trap _G = new Trap();

		
		/// <summary>
		/// The getter decodes and the setter encodes through EnDe by negation: setting Damage to 30
		/// stores -30, and reading returns 30. Each int property below repeats this pattern.
		/// </summary>
		public  int ID
		{
			get {
				return EnDe.de(_ID);
			}
			set {
				_ID = EnDe.en(value);
			}
		}

		
		public  int Damage
		{
			get {
				return EnDe.de(_Damage);
			}
			set {
				_Damage = EnDe.en(value);
			}
		}

		
		public  int DamageRadius
		{
			get {
				return EnDe.de(_DamageRadius);
			}
			set {
				_DamageRadius = EnDe.en(value);
			}
		}

		
		public  int TriggerRadius
		{
			get {
				return EnDe.de(_TriggerRadius);
			}
			set {
				_TriggerRadius = EnDe.en(value);
			}
		}

		
		public  int Width
		{
			get {
				return EnDe.de(_Width);
			}
			set {
				_Width = EnDe.en(value);
			}
		}

		
		public  int Height
		{
			get {
				return EnDe.de(_Height);
			}
			set {
				_Height = EnDe.en(value);
			}
		}

		
		public  int BuildCost
		{
			get {
				return EnDe.de(_BuildCost);
			}
			set {
				_BuildCost = EnDe.en(value);
			}
		}

		
		public  int EjectHousingLimit
		{
			get {
				return EnDe.de(_EjectHousingLimit);
			}
			set {
				_EjectHousingLimit = EnDe.en(value);
			}
		}

		
		public  int ActionFrame
		{
			get {
				return EnDe.de(_ActionFrame);
			}
			set {
				_ActionFrame = EnDe.en(value);
			}
		}

		
		public  int DurationMS
		{
			get {
				return EnDe.de(_DurationMS);
			}
			set {
				_DurationMS = EnDe.en(value);
			}
		}

		
		public  int SpeedMod
		{
			get {
				return EnDe.de(_SpeedMod);
			}
			set {
				_SpeedMod = EnDe.en(value);
			}
		}

		
		public  int DamageMod
		{
			get {
				return EnDe.de(_DamageMod);
			}
			set {
				_DamageMod = EnDe.en(value);
			}
		}

		
		public  int HitDelayMS
		{
			get {
				return EnDe.de(_HitDelayMS);
			}
			set {
				_HitDelayMS = EnDe.en(value);
			}
		}

		
		public  int HitCnt
		{
			get {
				return EnDe.de(_HitCnt);
			}
			set {
				_HitCnt = EnDe.en(value);
			}
		}

		
		public  int TownHallLevel
		{
			get {
				return EnDe.de(_TownHallLevel);
			}
			set {
				_TownHallLevel = EnDe.en(value);
			}
		}

		
		/// <summary>
		/// Writes 33 values in a set order of int, string and bool calls. Reading relies on the
		/// same sequence and types, so inserting, removing or reordering a value here needs the
		/// same change in readObject.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			// Properties are written, so the stream carries decoded numbers.
			B2Serial.writeInt(_out,ID);
			B2Serial.writeString(_out,Name);
			B2Serial.writeString(_out,TID);
			B2Serial.writeString(_out,InfoTID);
			B2Serial.writeString(_out,SWF);
			B2Serial.writeString(_out,ExportName);
			B2Serial.writeInt(_out,Damage);
			B2Serial.writeInt(_out,DamageRadius);
			B2Serial.writeInt(_out,TriggerRadius);
			B2Serial.writeInt(_out,Width);
			B2Serial.writeInt(_out,Height);
			B2Serial.writeString(_out,Effect);
			B2Serial.writeString(_out,Effect2);
			B2Serial.writeString(_out,DamageEffect);
			B2Serial.writeBool(_out,Passable);
			B2Serial.writeString(_out,BuildResource);
			B2Serial.writeInt(_out,BuildCost);
			B2Serial.writeBool(_out,EjectVictims);
			B2Serial.writeInt(_out,EjectHousingLimit);
			B2Serial.writeString(_out,ExportNameTriggered);
			B2Serial.writeInt(_out,ActionFrame);
			B2Serial.writeString(_out,PickUpEffect);
			B2Serial.writeString(_out,PlacingEffect);
			B2Serial.writeString(_out,AppearEffect);
			B2Serial.writeInt(_out,DurationMS);
			B2Serial.writeInt(_out,SpeedMod);
			B2Serial.writeInt(_out,DamageMod);
			B2Serial.writeBool(_out,AirTrigger);
			B2Serial.writeBool(_out,GroundTrigger);
			B2Serial.writeInt(_out,HitDelayMS);
			B2Serial.writeInt(_out,HitCnt);
			B2Serial.writeString(_out,Projectile);
			// TownHallLevel is the last value written.
			B2Serial.writeInt(_out,TownHallLevel);
		}



		/// <summary>
		/// Mirrors writeObject read for read. Int values pass through the setters and are
		/// re-encoded, while strings and bools go directly into their fields.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			Name = B2Serial.readString(_in);
			TID = B2Serial.readString(_in);
			InfoTID = B2Serial.readString(_in);
			SWF = B2Serial.readString(_in);
			ExportName = B2Serial.readString(_in);
			Damage = B2Serial.readInt(_in);
			DamageRadius = B2Serial.readInt(_in);
			TriggerRadius = B2Serial.readInt(_in);
			Width = B2Serial.readInt(_in);
			Height = B2Serial.readInt(_in);
			Effect = B2Serial.readString(_in);
			Effect2 = B2Serial.readString(_in);
			DamageEffect = B2Serial.readString(_in);
			// Bools are read with readBool at the same positions where writeObject uses writeBool.
			Passable = B2Serial.readBool(_in);
			BuildResource = B2Serial.readString(_in);
			BuildCost = B2Serial.readInt(_in);
			EjectVictims = B2Serial.readBool(_in);
			EjectHousingLimit = B2Serial.readInt(_in);
			ExportNameTriggered = B2Serial.readString(_in);
			ActionFrame = B2Serial.readInt(_in);
			PickUpEffect = B2Serial.readString(_in);
			PlacingEffect = B2Serial.readString(_in);
			AppearEffect = B2Serial.readString(_in);
			DurationMS = B2Serial.readInt(_in);
			SpeedMod = B2Serial.readInt(_in);
			DamageMod = B2Serial.readInt(_in);
			AirTrigger = B2Serial.readBool(_in);
			GroundTrigger = B2Serial.readBool(_in);
			HitDelayMS = B2Serial.readInt(_in);
			HitCnt = B2Serial.readInt(_in);
			Projectile = B2Serial.readString(_in);
			// Read last, matching its last place in writeObject.
			TownHallLevel = B2Serial.readInt(_in);
		}


		/// <summary>
		/// Wraps the bytes in a B2Input and delegates to the B2Input overload.
		/// </summary>
		public static Trap readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Same as the byte-array overload, but reads from the given Stream.
		/// </summary>
		public static Trap readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Builds a new Trap and fills it from the input's current position.
		/// </summary>
		public static Trap readInstance(B2Input _in)
		{
			Trap _obj = new Trap();
			_obj.readObject(_in);
			return _obj;
		}

		/// <summary>
		/// Dumps every field with decoded ints. It is declared new, so it is used only through a
		/// Trap-typed reference.
		/// </summary>
		public new string ToString()
		{
			return "Trap[ID=" + ID + ", Name=" + Name + ", TID=" + TID + ", InfoTID=" + InfoTID + ", SWF=" + SWF + ", ExportName=" + ExportName + ", Damage=" + Damage + ", DamageRadius=" + DamageRadius + ", TriggerRadius=" + TriggerRadius + ", Width=" + Width + ", Height=" + Height + ", Effect=" + Effect + ", Effect2=" + Effect2 + ", DamageEffect=" + DamageEffect + ", Passable=" + Passable + ", BuildResource=" + BuildResource + ", BuildCost=" + BuildCost + ", EjectVictims=" + EjectVictims + ", EjectHousingLimit=" + EjectHousingLimit + ", ExportNameTriggered=" + ExportNameTriggered + ", ActionFrame=" + ActionFrame + ", PickUpEffect=" + PickUpEffect + ", PlacingEffect=" + PlacingEffect + ", AppearEffect=" + AppearEffect + ", DurationMS=" + DurationMS + ", SpeedMod=" + SpeedMod + ", DamageMod=" + DamageMod + ", AirTrigger=" + AirTrigger + ", GroundTrigger=" + GroundTrigger + ", HitDelayMS=" + HitDelayMS + ", HitCnt=" + HitCnt + ", Projectile=" + Projectile + ", TownHallLevel=" + TownHallLevel + "]";
		}

	}
}
