/*
 * Holds one row of town hall level data: an ID, a Name and a set of integer counts. Each count is
 * kept in a private field in the negated form produced by EnDe and exposed through a property that
 * negates it back. writeObject and readObject move every value through B2Serial in one fixed
 * order, going through the properties, so the stream holds the plain values. The readInstance
 * overloads wrap a byte array or Stream in a B2Input and fill a new instance, and TownhallLevels
 * reads lists of these rows.
 */
using System.IO;
using Toolkit;
using Database;

namespace Database
{
	public class TownhallLevel : B2Serial
	{
		/// <summary>
		/// Hides the base class's _CID with this type's own constant.
		/// </summary>
		public new const int _CID = 1825353817;
		/// <summary>
		/// Every private int below holds the negated value. A field that was never set is 0, which
		/// decodes to 0, so a new instance reports 0 for each count.
		/// </summary>
		private int _ID;
		/// <summary>
		/// Name is stored plainly, not negated, and starts empty rather than null.
		/// </summary>
		public string Name = string.Empty;
		private int _AttackCost;
		private int _TroopHousing;
		private int _ElixirStorage;
		private int _GoldStorage;
		private int _ElixirPump;
		private int _GoldMine;
		private int _Barrack;
		private int _Cannon;
		private int _Wall;
		private int _ArcherTower;
		private int _WizardTower;
		private int _AirDefense;
		private int _Mortar;
		private int _AllianceCastle;
		private int _Ejector;
		private int _Superbomb;
		private int _Mine;
		private int _WorkerBuilding;
		private int _Laboratory;
		private int _Communicationsmast;
		private int _TeslaTower;
		private int _SpellForge;
		private int _Bow;
		private int _Halloweenbomb;
		private int _Slowbomb;
		private int _HeroAltarBarbarianKing;
		private int _DarkElixirPump;
		private int _DarkElixirStorage;
		private int _HeroAltarArcherQueen;
		private int _AirTrap;
		private int _MegaAirTrap;
		private int _HeroLv;

		/// <summary>
		/// Shared instance that TownhallLevels passes to B2Serial.readList when it reads its list.
		/// </summary>
		public static TownhallLevel _G = new TownhallLevel();

		
		/// <summary>
		/// The getter returns EnDe.de of the stored field and the setter stores EnDe.en of the
		/// value, so setting 5 stores -5 and reading gives 5 again.
		/// </summary>
		public  int ID
		{
			get {
				return EnDe.de(_ID);
			}
			set {
				// Storing the encoded value means the raw field never holds the plain number, only
				// its negation.
				_ID = EnDe.en(value);
			}
		}

		
		/// <summary>
		/// Like ID: every remaining count through HeroLv repeats this getter/setter pair over its
		/// own backing field.
		/// </summary>
		public  int AttackCost
		{
			get {
				return EnDe.de(_AttackCost);
			}
			set {
				_AttackCost = EnDe.en(value);
			}
		}

		
		public  int TroopHousing
		{
			get {
				return EnDe.de(_TroopHousing);
			}
			set {
				_TroopHousing = EnDe.en(value);
			}
		}

		
		public  int ElixirStorage
		{
			get {
				return EnDe.de(_ElixirStorage);
			}
			set {
				_ElixirStorage = EnDe.en(value);
			}
		}

		
		public  int GoldStorage
		{
			get {
				return EnDe.de(_GoldStorage);
			}
			set {
				_GoldStorage = EnDe.en(value);
			}
		}

		
		public  int ElixirPump
		{
			get {
				return EnDe.de(_ElixirPump);
			}
			set {
				_ElixirPump = EnDe.en(value);
			}
		}

		
		public  int GoldMine
		{
			get {
				return EnDe.de(_GoldMine);
			}
			set {
				_GoldMine = EnDe.en(value);
			}
		}

		
		public  int Barrack
		{
			get {
				return EnDe.de(_Barrack);
			}
			set {
				_Barrack = EnDe.en(value);
			}
		}

		
		public  int Cannon
		{
			get {
				return EnDe.de(_Cannon);
			}
			set {
				_Cannon = EnDe.en(value);
			}
		}

		
		public  int Wall
		{
			get {
				return EnDe.de(_Wall);
			}
			set {
				_Wall = EnDe.en(value);
			}
		}

		
		public  int ArcherTower
		{
			get {
				return EnDe.de(_ArcherTower);
			}
			set {
				_ArcherTower = EnDe.en(value);
			}
		}

		
		public  int WizardTower
		{
			get {
				return EnDe.de(_WizardTower);
			}
			set {
				_WizardTower = EnDe.en(value);
			}
		}

		
		public  int AirDefense
		{
			get {
				return EnDe.de(_AirDefense);
			}
			set {
				_AirDefense = EnDe.en(value);
			}
		}

		
		public  int Mortar
		{
			get {
				return EnDe.de(_Mortar);
			}
			set {
				_Mortar = EnDe.en(value);
			}
		}

		
		public  int AllianceCastle
		{
			get {
				return EnDe.de(_AllianceCastle);
			}
			set {
				_AllianceCastle = EnDe.en(value);
			}
		}

		
		public  int Ejector
		{
			get {
				return EnDe.de(_Ejector);
			}
			set {
				_Ejector = EnDe.en(value);
			}
		}

		
		public  int Superbomb
		{
			get {
				return EnDe.de(_Superbomb);
			}
			set {
				_Superbomb = EnDe.en(value);
			}
		}

		
		public  int Mine
		{
			get {
				return EnDe.de(_Mine);
			}
			set {
				_Mine = EnDe.en(value);
			}
		}

		
		public  int WorkerBuilding
		{
			get {
				return EnDe.de(_WorkerBuilding);
			}
			set {
				_WorkerBuilding = EnDe.en(value);
			}
		}

		
		public  int Laboratory
		{
			get {
				return EnDe.de(_Laboratory);
			}
			set {
				_Laboratory = EnDe.en(value);
			}
		}

		
		public  int Communicationsmast
		{
			get {
				return EnDe.de(_Communicationsmast);
			}
			set {
				_Communicationsmast = EnDe.en(value);
			}
		}

		
		public  int TeslaTower
		{
			get {
				return EnDe.de(_TeslaTower);
			}
			set {
				_TeslaTower = EnDe.en(value);
			}
		}

		
		public  int SpellForge
		{
			get {
				return EnDe.de(_SpellForge);
			}
			set {
				_SpellForge = EnDe.en(value);
			}
		}

		
		public  int Bow
		{
			get {
				return EnDe.de(_Bow);
			}
			set {
				_Bow = EnDe.en(value);
			}
		}

		
		public  int Halloweenbomb
		{
			get {
				return EnDe.de(_Halloweenbomb);
			}
			set {
				_Halloweenbomb = EnDe.en(value);
			}
		}

		
		public  int Slowbomb
		{
			get {
				return EnDe.de(_Slowbomb);
			}
			set {
				_Slowbomb = EnDe.en(value);
			}
		}

		
		public  int HeroAltarBarbarianKing
		{
			get {
				return EnDe.de(_HeroAltarBarbarianKing);
			}
			set {
				_HeroAltarBarbarianKing = EnDe.en(value);
			}
		}

		
		public  int DarkElixirPump
		{
			get {
				return EnDe.de(_DarkElixirPump);
			}
			set {
				_DarkElixirPump = EnDe.en(value);
			}
		}

		
		public  int DarkElixirStorage
		{
			get {
				return EnDe.de(_DarkElixirStorage);
			}
			set {
				_DarkElixirStorage = EnDe.en(value);
			}
		}

		
		public  int HeroAltarArcherQueen
		{
			get {
				return EnDe.de(_HeroAltarArcherQueen);
			}
			set {
				_HeroAltarArcherQueen = EnDe.en(value);
			}
		}

		
		public  int AirTrap
		{
			get {
				return EnDe.de(_AirTrap);
			}
			set {
				_AirTrap = EnDe.en(value);
			}
		}

		
		public  int MegaAirTrap
		{
			get {
				return EnDe.de(_MegaAirTrap);
			}
			set {
				_MegaAirTrap = EnDe.en(value);
			}
		}

		
		public  int HeroLv
		{
			get {
				return EnDe.de(_HeroLv);
			}
			set {
				_HeroLv = EnDe.en(value);
			}
		}

		
		/// <summary>
		/// Writes ID, then Name, then each count in declaration order. This sequence is the stream
		/// format, so it must match readObject field for field, or later values land in the wrong
		/// properties.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			// Passing the property rather than _ID writes the decoded value, not the stored
			// negated one.
			B2Serial.writeInt(_out,ID);
			B2Serial.writeString(_out,Name);
			B2Serial.writeInt(_out,AttackCost);
			B2Serial.writeInt(_out,TroopHousing);
			B2Serial.writeInt(_out,ElixirStorage);
			B2Serial.writeInt(_out,GoldStorage);
			B2Serial.writeInt(_out,ElixirPump);
			B2Serial.writeInt(_out,GoldMine);
			B2Serial.writeInt(_out,Barrack);
			B2Serial.writeInt(_out,Cannon);
			B2Serial.writeInt(_out,Wall);
			B2Serial.writeInt(_out,ArcherTower);
			B2Serial.writeInt(_out,WizardTower);
			B2Serial.writeInt(_out,AirDefense);
			B2Serial.writeInt(_out,Mortar);
			B2Serial.writeInt(_out,AllianceCastle);
			B2Serial.writeInt(_out,Ejector);
			B2Serial.writeInt(_out,Superbomb);
			B2Serial.writeInt(_out,Mine);
			B2Serial.writeInt(_out,WorkerBuilding);
			B2Serial.writeInt(_out,Laboratory);
			B2Serial.writeInt(_out,Communicationsmast);
			B2Serial.writeInt(_out,TeslaTower);
			B2Serial.writeInt(_out,SpellForge);
			B2Serial.writeInt(_out,Bow);
			B2Serial.writeInt(_out,Halloweenbomb);
			B2Serial.writeInt(_out,Slowbomb);
			B2Serial.writeInt(_out,HeroAltarBarbarianKing);
			B2Serial.writeInt(_out,DarkElixirPump);
			B2Serial.writeInt(_out,DarkElixirStorage);
			B2Serial.writeInt(_out,HeroAltarArcherQueen);
			B2Serial.writeInt(_out,AirTrap);
			B2Serial.writeInt(_out,MegaAirTrap);
			// HeroLv is written last, and readObject reads it last.
			B2Serial.writeInt(_out,HeroLv);
		}



		/// <summary>
		/// Reads in exactly the order writeObject writes. Assigning through the setters re-encodes
		/// each value as it is stored.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			// Name sits second in the stream, between ID and AttackCost, and is the only string
			// value in the record.
			Name = B2Serial.readString(_in);
			AttackCost = B2Serial.readInt(_in);
			TroopHousing = B2Serial.readInt(_in);
			ElixirStorage = B2Serial.readInt(_in);
			GoldStorage = B2Serial.readInt(_in);
			ElixirPump = B2Serial.readInt(_in);
			GoldMine = B2Serial.readInt(_in);
			Barrack = B2Serial.readInt(_in);
			Cannon = B2Serial.readInt(_in);
			Wall = B2Serial.readInt(_in);
			ArcherTower = B2Serial.readInt(_in);
			WizardTower = B2Serial.readInt(_in);
			AirDefense = B2Serial.readInt(_in);
			Mortar = B2Serial.readInt(_in);
			AllianceCastle = B2Serial.readInt(_in);
			Ejector = B2Serial.readInt(_in);
			Superbomb = B2Serial.readInt(_in);
			Mine = B2Serial.readInt(_in);
			WorkerBuilding = B2Serial.readInt(_in);
			Laboratory = B2Serial.readInt(_in);
			Communicationsmast = B2Serial.readInt(_in);
			TeslaTower = B2Serial.readInt(_in);
			SpellForge = B2Serial.readInt(_in);
			Bow = B2Serial.readInt(_in);
			Halloweenbomb = B2Serial.readInt(_in);
			Slowbomb = B2Serial.readInt(_in);
			HeroAltarBarbarianKing = B2Serial.readInt(_in);
			DarkElixirPump = B2Serial.readInt(_in);
			DarkElixirStorage = B2Serial.readInt(_in);
			HeroAltarArcherQueen = B2Serial.readInt(_in);
			AirTrap = B2Serial.readInt(_in);
			MegaAirTrap = B2Serial.readInt(_in);
			// HeroLv is the final value read, matching its final position in writeObject.
			HeroLv = B2Serial.readInt(_in);
		}


		/// <summary>
		/// Wraps the bytes in a B2Input and hands off to the B2Input overload, which does the
		/// actual read.
		/// </summary>
		public static TownhallLevel readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Same as the byte-array overload, but the B2Input reads from the given Stream.
		/// </summary>
		public static TownhallLevel readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Creates a fresh instance and fills it from the input's current position, so the caller
		/// decides where the record starts.
		/// </summary>
		public static TownhallLevel readInstance(B2Input _in)
		{
			TownhallLevel _obj = new TownhallLevel();
			_obj.readObject(_in);
			return _obj;
		}

		/// <summary>
		/// Builds a one-line dump of every field with decoded values. It is declared with new
		/// rather than override, so it is chosen only when called through a TownhallLevel-typed
		/// reference.
		/// </summary>
		public new string ToString()
		{
			return "TownhallLevel[ID=" + ID + ", Name=" + Name + ", AttackCost=" + AttackCost + ", TroopHousing=" + TroopHousing + ", ElixirStorage=" + ElixirStorage + ", GoldStorage=" + GoldStorage + ", ElixirPump=" + ElixirPump + ", GoldMine=" + GoldMine + ", Barrack=" + Barrack + ", Cannon=" + Cannon + ", Wall=" + Wall + ", ArcherTower=" + ArcherTower + ", WizardTower=" + WizardTower + ", AirDefense=" + AirDefense + ", Mortar=" + Mortar + ", AllianceCastle=" + AllianceCastle + ", Ejector=" + Ejector + ", Superbomb=" + Superbomb + ", Mine=" + Mine + ", WorkerBuilding=" + WorkerBuilding + ", Laboratory=" + Laboratory + ", Communicationsmast=" + Communicationsmast + ", TeslaTower=" + TeslaTower + ", SpellForge=" + SpellForge + ", Bow=" + Bow + ", Halloweenbomb=" + Halloweenbomb + ", Slowbomb=" + Slowbomb + ", HeroAltarBarbarianKing=" + HeroAltarBarbarianKing + ", DarkElixirPump=" + DarkElixirPump + ", DarkElixirStorage=" + DarkElixirStorage + ", HeroAltarArcherQueen=" + HeroAltarArcherQueen + ", AirTrap=" + AirTrap + ", MegaAirTrap=" + MegaAirTrap + ", HeroLv=" + HeroLv + "]";
		}

	}
}
