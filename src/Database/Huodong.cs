/*
 * Defines an activity record and a list wrapper around it, both readable from and writable to the
 * B2Input and B2Output streams. Huodong writes its fields in one fixed order and reads them back
 * in that same order. Its integer fields are properties that pass each value through EnDe.en when
 * set and EnDe.de when read, so the serializers and ToString work with the decoded value. Huodongs
 * holds an ArrayList of records and hands the shared Huodong._G to readList when decoding it. Each
 * readInstance overload wraps its source in a B2Input and fills a new object through readObject.
 */
using System.Collections;
using Toolkit;



#pragma warning disable 219	// Disable lambda variable unused warning



namespace Database
{

	// 活动
	public class Huodong : B2Serial
	{
		public const int _CID = -1364000922;

		// Activity types (Type), the activity with ID 2, and the Draw value of an activity whose
		// reward is drawn with the button.
		public const int TP_7_INVITE_CODE_NOT_USED = 7;
		public const int TP_8_INVITE_CODE_USED = 8;
		public const int TP_11_TURNTABLE = 11;
		public const int TP_12_INVITE_CODE = 12;
		public const int TP_13_LEVEL_REWARD = 13;
		public const int TP_14_CREATE_ORC = 14;
		public const int TP_21_LOST_CARAVAN = 21;
		public const int ID_2 = 2;
		public const int DRAW_1 = 1;
		
		public int ID
		{
			get { return EnDe.de(_ID); }
			set { _ID = EnDe.en(value); }
		}
		/// <summary>
		/// Holds whatever EnDe.en returned for the last ID assigned; code should go through ID so
		/// the value passes back through EnDe.de.
		/// </summary>
		private int _ID;
		
		public string TID = string.Empty;
		
		public int Type
		{
			get { return EnDe.de(_Type); }
			set { _Type = EnDe.en(value); }
		}
		private int _Type;
		
		public string IOCN = string.Empty;
		
		public string Texts = string.Empty;
		
		public string Resource = string.Empty;
		
		public int Cost
		{
			get { return EnDe.de(_Cost); }
			set { _Cost = EnDe.en(value); }
		}
		private int _Cost;
		
		public string Starttime = string.Empty;
		
		public string Closettime = string.Empty;
		
		public int Draw
		{
			get { return EnDe.de(_Draw); }
			set { _Draw = EnDe.en(value); }
		}
		private int _Draw;
		
		public string qudao = string.Empty;
		
		public string content = string.Empty;
		
		public int servertask
		{
			get { return EnDe.de(_servertask); }
			set { _servertask = EnDe.en(value); }
		}
		private int _servertask;
		
		public bool isEveryDayRefresh = false;
		
		public Huodong()
		{
		}
		
		public static Huodong _G = new Huodong();
		
		/// <summary>
		/// Writes fourteen fields, strings and ints interleaved, ending with a bool; readObject
		/// must use the same types in the same order, because one swapped or inserted field shifts
		/// every later value read from the stream.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, TID);
			writeInt(_out, Type);
			writeString(_out, IOCN);
			writeString(_out, Texts);
			writeString(_out, Resource);
			writeInt(_out, Cost);
			writeString(_out, Starttime);
			writeString(_out, Closettime);
			writeInt(_out, Draw);
			writeString(_out, qudao);
			writeString(_out, content);
			writeInt(_out, servertask);
			// The last value in the record; a stream written before this field existed would end
			// one value early when read here.
			writeBool(_out, isEveryDayRefresh);
		}
		
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			TID = readString(_in);
			Type = readInt(_in);
			IOCN = readString(_in);
			Texts = readString(_in);
			Resource = readString(_in);
			Cost = readInt(_in);
			Starttime = readString(_in);
			Closettime = readString(_in);
			Draw = readInt(_in);
			qudao = readString(_in);
			content = readString(_in);
			servertask = readInt(_in);
			isEveryDayRefresh = readBool(_in);
		}
		
		public static Huodong readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Huodong readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		/// <summary>
		/// Builds a fresh object on each call rather than filling _G, so results from separate
		/// reads never share fields.
		/// </summary>
		public static Huodong readInstance(B2Input _in)
		{
			Huodong _e = new Huodong();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// Prints the decoded values through the getters; string fields left empty show as a
			// bare "TID=, " and the bool prints as False or True.
			return "Huodong[" + 
				"ID=" + ID + ", " + 
				"TID=" + TID + ", " + 
				"Type=" + Type + ", " + 
				"IOCN=" + IOCN + ", " + 
				"Texts=" + Texts + ", " + 
				"Resource=" + Resource + ", " + 
				"Cost=" + Cost + ", " + 
				"Starttime=" + Starttime + ", " + 
				"Closettime=" + Closettime + ", " + 
				"Draw=" + Draw + ", " + 
				"qudao=" + qudao + ", " + 
				"content=" + content + ", " + 
				"servertask=" + servertask + ", " + 
				"isEveryDayRefresh=" + isEveryDayRefresh + "]";
		}
	}

	// 活动
	public class Huodongs : B2Serial
	{
		public const int _CID = 665644493;
		
		/// <summary>
		/// Stays null after construction until readObject runs or a caller assigns a list.
		/// </summary>
		public System.Collections.ArrayList datas;
		
		public Huodongs()
		{
		}
		
		public static Huodongs _G = new Huodongs();
		
		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}
		
		public override void readObject(B2Input _in)
		{
			// Replaces any list already held with the one decoded from the stream.
			datas = readList(_in, Huodong._G);
		}
		
		public static Huodongs readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Huodongs readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Huodongs readInstance(B2Input _in)
		{
			Huodongs _e = new Huodongs();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// Concatenating an ArrayList adds its type name rather than its elements, and a null
			// list adds nothing, giving "Huodongs[datas=]".
			return "Huodongs[" + 
				"datas=" + datas + "]";
		}
	}
}
