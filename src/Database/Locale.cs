/*
 * Defines a language record with an ID, a name, a description and two icon strings, plus a list
 * wrapper. Both classes follow the same pattern: writeObject and readObject handle the fields in
 * one shared order, readInstance builds a new object from bytes, a Stream or a B2Input, and
 * Locales decodes its list by passing the shared Locale._G to readList.
 */
using System.Collections;
using Toolkit;


#pragma warning disable 219	// Disable lambda variable unused warning
namespace Database
{

	// 语言
	public class Locale : B2Serial
	{
		public const int _CID = -2013595014;
		
		public int ID
		{
			get { return EnDe.de(_ID); }
			set { _ID = EnDe.en(value); }
		}
		/// <summary>
		/// Holds the EnDe.en form of ID; the property getter turns it back through EnDe.de.
		/// </summary>
		private int _ID;
		
		public string Name = string.Empty;
		
		public string Description = string.Empty;
		
		public string IconSWF = string.Empty;
		
		public string IconExportName = string.Empty;
		
		public Locale()
		{
		}
		
		public static Locale _G = new Locale();
		
		/// <summary>
		/// Writes one int and then four strings; readObject reads them in the same order, and any
		/// change must be made in both methods.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, Description);
			writeString(_out, IconSWF);
			writeString(_out, IconExportName);
		}
		
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Name = readString(_in);
			Description = readString(_in);
			IconSWF = readString(_in);
			IconExportName = readString(_in);
		}
		
		public static Locale readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Locale readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		/// <summary>
		/// Returns a new Locale on each call, leaving the shared _G untouched.
		/// </summary>
		public static Locale readInstance(B2Input _in)
		{
			Locale _e = new Locale();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			return "Locale[" + 
				"ID=" + ID + ", " + 
				"Name=" + Name + ", " + 
				"Description=" + Description + ", " + 
				"IconSWF=" + IconSWF + ", " + 
				"IconExportName=" + IconExportName + "]";
		}
	}

	// 语言
	public class Locales : B2Serial
	{
		public const int _CID = 2003064121;
		
		/// <summary>
		/// Null until readObject runs or a list is assigned.
		/// </summary>
		public System.Collections.ArrayList datas;
		
		public Locales()
		{
		}
		
		public static Locales _G = new Locales();
		
		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}
		
		public override void readObject(B2Input _in)
		{
			datas = readList(_in, Locale._G);
		}
		
		public static Locales readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Locales readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Locales readInstance(B2Input _in)
		{
			Locales _e = new Locales();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// An ArrayList concatenates as its type name, not its contents, and a null list prints
			// as "Locales[datas=]".
			return "Locales[" + 
				"datas=" + datas + "]";
		}
	}
}
