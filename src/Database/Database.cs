/*
 * Defines record types that each move a fixed set of fields to and from a Toolkit B2 binary
 * stream, plus list wrappers that each hold many records of one type. A record's writeObject emits
 * its fields one by one through the B2Serial helpers, and readObject pulls them back in the same
 * order into the same members. The static readInstance overloads wrap a byte array or Stream in a
 * B2Input, build a fresh object and call readObject on it. When reading, each wrapper hands its
 * element type's shared _G instance to readList. Integer members live in private backing fields
 * only in the form EnDe.en returns, and are read back through EnDe.de.
 */
using Toolkit;
using System.Collections;


namespace Database
{

	/// <summary>
	/// Record with one int and three strings; the strings start as string.Empty, so a Faq built
	/// with new and never read holds empty text rather than null.
	/// </summary>
	public class Faq : B2Serial
	{
		/// <summary>
		/// Type number that every class in this file declares; none of the methods in this file
		/// read it.
		/// </summary>
		public const int _CID = 70390;
		/// <summary>
		/// Shared instance created when the class is initialised; Faqs.readObject passes it to
		/// readList, while readInstance always builds a new Faq instead of filling this one.
		/// </summary>
		public static Faq _G = new Faq();
		
		/// <summary>
		/// Holds the value as EnDe.en returned it, not the number given to the setter; code that
		/// reads _ID directly skips the EnDe.de step that ID applies.
		/// </summary>
		private int _ID;
		/// <summary>
		/// Setting ID to 5 stores EnDe.en(5) in _ID, and reading ID returns EnDe.de of that stored
		/// value; writeObject and readObject both go through this property, so the stream receives
		/// the getter's result and a value read from the stream passes through the setter.
		/// </summary>
		public int ID { get { return EnDe.de(_ID); } set { _ID = EnDe.en(value); } } 
		public string Name = string.Empty;
		public string TID = string.Empty;
		public string InfoTID = string.Empty;


		/// <summary>
		/// Writes ID, Name, TID and InfoTID in that order; the helper calls carry no field names,
		/// so readObject must consume the same types in the same sequence or every later field
		/// lands in the wrong member.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, TID);
			writeString(_out, InfoTID);
		}

		/// <summary>
		/// Mirrors writeObject field for field; adding, removing or reordering a field here without
		/// the same edit there shifts the stream and corrupts the rest of the read.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Name = readString(_in);
			TID = readString(_in);
			InfoTID = readString(_in);
		}
		
		/// <summary>
		/// Wraps the bytes in a new B2Input and defers to the B2Input overload, so all three entry
		/// points share one construction path.
		/// </summary>
		public static Faq readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		/// <summary>
		/// Stream counterpart of the byte-array overload; it also ends in the B2Input overload
		/// below.
		/// </summary>
		public static Faq readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		/// <summary>
		/// Builds a fresh Faq and fills it from _in; an exception thrown inside readObject
		/// propagates to the caller, and the partly filled object is never returned.
		/// </summary>
		public static Faq readInstance(Toolkit.B2Input _in)
		{
			Faq t = new Faq();
			t.readObject(_in);
			return t;
		}
		
		/// <summary>
		/// Declared without override, so it runs only when called through a Faq-typed reference;
		/// through an object reference the inherited ToString is used. For ID 3, Name "a" and empty
		/// TID and InfoTID it yields "Faq[ID=3, Name=a, TID=, InfoTID=]".
		/// </summary>
		public string ToString () 
		{ 
			return "Faq[ID="+ID+", "+"Name="+Name+", "+"TID="+TID+", "+"InfoTID="+InfoTID+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// Container whose only state is an ArrayList of records, written and read as one list.
	/// </summary>
	public class Faqs : B2Serial
	{
		public const int _CID = 2182205;
		public static Faqs _G = new Faqs();
		
		/// <summary>
		/// Stays null until readObject runs or a caller assigns it; as a non-generic ArrayList it
		/// holds its elements as object.
		/// </summary>
		public ArrayList datas;

		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			// Replaces the whole list rather than appending to it, and passes Faq._G as readList's
			// second argument.
			datas = readList (_in, Faq._G);
		}
		
		public static Faqs readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static Faqs readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		public static Faqs readInstance(Toolkit.B2Input _in)
		{
			Faqs t = new Faqs();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			// Concatenating an ArrayList uses ArrayList.ToString, which gives the collection's
			// type name rather than its elements; a null datas becomes an empty string, giving
			// "Faqs[datas=]".
			return "Faqs[datas="+datas+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// Eight-field record whose three int members (ID, NumberValue and NumberArray) use EnDe-backed
	/// properties, while Name, NameCn, TextValue and StringArray are plain strings that start
	/// empty.
	/// </summary>
	public class Global : B2Serial
	{
		public const int _CID = 2135814083;
		public static Global _G = new Global();
		
		private int _ID;
		public int ID { get { return EnDe.de(_ID); } set { _ID = EnDe.en(value); } } 
		public string Name = string.Empty;
		public string NameCn = string.Empty;
		private int _NumberValue;
		public int NumberValue { get { return EnDe.de(_NumberValue); } set { _NumberValue = EnDe.en(value); } } 
		/// <summary>
		/// Plain field with no EnDe step, unlike the ints; it is false until set or read.
		/// </summary>
		public bool BooleanValue;
		public string TextValue = string.Empty;
		private int _NumberArray;
		public int NumberArray { get { return EnDe.de(_NumberArray); } set { _NumberArray = EnDe.en(value); } } 
		public string StringArray = string.Empty;


		/// <summary>
		/// This order is the stream layout: int, string, string, int, bool, string, int, string.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, NameCn);
			writeInt(_out, NumberValue);
			writeBool(_out, BooleanValue);
			writeString(_out, TextValue);
			writeInt(_out, NumberArray);
			writeString(_out, StringArray);
		}

		/// <summary>
		/// Reads the same type pattern as writeObject; a readBool where an int was written, or the
		/// reverse, would throw off everything read after it.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Name = readString(_in);
			NameCn = readString(_in);
			NumberValue = readInt(_in);
			BooleanValue = readBool(_in);
			TextValue = readString(_in);
			NumberArray = readInt(_in);
			StringArray = readString(_in);
		}
		
		public static Global readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static Global readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		/// <summary>
		/// Same construction path as Faq.readInstance: new object, readObject, return.
		/// </summary>
		public static Global readInstance(Toolkit.B2Input _in)
		{
			Global t = new Global();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			return "Global[ID="+ID+", "+"Name="+Name+", "+"NameCn="+NameCn+", "+"NumberValue="+NumberValue+", "+"BooleanValue="+BooleanValue+", "+"TextValue="+TextValue+", "+"NumberArray="+NumberArray+", "+"StringArray="+StringArray+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// List wrapper for Global records, built the same way as Faqs.
	/// </summary>
	public class Globals : B2Serial
	{
		public const int _CID = 1785727248;
		public static Globals _G = new Globals();
		
		public ArrayList datas;

		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			// Global._G goes to readList here, in the role Faq._G plays in Faqs.
			datas = readList (_in, Global._G);
		}
		
		public static Globals readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static Globals readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		public static Globals readInstance(Toolkit.B2Input _in)
		{
			Globals t = new Globals();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			return "Globals[datas="+datas+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// Nine-field record in which ID, LV, GID and the two XIAOGUO values with their _num companions
	/// are ints behind EnDe properties, while TID and InfoTID are strings.
	/// </summary>
	public class God : B2Serial
	{
		public const int _CID = 71772;
		public static God _G = new God();
		
		private int _ID;
		public int ID { get { return EnDe.de(_ID); } set { _ID = EnDe.en(value); } } 
		private int _LV;
		public int LV { get { return EnDe.de(_LV); } set { _LV = EnDe.en(value); } } 
		private int _GID;
		public int GID { get { return EnDe.de(_GID); } set { _GID = EnDe.en(value); } } 
		public string TID = string.Empty;
		public string InfoTID = string.Empty;
		private int _XIAOGUO1;
		public int XIAOGUO1 { get { return EnDe.de(_XIAOGUO1); } set { _XIAOGUO1 = EnDe.en(value); } } 
		private int _XIAOGUO1_num;
		public int XIAOGUO1_num { get { return EnDe.de(_XIAOGUO1_num); } set { _XIAOGUO1_num = EnDe.en(value); } } 
		private int _XIAOGUO2;
		public int XIAOGUO2 { get { return EnDe.de(_XIAOGUO2); } set { _XIAOGUO2 = EnDe.en(value); } } 
		private int _XIAOGUO2_num;
		public int XIAOGUO2_num { get { return EnDe.de(_XIAOGUO2_num); } set { _XIAOGUO2_num = EnDe.en(value); } } 


		/// <summary>
		/// Layout is three ints, two strings, then four ints, with each XIAOGUO value written
		/// directly before its _num partner.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeInt(_out, LV);
			writeInt(_out, GID);
			writeString(_out, TID);
			writeString(_out, InfoTID);
			writeInt(_out, XIAOGUO1);
			writeInt(_out, XIAOGUO1_num);
			writeInt(_out, XIAOGUO2);
			writeInt(_out, XIAOGUO2_num);
		}

		/// <summary>
		/// Same order as writeObject; swapping the XIAOGUO1 and XIAOGUO2 blocks in only one method
		/// would silently exchange their values, because all four are ints and the stream holds
		/// nothing that tells them apart.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			LV = readInt(_in);
			GID = readInt(_in);
			TID = readString(_in);
			InfoTID = readString(_in);
			XIAOGUO1 = readInt(_in);
			XIAOGUO1_num = readInt(_in);
			XIAOGUO2 = readInt(_in);
			XIAOGUO2_num = readInt(_in);
		}
		
		public static God readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static God readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		public static God readInstance(Toolkit.B2Input _in)
		{
			God t = new God();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			return "God[ID="+ID+", "+"LV="+LV+", "+"GID="+GID+", "+"TID="+TID+", "+"InfoTID="+InfoTID+", "+"XIAOGUO1="+XIAOGUO1+", "+"XIAOGUO1_num="+XIAOGUO1_num+", "+"XIAOGUO2="+XIAOGUO2+", "+"XIAOGUO2_num="+XIAOGUO2_num+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// List wrapper for God records, filled by readList with God._G.
	/// </summary>
	public class Gods : B2Serial
	{
		public const int _CID = 2225047;
		public static Gods _G = new Gods();
		
		public ArrayList datas;

		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = readList (_in, God._G);
		}
		
		public static Gods readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static Gods readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		public static Gods readInstance(Toolkit.B2Input _in)
		{
			Gods t = new Gods();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			return "Gods[datas="+datas+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// Three-int record with every member behind an EnDe property.
	/// </summary>
	public class GoldenCupCount : B2Serial
	{
		/// <summary>
		/// Unlike the other type numbers here, this one is negative; it is stored as written.
		/// </summary>
		public const int _CID = -1373199942;
		public static GoldenCupCount _G = new GoldenCupCount();
		
		private int _ID;
		public int ID { get { return EnDe.de(_ID); } set { _ID = EnDe.en(value); } } 
		private int _Win;
		public int Win { get { return EnDe.de(_Win); } set { _Win = EnDe.en(value); } } 
		/// <summary>
		/// Lower-case member name used as it stands; it is the third value in both the write and
		/// read order.
		/// </summary>
		private int _lose;
		public int lose { get { return EnDe.de(_lose); } set { _lose = EnDe.en(value); } } 


		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeInt(_out, Win);
			writeInt(_out, lose);
		}

		/// <summary>
		/// Reads the three ints in write order; since all share a type, reordering them in one
		/// method still compiles and runs but swaps Win and lose.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Win = readInt(_in);
			lose = readInt(_in);
		}
		
		public static GoldenCupCount readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static GoldenCupCount readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		public static GoldenCupCount readInstance(Toolkit.B2Input _in)
		{
			GoldenCupCount t = new GoldenCupCount();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			return "GoldenCupCount[ID="+ID+", "+"Win="+Win+", "+"lose="+lose+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// List wrapper like the others, but its list field is named counts rather than datas.
	/// </summary>
	public class GoldenCupCounts : B2Serial
	{
		public const int _CID = 380474873;
		public static GoldenCupCounts _G = new GoldenCupCounts();
		
		/// <summary>
		/// Null until readObject runs or a caller assigns it.
		/// </summary>
		public ArrayList counts;

		public override void writeObject(B2Output _out)
		{
			writeList(_out, counts);
		}

		public override void readObject(B2Input _in)
		{
			// Fills counts through readList, passing GoldenCupCount._G.
			counts = readList (_in, GoldenCupCount._G);
		}
		
		public static GoldenCupCounts readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static GoldenCupCounts readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		public static GoldenCupCounts readInstance(Toolkit.B2Input _in)
		{
			GoldenCupCounts t = new GoldenCupCounts();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			return "GoldenCupCounts[counts="+counts+"]";
		}
	}
}

namespace Database
{

	/// <summary>
	/// Largest record here, with 38 fields: 19 ints behind EnDe properties, 16 strings starting
	/// empty and 3 bools.
	/// </summary>
	public class Hero : B2Serial
	{
		public const int _CID = 2245658;
		public static Hero _G = new Hero();
		
		private int _ID;
		public int ID { get { return EnDe.de(_ID); } set { _ID = EnDe.en(value); } } 
		public string Name = string.Empty;
		public string TID = string.Empty;
		private int _GID;
		public int GID { get { return EnDe.de(_GID); } set { _GID = EnDe.en(value); } } 
		private int _LV;
		public int LV { get { return EnDe.de(_LV); } set { _LV = EnDe.en(value); } } 
		public string InfoTID = string.Empty;
		public string SWF = string.Empty;
		private int _Speed;
		public int Speed { get { return EnDe.de(_Speed); } set { _Speed = EnDe.en(value); } } 
		private int _Hitpoints;
		public int Hitpoints { get { return EnDe.de(_Hitpoints); } set { _Hitpoints = EnDe.en(value); } } 
		private int _UpgradeExperience;
		public int UpgradeExperience { get { return EnDe.de(_UpgradeExperience); } set { _UpgradeExperience = EnDe.en(value); } } 
		private int _RequiredTownHallLevel;
		public int RequiredTownHallLevel { get { return EnDe.de(_RequiredTownHallLevel); } set { _RequiredTownHallLevel = EnDe.en(value); } } 
		private int _AttackRange;
		public int AttackRange { get { return EnDe.de(_AttackRange); } set { _AttackRange = EnDe.en(value); } } 
		private int _AttackSpeed;
		public int AttackSpeed { get { return EnDe.de(_AttackSpeed); } set { _AttackSpeed = EnDe.en(value); } } 
		private int _Damage;
		public int Damage { get { return EnDe.de(_Damage); } set { _Damage = EnDe.en(value); } } 
		private int _PreferedTargetDamageMod;
		public int PreferedTargetDamageMod { get { return EnDe.de(_PreferedTargetDamageMod); } set { _PreferedTargetDamageMod = EnDe.en(value); } } 
		private int _DamageRadius;
		public int DamageRadius { get { return EnDe.de(_DamageRadius); } set { _DamageRadius = EnDe.en(value); } } 
		public string IconSWF = string.Empty;
		public string IconExportName = string.Empty;
		public string BigPicture = string.Empty;
		public string Projectile = string.Empty;
		public string PreferedTargetBuilding = string.Empty;
		public string DeployEffect = string.Empty;
		public string AttackEffect = string.Empty;
		public string HitEffect = string.Empty;
		public bool IsFlying;
		public bool AirTargets;
		public bool GroundTargets;
		private int _AttackCount;
		public int AttackCount { get { return EnDe.de(_AttackCount); } set { _AttackCount = EnDe.en(value); } } 
		public string DieEffect = string.Empty;
		public string Animation = string.Empty;
		private int _MaxSearchRadiusForDefender;
		public int MaxSearchRadiusForDefender { get { return EnDe.de(_MaxSearchRadiusForDefender); } set { _MaxSearchRadiusForDefender = EnDe.en(value); } } 
		private int _HousingSpace;
		public int HousingSpace { get { return EnDe.de(_HousingSpace); } set { _HousingSpace = EnDe.en(value); } } 
		private int _RegenerationTimeMinutes;
		public int RegenerationTimeMinutes { get { return EnDe.de(_RegenerationTimeMinutes); } set { _RegenerationTimeMinutes = EnDe.en(value); } } 
		public string CelebrateEffect = string.Empty;
		private int _PatrolRadius;
		public int PatrolRadius { get { return EnDe.de(_PatrolRadius); } set { _PatrolRadius = EnDe.en(value); } } 
		private int _HeroSkills;
		public int HeroSkills { get { return EnDe.de(_HeroSkills); } set { _HeroSkills = EnDe.en(value); } } 
		private int _HeroCost;
		public int HeroCost { get { return EnDe.de(_HeroCost); } set { _HeroCost = EnDe.en(value); } } 
		public string Icon = string.Empty;


		/// <summary>
		/// Writes all 38 values; GID comes before LV here, the reverse of the order God uses, so
		/// copying a block between the two types needs care.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, TID);
			writeInt(_out, GID);
			writeInt(_out, LV);
			writeString(_out, InfoTID);
			writeString(_out, SWF);
			writeInt(_out, Speed);
			writeInt(_out, Hitpoints);
			writeInt(_out, UpgradeExperience);
			writeInt(_out, RequiredTownHallLevel);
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
			writeInt(_out, RegenerationTimeMinutes);
			writeString(_out, CelebrateEffect);
			writeInt(_out, PatrolRadius);
			writeInt(_out, HeroSkills);
			writeInt(_out, HeroCost);
			writeString(_out, Icon);
		}

		/// <summary>
		/// Must match writeObject entry for entry; with ints, strings and bools interleaved, the
		/// safest change edits both methods at the same position.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Name = readString(_in);
			TID = readString(_in);
			GID = readInt(_in);
			LV = readInt(_in);
			InfoTID = readString(_in);
			SWF = readString(_in);
			Speed = readInt(_in);
			Hitpoints = readInt(_in);
			UpgradeExperience = readInt(_in);
			RequiredTownHallLevel = readInt(_in);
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
			// The three bools sit together between HitEffect and AttackCount in both methods; they
			// bypass EnDe and are false until read.
			IsFlying = readBool(_in);
			AirTargets = readBool(_in);
			GroundTargets = readBool(_in);
			AttackCount = readInt(_in);
			DieEffect = readString(_in);
			Animation = readString(_in);
			MaxSearchRadiusForDefender = readInt(_in);
			HousingSpace = readInt(_in);
			RegenerationTimeMinutes = readInt(_in);
			CelebrateEffect = readString(_in);
			PatrolRadius = readInt(_in);
			HeroSkills = readInt(_in);
			HeroCost = readInt(_in);
			Icon = readString(_in);
		}
		
		public static Hero readInstance(byte[] _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}

		public static Hero readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		
		/// <summary>
		/// Builds a new Hero on every call, so repeated reads from one B2Input yield separate
		/// objects, each taking the next Hero's fields from _in.
		/// </summary>
		public static Hero readInstance(Toolkit.B2Input _in)
		{
			Hero t = new Hero();
			t.readObject(_in);
			return t;
		}
		
		public string ToString () 
		{ 
			// Each int property read here runs EnDe.de again, so building this string makes one
			// decode call for each of the 19 int fields.
			return "Hero[ID="+ID+", "+"Name="+Name+", "+"TID="+TID+", "+"GID="+GID+", "+"LV="+LV+", "+"InfoTID="+InfoTID+", "+"SWF="+SWF+", "+"Speed="+Speed+", "+"Hitpoints="+Hitpoints+", "+"UpgradeExperience="+UpgradeExperience+", "+"RequiredTownHallLevel="+RequiredTownHallLevel+", "+"AttackRange="+AttackRange+", "+"AttackSpeed="+AttackSpeed+", "+"Damage="+Damage+", "+"PreferedTargetDamageMod="+PreferedTargetDamageMod+", "+"DamageRadius="+DamageRadius+", "+"IconSWF="+IconSWF+", "+"IconExportName="+IconExportName+", "+"BigPicture="+BigPicture+", "+"Projectile="+Projectile+", "+"PreferedTargetBuilding="+PreferedTargetBuilding+", "+"DeployEffect="+DeployEffect+", "+"AttackEffect="+AttackEffect+", "+"HitEffect="+HitEffect+", "+"IsFlying="+IsFlying+", "+"AirTargets="+AirTargets+", "+"GroundTargets="+GroundTargets+", "+"AttackCount="+AttackCount+", "+"DieEffect="+DieEffect+", "+"Animation="+Animation+", "+"MaxSearchRadiusForDefender="+MaxSearchRadiusForDefender+", "+"HousingSpace="+HousingSpace+", "+"RegenerationTimeMinutes="+RegenerationTimeMinutes+", "+"CelebrateEffect="+CelebrateEffect+", "+"PatrolRadius="+PatrolRadius+", "+"HeroSkills="+HeroSkills+", "+"HeroCost="+HeroCost+", "+"Icon="+Icon+"]";
		}
	}
}
