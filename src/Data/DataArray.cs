/*
 * Defines four binary-serializable record types on top of B2Serial: Level holds an ID and three
 * strings, Levels holds a list of Level, IntArray holds one list, and Lev holds a list of
 * IntArray. Each type carries a numeric _CID and a shared default instance _G. The byte-array and
 * stream readInstance overloads wrap their input in a B2Input and forward to the B2Input overload,
 * which builds a fresh object and calls readObject. For each type, writeObject and readObject
 * handle the same fields in the same order.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Data
{
public class IntArray: B2Serial
{
    public const int _CID = 601811914;
	public ArrayList val;
	public IntArray()
	{
	}
	public static IntArray _G = new IntArray();
	
	public override void writeObject(B2Output _out)
	{
		writeList(_out, val);
	}
	
	public override void readObject(B2Input _in)
	{
		// Passes 0 to readList, where Lev and Levels pass a _G instance.
		val = readList(_in, 0);
	}
	
	public static IntArray readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static IntArray readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static IntArray readInstance(B2Input _in)
	{
		IntArray instance = new IntArray();
		instance.readObject(_in);
		return instance;
	}
	
	
	/// <summary>
	/// It is declared without override, so it hides object.ToString and runs only when called
	/// through a reference typed as IntArray.
	/// </summary>
	public string ToString()
	{
		return "IntArray[val="+val+"]";
	}
}


public class Lev: B2Serial
{
    public const int _CID = 76285;
	public ArrayList datas;
	public Lev()
	{
	}
	public static Lev _G = new Lev();
	
	public override void writeObject(B2Output _out)
	{
		writeList(_out, datas);
	}
	
	public override void readObject(B2Input _in)
	{
		datas = readList(_in, IntArray._G);
	}
	
	public static Lev readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static Lev readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static Lev readInstance(B2Input _in)
	{
		Lev instance = new Lev();
		instance.readObject(_in);
		return instance;
	}
	
	
	public string ToString()
	{
		return "Lev[datas="+datas+"]";
	}
}


public class Level: B2Serial
{
    public const int _CID = 73313124;
	public int ID;
	public string Name = string.Empty;
	public string TID = string.Empty;
	public string Desc = string.Empty;
	public Level()
	{
	}
	public static Level _G = new Level();
	
	public override void writeObject(B2Output _out)
	{
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, TID);
		writeString(_out, Desc);
	}
	
	/// <summary>
	/// Must read in the order writeObject writes, which is ID, Name, TID, Desc; reordering either
	/// side shifts every later field.
	/// </summary>
	public override void readObject(B2Input _in)
	{
		ID = readInt(_in);
		Name = readString(_in);
		TID = readString(_in);
		Desc = readString(_in);
	}
	
	public static Level readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static Level readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static Level readInstance(B2Input _in)
	{
		Level instance = new Level();
		instance.readObject(_in);
		return instance;
	}
	
	
	public string ToString()
	{
		return "Level[ID="+ID+", Name="+Name+", TID="+TID+", Desc="+Desc+"]";
	}
}


public class Levels: B2Serial
{
    public const int _CID = -2022260337;
	public ArrayList datas;
	public Levels()
	{
	}
	public static Levels _G = new Levels();
	
	public override void writeObject(B2Output _out)
	{
		writeList(_out, datas);
	}
	
	public override void readObject(B2Input _in)
	{
		// Passes the shared Level._G instance to readList for this list of Level records.
		datas = readList(_in, Level._G);
	}
	
	public static Levels readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static Levels readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}
	
	public static Levels readInstance(B2Input _in)
	{
		Levels instance = new Levels();
		instance.readObject(_in);
		return instance;
	}
	
	
	public string ToString()
	{
		return "Levels[datas="+datas+"]";
	}
}

}
