/*
 * Defines a map obstacle record with display names, clearing cost and time, footprint size, loot
 * and respawn values, read from a B2Input and written to a B2Output in one fixed order. There is
 * no list wrapper here, only the single record. Integer fields keep their value through EnDe.en
 * and decode it with EnDe.de in the getters, which serialization and ToString both use. The
 * readInstance overloads turn bytes or a Stream into a B2Input and fill a new Obstacle through
 * readObject.
 */
using Toolkit;


#pragma warning disable 219	// Disable lambda variable unused warning
namespace Database
{
	// 障碍
	public class Obstacle : B2Serial
	{
		public const int _CID = 426579631;
		
		public int ID
		{
			get { return EnDe.de(_ID); }
			set { _ID = EnDe.en(value); }
		}
		/// <summary>
		/// Holds the EnDe.en form of ID; every int property in this class uses the same get and set
		/// pair.
		/// </summary>
		private int _ID;
		
		public string Name = string.Empty;
		
		public string TID = string.Empty;
		
		public string SWF = string.Empty;
		
		public string ExportName = string.Empty;
		
		public string ExportNameBase = string.Empty;
		
		public string ExportNameBaseNpc = string.Empty;
		
		public int ClearTimeSeconds
		{
			get { return EnDe.de(_ClearTimeSeconds); }
			set { _ClearTimeSeconds = EnDe.en(value); }
		}
		private int _ClearTimeSeconds;
		
		public int Width
		{
			get { return EnDe.de(_Width); }
			set { _Width = EnDe.en(value); }
		}
		private int _Width;
		
		public int Height
		{
			get { return EnDe.de(_Height); }
			set { _Height = EnDe.en(value); }
		}
		private int _Height;
		
		public string Resource = string.Empty;
		
		/// <summary>
		/// Declared without an initializer, so a new Obstacle is not passable until the flag is set
		/// or read as true.
		/// </summary>
		public bool Passable;
		
		public string ClearResource = string.Empty;
		
		public int ClearCost
		{
			get { return EnDe.de(_ClearCost); }
			set { _ClearCost = EnDe.en(value); }
		}
		private int _ClearCost;
		
		public string LootResource = string.Empty;
		
		public int LootCount
		{
			get { return EnDe.de(_LootCount); }
			set { _LootCount = EnDe.en(value); }
		}
		private int _LootCount;
		
		public string ClearEffect = string.Empty;
		
		public string PickUpEffect = string.Empty;
		
		public int RespawnWeight
		{
			get { return EnDe.de(_RespawnWeight); }
			set { _RespawnWeight = EnDe.en(value); }
		}
		private int _RespawnWeight;
		
		public int Renascence
		{
			get { return EnDe.de(_Renascence); }
			set { _Renascence = EnDe.en(value); }
		}
		private int _Renascence;
		
		public Obstacle()
		{
		}
		
		public static Obstacle _G = new Obstacle();
		
		/// <summary>
		/// Twenty values in fixed order: the ID, six strings, three ints, then alternating
		/// resource, flag, cost and loot fields, ending with RespawnWeight and Renascence.
		/// readObject reads this exact sequence back.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, TID);
			writeString(_out, SWF);
			writeString(_out, ExportName);
			writeString(_out, ExportNameBase);
			writeString(_out, ExportNameBaseNpc);
			writeInt(_out, ClearTimeSeconds);
			writeInt(_out, Width);
			writeInt(_out, Height);
			writeString(_out, Resource);
			// The only bool in the record; it sits between the Resource string and the
			// ClearResource string on the stream.
			writeBool(_out, Passable);
			writeString(_out, ClearResource);
			writeInt(_out, ClearCost);
			writeString(_out, LootResource);
			writeInt(_out, LootCount);
			writeString(_out, ClearEffect);
			writeString(_out, PickUpEffect);
			writeInt(_out, RespawnWeight);
			writeInt(_out, Renascence);
		}
		
		/// <summary>
		/// Sets each field through its setter, so int values from the stream are passed through
		/// EnDe.en as they are stored.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Name = readString(_in);
			TID = readString(_in);
			SWF = readString(_in);
			ExportName = readString(_in);
			ExportNameBase = readString(_in);
			ExportNameBaseNpc = readString(_in);
			ClearTimeSeconds = readInt(_in);
			Width = readInt(_in);
			Height = readInt(_in);
			Resource = readString(_in);
			Passable = readBool(_in);
			ClearResource = readString(_in);
			ClearCost = readInt(_in);
			LootResource = readString(_in);
			LootCount = readInt(_in);
			ClearEffect = readString(_in);
			PickUpEffect = readString(_in);
			RespawnWeight = readInt(_in);
			Renascence = readInt(_in);
		}
		
		public static Obstacle readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Obstacle readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		/// <summary>
		/// Always allocates a new Obstacle, so the static _G is never filled by a read.
		/// </summary>
		public static Obstacle readInstance(B2Input _in)
		{
			Obstacle _e = new Obstacle();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// Fields appear in declaration order, which here matches the stream order; empty
			// strings show as nothing after the equals sign, and Passable prints as False or True.
			return "Obstacle[" + 
				"ID=" + ID + ", " + 
				"Name=" + Name + ", " + 
				"TID=" + TID + ", " + 
				"SWF=" + SWF + ", " + 
				"ExportName=" + ExportName + ", " + 
				"ExportNameBase=" + ExportNameBase + ", " + 
				"ExportNameBaseNpc=" + ExportNameBaseNpc + ", " + 
				"ClearTimeSeconds=" + ClearTimeSeconds + ", " + 
				"Width=" + Width + ", " + 
				"Height=" + Height + ", " + 
				"Resource=" + Resource + ", " + 
				"Passable=" + Passable + ", " + 
				"ClearResource=" + ClearResource + ", " + 
				"ClearCost=" + ClearCost + ", " + 
				"LootResource=" + LootResource + ", " + 
				"LootCount=" + LootCount + ", " + 
				"ClearEffect=" + ClearEffect + ", " + 
				"PickUpEffect=" + PickUpEffect + ", " + 
				"RespawnWeight=" + RespawnWeight + ", " + 
				"Renascence=" + Renascence + "]";
		}
	}
}
