/*
 * Holds one hint record: an ID, a name, a TID string and a pair of town hall level ints. The ints
 * are stored in EnDe.en form and decoded by their getters. writeObject and readObject move five
 * values in the same fixed order, and readInstance builds a fresh Hint from bytes, a stream or a
 * B2Input.
 */
using System.IO;
using Toolkit;

namespace Database
{
	public class Hint : B2Serial
	{
		public Hint() {}
		
		public static Hint _G = new Hint();	
		
		public const int _CID = 2249383;

	public int ID  {
		get {
			return EnDe.de(_ID);
		}
	 set {
			_ID  = EnDe.en(value);
		}
	}	

	int _ID;


	public string Name = string.Empty;

	public string TID = string.Empty;

	/// <summary>
	/// Like ID, this property is stored as EnDe.en(value) and read back through EnDe.de, so a new
	/// Hint reports EnDe.de(0) until it is set.
	/// </summary>
	public int TownHallLevelMin  {
		get {
			return EnDe.de(_TownHallLevelMin);
		}
	 set {
			_TownHallLevelMin  = EnDe.en(value);
		}
	}	

	int _TownHallLevelMin;


	public int TownHallLevelMax  {
		get {
			return EnDe.de(_TownHallLevelMax);
		}
	 set {
			_TownHallLevelMax  = EnDe.en(value);
		}
	}	

	int _TownHallLevelMax;


		#region COMPAP GENERATED CODE

		public override void writeObject(B2Output _out) {
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, TID);
			writeInt(_out, TownHallLevelMin);
			writeInt(_out, TownHallLevelMax);
		}

		/// <summary>
		/// Reads in the same order writeObject writes, so any change to one method must be mirrored
		/// in the other.
		/// </summary>
		public override void readObject(B2Input _in) {
			this.ID = readInt(_in);
			this.Name = readString(_in);
			this.TID = readString(_in);
			this.TownHallLevelMin = readInt(_in);
			this.TownHallLevelMax = readInt(_in);
		}

		public static Hint readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		public static Hint readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		public static Hint readInstance(B2Input _in) {
		 
	         Hint obj = new Hint();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		public new string ToString() { 
	        return "Hint[" + "ID=" + ID + ", Name=" + Name + ", TID=" + TID + ", TownHallLevelMin=" + TownHallLevelMin + ", TownHallLevelMax=" + TownHallLevelMax + "]";
		}
		
		#endregion
	}
}
