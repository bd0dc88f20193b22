/*
 * Defines an NPC record, an ID, TID, experience level, level file, gold, elixir and an
 * always-unlocked flag, plus a list wrapper. writeObject and readObject share one field order, the
 * integer fields go through EnDe.en when set and EnDe.de when read, and Npcs decodes its ArrayList
 * by passing Npc._G to readList.
 */
using System.Collections;
using Toolkit;


#pragma warning disable 219	// Disable lambda variable unused warning
namespace Database
{

	// 怪物
	public class Npc : B2Serial
	{
		public const int _CID = 78529;
		
		public int ID
		{
			get { return EnDe.de(_ID); }
			set { _ID = EnDe.en(value); }
		}
		/// <summary>
		/// Stores the EnDe.en result for ID; the same pattern holds for ExpLevel, Gold and Elixir.
		/// </summary>
		private int _ID;
		
		public string TID = string.Empty;
		
		public int ExpLevel
		{
			get { return EnDe.de(_ExpLevel); }
			set { _ExpLevel = EnDe.en(value); }
		}
		private int _ExpLevel;
		
		public string LevelFile = string.Empty;
		
		public int Gold
		{
			get { return EnDe.de(_Gold); }
			set { _Gold = EnDe.en(value); }
		}
		private int _Gold;
		
		public int Elixir
		{
			get { return EnDe.de(_Elixir); }
			set { _Elixir = EnDe.en(value); }
		}
		private int _Elixir;
		
		/// <summary>
		/// Has no initializer, so it is false until set or read from a stream.
		/// </summary>
		public bool AlwaysUnlocked;
		
		public Npc()
		{
		}
		
		public static Npc _G = new Npc();
		
		/// <summary>
		/// Seven values ending with the bool; readObject reads the same sequence, so fields must be
		/// added or moved in both methods together.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, TID);
			writeInt(_out, ExpLevel);
			writeString(_out, LevelFile);
			writeInt(_out, Gold);
			writeInt(_out, Elixir);
			writeBool(_out, AlwaysUnlocked);
		}
		
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			TID = readString(_in);
			ExpLevel = readInt(_in);
			LevelFile = readString(_in);
			Gold = readInt(_in);
			Elixir = readInt(_in);
			AlwaysUnlocked = readBool(_in);
		}
		
		public static Npc readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Npc readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		/// <summary>
		/// Returns a new Npc on every call, leaving _G as it was.
		/// </summary>
		public static Npc readInstance(B2Input _in)
		{
			Npc _e = new Npc();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			return "Npc[" + 
				"ID=" + ID + ", " + 
				"TID=" + TID + ", " + 
				"ExpLevel=" + ExpLevel + ", " + 
				"LevelFile=" + LevelFile + ", " + 
				"Gold=" + Gold + ", " + 
				"Elixir=" + Elixir + ", " + 
				"AlwaysUnlocked=" + AlwaysUnlocked + "]";
		}
	}

	// 怪物
	public class Npcs : B2Serial
	{
		public const int _CID = 2434514;
		
		/// <summary>
		/// Null until readObject runs or a list is assigned.
		/// </summary>
		public System.Collections.ArrayList datas;
		
		public Npcs()
		{
		}
		
		public static Npcs _G = new Npcs();
		
		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}
		
		public override void readObject(B2Input _in)
		{
			datas = readList(_in, Npc._G);
		}
		
		public static Npcs readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Npcs readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Npcs readInstance(B2Input _in)
		{
			Npcs _e = new Npcs();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// A null list prints as "Npcs[datas=]", and a filled one shows the ArrayList type
			// name, not the NPCs.
			return "Npcs[" + 
				"datas=" + datas + "]";
		}
	}
}
