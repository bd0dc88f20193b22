/*
 * Defines record types for a data store, each a Toolkit.B2Serial subclass that writes and reads
 * its fields in one fixed order through B2Output and B2Input. The types come in pairs: a class for
 * a single entry and a plural class whose datas list is read with readList, given the entry
 * class's shared _G instance. Integer fields sit in private backing fields that pass through
 * Toolkit.EnDe.en on set and EnDe.de on get. GBean gathers class identifiers in one set, and its
 * first ten entries equal the _CID constants declared below, in the same order.
 */
using System;
using System.Collections;
using Toolkit;
namespace Database
{
	/// <summary>
	/// Holds only static members; the public constructor does nothing.
	/// </summary>
	public class GBean
	{
		public GBean()
		{
		}
		
		
		/// <summary>
		/// Built once, when the class is first used, by chaining Add calls on a fresh set. The
		/// first ten values are, in order, the _CID constants of Achievement, Achievements,
		/// AllianceBadge, AllianceBadges, AlliancePortal, AlliancePortals, Animation, Animations,
		/// BillingPackage and BillingPackages. A new record type needs its _CID added here for
		/// withIn to accept it.
		/// </summary>
		public static Toolkit.NewSet CMD = Toolkit.NewSet.create().Add(
			-879479025).Add(
			-1494045884).Add(
			-961372788).Add(
			262214759).Add(
			676381603).Add(
			-507006672).Add(
			-1172489372).Add(
			-1987432049).Add(
			76989803).Add(
			-1908283288).Add(
			-1366001964).Add(
			-704546335).Add(
			-366099790).Add(
			603612191).Add(
			-726803703).Add(
			-1056078198).Add(
			2026542873).Add(
			-1601680262).Add(
			2126029).Add(
			65907014).Add(
			2072749489).Add(
			-169275166).Add(
			1107057690).Add(
			-40949863).Add(
			70390).Add(
			2182205).Add(
			2135814083).Add(
			1785727248).Add(
			71772).Add(
			2225047).Add(
			-1373199942).Add(
			380474873).Add(
			2245658).Add(
			-3533225).Add(
			-109529860).Add(
			69615499).Add(
			-2136886712).Add(
			69615513).Add(
			2249383).Add(
			69730988).Add(
			-1364000922).Add(
			665644493).Add(
			-2013595014).Add(
			2003064121).Add(
			-1560864404).Add(
			-1142156153).Add(
			-778965474).Add(
			1621874197).Add(
			78529).Add(
			2434514).Add(
			426579631).Add(
			339066788).Add(
			1902664168).Add(
			-1146952821).Add(
			23504393).Add(
			728636298).Add(
			78389966).Add(
			-1864878235).Add(
			-419552336).Add(
			-121220413).Add(
			-276420562).Add(
			-220186777).Add(
			1764144620).Add(
			20897285).Add(
			-1819473015).Add(
			-569088502).Add(
			80089352).Add(
			-1812197269).Add(
			2603341).Add(
			80703686).Add(
			1825353817).Add(
			751393594).Add(
			2615117).Add(
			81068742);
		/// <summary>
		/// Gets its answer by asking CMD whether it contains the tag. For example,
		/// withIn(-879479025) is checked against the same number as Achievement._CID, which sits
		/// first in CMD.
		/// </summary>
		public static bool withIn(int tag)
		{
			return CMD.Contains(tag);
		}
	}
	/// <summary>
	/// One achievement entry. The five integers go through EnDe in their properties, while the five
	/// strings are public fields that start as string.Empty.
	/// </summary>
	public class Achievement : Toolkit.B2Serial
	{
		/// <summary>
		/// The same number appears as the first entry of GBean.CMD, so changing it here without
		/// changing it there makes withIn reject this class's tag.
		/// </summary>
		public const int _CID = -879479025;
		
		/// <summary>
		/// Backing fields hold the EnDe.en form of a value. Because they start at 0, a getter
		/// called before any set returns EnDe.de(0), not the 0 in the initializer.
		/// </summary>
		private int _ID = 0;
		private int _ActionCount = 0;
		private int _Action = 0;
		private int _ExpReward = 0;
		private int _DiamondReward = 0;
		public string NextID = string.Empty;
		public string TID = string.Empty;
		public string ActionData = string.Empty;
		public string IconSWF = string.Empty;
		public string IconExportName = string.Empty;
		public Achievement()
		{
		}
		
		
		/// <summary>
		/// A shared instance, created once per class. Achievements.readObject hands it to readList
		/// for the entries of its list.
		/// </summary>
		public static Achievement _G = new Achievement();
		/// <summary>
		/// Each integer property below follows the same pattern: set stores EnDe.en(value) and get
		/// returns EnDe.de of the stored field. Code inside the class should go through the
		/// property, since the raw field is not the caller's number.
		/// </summary>
		public int ID
		{
			get
			{
				return Toolkit.EnDe.de(_ID);
			}
			set
			{
				this._ID = Toolkit.EnDe.en(value);
			}
		}
		public int ActionCount
		{
			get
			{
				return Toolkit.EnDe.de(_ActionCount);
			}
			set
			{
				this._ActionCount = Toolkit.EnDe.en(value);
			}
		}
		public int Action
		{
			get
			{
				return Toolkit.EnDe.de(_Action);
			}
			set
			{
				this._Action = Toolkit.EnDe.en(value);
			}
		}
		public int ExpReward
		{
			get
			{
				return Toolkit.EnDe.de(_ExpReward);
			}
			set
			{
				this._ExpReward = Toolkit.EnDe.en(value);
			}
		}
		public int DiamondReward
		{
			get
			{
				return Toolkit.EnDe.de(_DiamondReward);
			}
			set
			{
				this._DiamondReward = Toolkit.EnDe.en(value);
			}
		}
		/// <summary>
		/// The field order here is the wire format: ID, NextID, TID, ActionCount, Action,
		/// ActionData, ExpReward, DiamondReward, IconSWF, IconExportName. Integers are written
		/// through their getters, so the decoded value goes out, not the backing field.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeInt(_out,ID);
			Toolkit.B2Serial.writeString(_out,NextID);
			Toolkit.B2Serial.writeString(_out,TID);
			Toolkit.B2Serial.writeInt(_out,ActionCount);
			Toolkit.B2Serial.writeInt(_out,Action);
			Toolkit.B2Serial.writeString(_out,ActionData);
			Toolkit.B2Serial.writeInt(_out,ExpReward);
			Toolkit.B2Serial.writeInt(_out,DiamondReward);
			Toolkit.B2Serial.writeString(_out,IconSWF);
			Toolkit.B2Serial.writeString(_out,IconExportName);
		}

		/// <summary>
		/// Must read in exactly the order writeObject writes. Swapping two reads, or reading an int
		/// where a string was written, shifts every later field. Each int goes through its setter,
		/// so it is encoded again on arrival.
		/// </summary>
		public override void readObject(Toolkit.B2Input _in)
		{
			ID=Toolkit.B2Serial.readInt(_in);
			NextID=Toolkit.B2Serial.readString(_in);
			TID=Toolkit.B2Serial.readString(_in);
			ActionCount=Toolkit.B2Serial.readInt(_in);
			Action=Toolkit.B2Serial.readInt(_in);
			ActionData=Toolkit.B2Serial.readString(_in);
			ExpReward=Toolkit.B2Serial.readInt(_in);
			DiamondReward=Toolkit.B2Serial.readInt(_in);
			IconSWF=Toolkit.B2Serial.readString(_in);
			IconExportName=Toolkit.B2Serial.readString(_in);
		}
		
		#region static
		/// <summary>
		/// The byte-array and stream overloads only wrap their source in a B2Input and hand off to
		/// the B2Input overload.
		/// </summary>
		public static Achievement readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Achievement readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		/// <summary>
		/// Builds a fresh object each time rather than filling _G, so callers never share the
		/// result.
		/// </summary>
		public static Achievement readInstance(Toolkit.B2Input _in)
		{
			Achievement o = new Achievement();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		/// <summary>
		/// Reads each integer through its property, so the text shows decoded values.
		/// </summary>
		public override string ToString()
		{
			return "Achievement[ID=" + ID +", NextID=" + NextID +", TID=" + TID +", ActionCount=" + ActionCount +", Action=" + Action +", ActionData=" + ActionData +", ExpReward=" + ExpReward +", DiamondReward=" + DiamondReward +", IconSWF=" + IconSWF +", IconExportName=" + IconExportName + "]";
		}
		
	}
	/// <summary>
	/// A list of Achievement entries whose only state is datas.
	/// </summary>
	public class Achievements : Toolkit.B2Serial
	{
		public const int _CID = -1494045884;
		/// <summary>
		/// Stays null until readObject runs or a caller assigns it.
		/// </summary>
		public System.Collections.ArrayList datas;
		
		
		public Achievements(){
		}
		
		
		public static Achievements _G = new Achievements();
		
		/// <summary>
		/// The whole record is a single list, passed to writeList as it stands.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeList(_out, datas);
		}

		/// <summary>
		/// Replaces datas with a new list rather than appending to the old one.
		/// </summary>
		public override void readObject(Toolkit.B2Input _in)
		{
			datas = Toolkit.B2Serial.readList(_in,Achievement._G);
		}
		#region static
		public static Achievements readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Achievements readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Achievements readInstance(Toolkit.B2Input _in)
		{
			Achievements o = new Achievements();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		/// <summary>
		/// Because ArrayList does not override ToString, this prints the list's type name, not its
		/// entries; a null datas prints as nothing after the equals sign.
		/// </summary>
		public override string ToString()
		{
			return "Achievements[datas=" + datas + "]";
		}
		
	}
	/// <summary>
	/// One alliance badge entry, with an encoded ID and three plain string fields.
	/// </summary>
	public class AllianceBadge : Toolkit.B2Serial
	{
		public const int _CID = -961372788;
		
		private int _ID = 0;
		public string Name = string.Empty;
		public string IconSWF = string.Empty;
		public string IconExportName = string.Empty;
		public AllianceBadge()
		{
		}
		
		
		public static AllianceBadge _G = new AllianceBadge();
		public int ID
		{
			get
			{
				return Toolkit.EnDe.de(_ID);
			}
			set
			{
				this._ID = Toolkit.EnDe.en(value);
			}
		}
		/// <summary>
		/// The wire order is ID, Name, IconSWF, IconExportName. readObject below follows the same
		/// order.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeInt(_out,ID);
			Toolkit.B2Serial.writeString(_out,Name);
			Toolkit.B2Serial.writeString(_out,IconSWF);
			Toolkit.B2Serial.writeString(_out,IconExportName);
		}

		/// <summary>
		/// The integer goes through the ID setter, so it is encoded on arrival; the strings are
		/// stored as read.
		/// </summary>
		public override void readObject(Toolkit.B2Input _in)
		{
			ID=Toolkit.B2Serial.readInt(_in);
			Name=Toolkit.B2Serial.readString(_in);
			IconSWF=Toolkit.B2Serial.readString(_in);
			IconExportName=Toolkit.B2Serial.readString(_in);
		}
		
		#region static
		public static AllianceBadge readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AllianceBadge readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AllianceBadge readInstance(Toolkit.B2Input _in)
		{
			AllianceBadge o = new AllianceBadge();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		/// <summary>
		/// ID is read through its getter, so the text shows the decoded number.
		/// </summary>
		public override string ToString()
		{
			return "AllianceBadge[ID=" + ID +", Name=" + Name +", IconSWF=" + IconSWF +", IconExportName=" + IconExportName + "]";
		}
		
	}
	/// <summary>
	/// A list of AllianceBadge entries; like Achievements, it holds only datas.
	/// </summary>
	public class AllianceBadges : Toolkit.B2Serial
	{
		public const int _CID = 262214759;
		public System.Collections.ArrayList datas;
		
		
		public AllianceBadges(){
		}
		
		
		public static AllianceBadges _G = new AllianceBadges();
		
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeList(_out, datas);
		}

		public override void readObject(Toolkit.B2Input _in)
		{
			// Passes AllianceBadge._G, the shared instance of the entry class, so readList reads
			// badge entries.
			datas = Toolkit.B2Serial.readList(_in,AllianceBadge._G);
		}
		#region static
		public static AllianceBadges readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AllianceBadges readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AllianceBadges readInstance(Toolkit.B2Input _in)
		{
			AllianceBadges o = new AllianceBadges();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		/// <summary>
		/// Prints the ArrayList type name, not the badges, for the same reason as in Achievements.
		/// </summary>
		public override string ToString()
		{
			return "AllianceBadges[datas=" + datas + "]";
		}
		
	}
	/// <summary>
	/// One alliance portal entry: an encoded ID, four strings, then an encoded width and height.
	/// </summary>
	public class AlliancePortal : Toolkit.B2Serial
	{
		public const int _CID = 676381603;
		
		private int _ID = 0;
		public string Name = string.Empty;
		public string TID = string.Empty;
		public string SWF = string.Empty;
		public string ExportName = string.Empty;
		/// <summary>
		/// Width and Height are encoded like ID, and their zero initializers have the same effect
		/// on an unset getter.
		/// </summary>
		private int _Width = 0;
		private int _Height = 0;
		public AlliancePortal()
		{
		}
		
		
		public static AlliancePortal _G = new AlliancePortal();
		public int ID
		{
			get
			{
				return Toolkit.EnDe.de(_ID);
			}
			set
			{
				this._ID = Toolkit.EnDe.en(value);
			}
		}
		public int Width
		{
			get
			{
				return Toolkit.EnDe.de(_Width);
			}
			set
			{
				this._Width = Toolkit.EnDe.en(value);
			}
		}
		public int Height
		{
			get
			{
				return Toolkit.EnDe.de(_Height);
			}
			set
			{
				this._Height = Toolkit.EnDe.en(value);
			}
		}
		/// <summary>
		/// The two dimensions go last, after the four strings, and readObject below reads them last
		/// as well.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeInt(_out,ID);
			Toolkit.B2Serial.writeString(_out,Name);
			Toolkit.B2Serial.writeString(_out,TID);
			Toolkit.B2Serial.writeString(_out,SWF);
			Toolkit.B2Serial.writeString(_out,ExportName);
			Toolkit.B2Serial.writeInt(_out,Width);
			Toolkit.B2Serial.writeInt(_out,Height);
		}

		/// <summary>
		/// Reads Width before Height, in the same order they were written, so the two are not
		/// swapped.
		/// </summary>
		public override void readObject(Toolkit.B2Input _in)
		{
			ID=Toolkit.B2Serial.readInt(_in);
			Name=Toolkit.B2Serial.readString(_in);
			TID=Toolkit.B2Serial.readString(_in);
			SWF=Toolkit.B2Serial.readString(_in);
			ExportName=Toolkit.B2Serial.readString(_in);
			Width=Toolkit.B2Serial.readInt(_in);
			Height=Toolkit.B2Serial.readInt(_in);
		}
		
		#region static
		public static AlliancePortal readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AlliancePortal readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AlliancePortal readInstance(Toolkit.B2Input _in)
		{
			AlliancePortal o = new AlliancePortal();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		public override string ToString()
		{
			return "AlliancePortal[ID=" + ID +", Name=" + Name +", TID=" + TID +", SWF=" + SWF +", ExportName=" + ExportName +", Width=" + Width +", Height=" + Height + "]";
		}
		
	}
	/// <summary>
	/// A list of AlliancePortal entries, read and written as one list.
	/// </summary>
	public class AlliancePortals : Toolkit.B2Serial
	{
		public const int _CID = -507006672;
		public System.Collections.ArrayList datas;
		
		
		public AlliancePortals(){
		}
		
		
		public static AlliancePortals _G = new AlliancePortals();
		
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeList(_out, datas);
		}

		public override void readObject(Toolkit.B2Input _in)
		{
			// Each call replaces datas with a fresh list, read using AlliancePortal._G.
			datas = Toolkit.B2Serial.readList(_in,AlliancePortal._G);
		}
		#region static
		public static AlliancePortals readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AlliancePortals readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static AlliancePortals readInstance(Toolkit.B2Input _in)
		{
			AlliancePortals o = new AlliancePortals();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		public override string ToString()
		{
			return "AlliancePortals[datas=" + datas + "]";
		}
		
	}
	/// <summary>
	/// One animation entry, mixing encoded integers, strings and two plain bools.
	/// </summary>
	public class Animation : Toolkit.B2Serial
	{
		public const int _CID = -1172489372;
		
		private int _ID = 0;
		public string TID = string.Empty;
		public string Name = string.Empty;
		/// <summary>
		/// The bools are public fields with no EnDe step, unlike the integer properties.
		/// </summary>
		public bool HasDirections = false;
		private int _VariationWeight = 0;
		private int _ActionFrame = 0;
		public string ExportName = string.Empty;
		public bool Looping = false;
		public Animation()
		{
		}
		
		
		public static Animation _G = new Animation();
		public int ID
		{
			get
			{
				return Toolkit.EnDe.de(_ID);
			}
			set
			{
				this._ID = Toolkit.EnDe.en(value);
			}
		}
		public int VariationWeight
		{
			get
			{
				return Toolkit.EnDe.de(_VariationWeight);
			}
			set
			{
				this._VariationWeight = Toolkit.EnDe.en(value);
			}
		}
		public int ActionFrame
		{
			get
			{
				return Toolkit.EnDe.de(_ActionFrame);
			}
			set
			{
				this._ActionFrame = Toolkit.EnDe.en(value);
			}
		}
		/// <summary>
		/// The wire order is ID, TID, Name, HasDirections, VariationWeight, ActionFrame,
		/// ExportName, Looping. Note that TID comes before Name here, the reverse of the portal and
		/// billing types, so each class's readObject must follow its own order.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeInt(_out,ID);
			Toolkit.B2Serial.writeString(_out,TID);
			Toolkit.B2Serial.writeString(_out,Name);
			// Bools go through writeBool, not writeInt, and readObject must use readBool at the
			// same place.
			Toolkit.B2Serial.writeBool(_out,HasDirections);
			Toolkit.B2Serial.writeInt(_out,VariationWeight);
			Toolkit.B2Serial.writeInt(_out,ActionFrame);
			Toolkit.B2Serial.writeString(_out,ExportName);
			Toolkit.B2Serial.writeBool(_out,Looping);
		}

		/// <summary>
		/// Mirrors writeObject exactly. Moving Looping ahead of ExportName, for example, would make
		/// ExportName be read where the bool was written.
		/// </summary>
		public override void readObject(Toolkit.B2Input _in)
		{
			ID=Toolkit.B2Serial.readInt(_in);
			TID=Toolkit.B2Serial.readString(_in);
			Name=Toolkit.B2Serial.readString(_in);
			HasDirections=Toolkit.B2Serial.readBool(_in);
			VariationWeight=Toolkit.B2Serial.readInt(_in);
			ActionFrame=Toolkit.B2Serial.readInt(_in);
			ExportName=Toolkit.B2Serial.readString(_in);
			Looping=Toolkit.B2Serial.readBool(_in);
		}
		
		#region static
		public static Animation readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Animation readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Animation readInstance(Toolkit.B2Input _in)
		{
			Animation o = new Animation();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		/// <summary>
		/// Bools are joined into the text through their own ToString, giving True or False.
		/// </summary>
		public override string ToString()
		{
			return "Animation[ID=" + ID +", TID=" + TID +", Name=" + Name +", HasDirections=" + HasDirections +", VariationWeight=" + VariationWeight +", ActionFrame=" + ActionFrame +", ExportName=" + ExportName +", Looping=" + Looping + "]";
		}
		
	}
	/// <summary>
	/// A list of Animation entries, with datas as its only state.
	/// </summary>
	public class Animations : Toolkit.B2Serial
	{
		public const int _CID = -1987432049;
		public System.Collections.ArrayList datas;
		
		
		public Animations(){
		}
		
		
		public static Animations _G = new Animations();
		
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeList(_out, datas);
		}

		public override void readObject(Toolkit.B2Input _in)
		{
			// Uses Animation._G, so a stream holding another entry type would be read with the
			// wrong field order.
			datas = Toolkit.B2Serial.readList(_in,Animation._G);
		}
		#region static
		public static Animations readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Animations readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static Animations readInstance(Toolkit.B2Input _in)
		{
			Animations o = new Animations();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		public override string ToString()
		{
			return "Animations[datas=" + datas + "]";
		}
		
	}
	/// <summary>
	/// One billing package entry. Diamonds and USD are encoded integers, while Disabled and qudao
	/// are plain fields.
	/// </summary>
	public class BillingPackage : Toolkit.B2Serial
	{
		public const int _CID = 76989803;
		
		private int _ID = 0;
		public string Name = string.Empty;
		public string TID = string.Empty;
		public bool Disabled = false;
		private int _Diamonds = 0;
		/// <summary>
		/// USD is an int, so the stored price has no fractional part.
		/// </summary>
		private int _USD = 0;
		public string IconSWF = string.Empty;
		public string IconExportName = string.Empty;
		public string ShopItemExportName = string.Empty;
		public string qudao = string.Empty;
		public BillingPackage()
		{
		}
		
		
		public static BillingPackage _G = new BillingPackage();
		public int ID
		{
			get
			{
				return Toolkit.EnDe.de(_ID);
			}
			set
			{
				this._ID = Toolkit.EnDe.en(value);
			}
		}
		public int Diamonds
		{
			get
			{
				return Toolkit.EnDe.de(_Diamonds);
			}
			set
			{
				this._Diamonds = Toolkit.EnDe.en(value);
			}
		}
		public int USD
		{
			get
			{
				return Toolkit.EnDe.de(_USD);
			}
			set
			{
				this._USD = Toolkit.EnDe.en(value);
			}
		}
		/// <summary>
		/// The wire order is ID, Name, TID, Disabled, Diamonds, USD, IconSWF, IconExportName,
		/// ShopItemExportName, qudao. A new field has to be added in the same place here and in
		/// readObject.
		/// </summary>
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeInt(_out,ID);
			Toolkit.B2Serial.writeString(_out,Name);
			Toolkit.B2Serial.writeString(_out,TID);
			Toolkit.B2Serial.writeBool(_out,Disabled);
			Toolkit.B2Serial.writeInt(_out,Diamonds);
			Toolkit.B2Serial.writeInt(_out,USD);
			Toolkit.B2Serial.writeString(_out,IconSWF);
			Toolkit.B2Serial.writeString(_out,IconExportName);
			Toolkit.B2Serial.writeString(_out,ShopItemExportName);
			Toolkit.B2Serial.writeString(_out,qudao);
		}

		/// <summary>
		/// Reads Diamonds then USD, matching the write order. Both pass through their setters, so
		/// each is encoded again on arrival.
		/// </summary>
		public override void readObject(Toolkit.B2Input _in)
		{
			ID=Toolkit.B2Serial.readInt(_in);
			Name=Toolkit.B2Serial.readString(_in);
			TID=Toolkit.B2Serial.readString(_in);
			Disabled=Toolkit.B2Serial.readBool(_in);
			Diamonds=Toolkit.B2Serial.readInt(_in);
			USD=Toolkit.B2Serial.readInt(_in);
			IconSWF=Toolkit.B2Serial.readString(_in);
			IconExportName=Toolkit.B2Serial.readString(_in);
			ShopItemExportName=Toolkit.B2Serial.readString(_in);
			qudao=Toolkit.B2Serial.readString(_in);
		}
		
		#region static
		public static BillingPackage readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static BillingPackage readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static BillingPackage readInstance(Toolkit.B2Input _in)
		{
			BillingPackage o = new BillingPackage();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		/// <summary>
		/// Diamonds and USD are read through their getters, so the text shows the decoded amounts.
		/// </summary>
		public override string ToString()
		{
			return "BillingPackage[ID=" + ID +", Name=" + Name +", TID=" + TID +", Disabled=" + Disabled +", Diamonds=" + Diamonds +", USD=" + USD +", IconSWF=" + IconSWF +", IconExportName=" + IconExportName +", ShopItemExportName=" + ShopItemExportName +", qudao=" + qudao + "]";
		}
		
	}
	/// <summary>
	/// A list of BillingPackage entries, with datas as its only state.
	/// </summary>
	public class BillingPackages : Toolkit.B2Serial
	{
		public const int _CID = -1908283288;
		public System.Collections.ArrayList datas;
		
		
		public BillingPackages(){
		}
		
		
		public static BillingPackages _G = new BillingPackages();
		
		public override void writeObject(Toolkit.B2Output _out) 
		{
			Toolkit.B2Serial.writeList(_out, datas);
		}

		public override void readObject(Toolkit.B2Input _in)
		{
			// Gives readList the BillingPackage._G instance, so each entry is read with the
			// ten-field order above.
			datas = Toolkit.B2Serial.readList(_in,BillingPackage._G);
		}
		#region static
		public static BillingPackages readInstance(byte[] _in) 
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static BillingPackages readInstance(System.IO.Stream _in)
		{
			return readInstance(new Toolkit.B2Input(_in));
		}
		public static BillingPackages readInstance(Toolkit.B2Input _in)
		{
			BillingPackages o = new BillingPackages();
			o.readObject(_in);
			return o;
		}
		#endregion
		
		public override string ToString()
		{
			// As in the other list types, this prints the ArrayList type name, not the packages.
			return "BillingPackages[datas=" + datas + "]";
		}
		
	}
}
