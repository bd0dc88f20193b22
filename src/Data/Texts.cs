/*
 * Holds a list of Text records and serializes it as one B2 list; readObject passes Text._G so the
 * reader knows which element type to build. The readInstance overloads build a new Texts from
 * bytes, a stream or an existing B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Data
{
	public class Texts : B2Serial
	{
		public const int _CID = 0x4cf70c6;
		public ArrayList datas;
		
		public Texts()
		{
		}
		
		public static Texts _G = new Texts();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = readList(_in, Text._G);
		}
		
		public static Texts readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Texts readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Texts readInstance(B2Input _in)
		{
			Texts inst = new Texts();
			inst.readObject(_in);
			return inst;
		}
		
		public string ToString()
		{
			return "Texts[datas=" + datas + "]";
		}
	}
}
