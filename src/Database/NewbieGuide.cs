/*
 * Defines a newbie-guide step record, an ID, a TID string and five integers, plus a list wrapper.
 * writeObject and readObject move the seven values in one shared order, each integer field keeps
 * its value through EnDe.en and gives it back through EnDe.de, and readInstance builds a new
 * object from bytes, a Stream or a B2Input. NewbieGuides reads its ArrayList by handing
 * NewbieGuide._G to readList.
 */
using System.Collections;
using Toolkit;


#pragma warning disable 219	// Disable lambda variable unused warning
namespace Database
{

	// 新手入门
	public class NewbieGuide : B2Serial
	{
		public const int _CID = -778965474;
		
		public int ID
		{
			get { return EnDe.de(_ID); }
			set { _ID = EnDe.en(value); }
		}
		/// <summary>
		/// Holds the EnDe.en form of ID; every integer field below follows the same pattern.
		/// </summary>
		private int _ID;
		
		public string TID = string.Empty;
		
		public int HeadIcon
		{
			get { return EnDe.de(_HeadIcon); }
			set { _HeadIcon = EnDe.en(value); }
		}
		private int _HeadIcon;
		
		public int Action
		{
			get { return EnDe.de(_Action); }
			set { _Action = EnDe.en(value); }
		}
		private int _Action;
		
		public int ActionData
		{
			get { return EnDe.de(_ActionData); }
			set { _ActionData = EnDe.en(value); }
		}
		private int _ActionData;
		
		public int ActionCount
		{
			get { return EnDe.de(_ActionCount); }
			set { _ActionCount = EnDe.en(value); }
		}
		private int _ActionCount;
		
		public int Title
		{
			get { return EnDe.de(_Title); }
			set { _Title = EnDe.en(value); }
		}
		private int _Title;
		
		public NewbieGuide()
		{
		}
		
		public static NewbieGuide _G = new NewbieGuide();
		
		/// <summary>
		/// Writes the int ID, the TID string, then five ints from HeadIcon to Title; readObject
		/// must consume exactly this sequence.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, TID);
			writeInt(_out, HeadIcon);
			writeInt(_out, Action);
			writeInt(_out, ActionData);
			writeInt(_out, ActionCount);
			writeInt(_out, Title);
		}
		
		/// <summary>
		/// Assigns through the setters, so each int read from the stream is passed through EnDe.en
		/// before it is stored.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			TID = readString(_in);
			HeadIcon = readInt(_in);
			Action = readInt(_in);
			ActionData = readInt(_in);
			ActionCount = readInt(_in);
			Title = readInt(_in);
		}
		
		public static NewbieGuide readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static NewbieGuide readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		/// <summary>
		/// Each call returns a separate new object, never the shared _G.
		/// </summary>
		public static NewbieGuide readInstance(B2Input _in)
		{
			NewbieGuide _e = new NewbieGuide();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// Title is an int field, so it prints as a number such as "Title=3", not as text.
			return "NewbieGuide[" + 
				"ID=" + ID + ", " + 
				"TID=" + TID + ", " + 
				"HeadIcon=" + HeadIcon + ", " + 
				"Action=" + Action + ", " + 
				"ActionData=" + ActionData + ", " + 
				"ActionCount=" + ActionCount + ", " + 
				"Title=" + Title + "]";
		}
	}

	// 新手入门
	public class NewbieGuides : B2Serial
	{
		public const int _CID = 1621874197;
		
		/// <summary>
		/// Null after construction until readObject or a caller sets it.
		/// </summary>
		public System.Collections.ArrayList datas;
		
		public NewbieGuides()
		{
		}
		
		public static NewbieGuides _G = new NewbieGuides();
		
		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}
		
		public override void readObject(B2Input _in)
		{
			// Overwrites any existing list with the decoded one, passing NewbieGuide._G for the
			// elements.
			datas = readList(_in, NewbieGuide._G);
		}
		
		public static NewbieGuides readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static NewbieGuides readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static NewbieGuides readInstance(B2Input _in)
		{
			NewbieGuides _e = new NewbieGuides();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// An ArrayList adds its type name to the string rather than the guide entries, and a
			// null list prints nothing after "datas=".
			return "NewbieGuides[" + 
				"datas=" + datas + "]";
		}
	}
}
