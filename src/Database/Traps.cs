/*
 * Holder for an ArrayList of Trap records. writeObject passes the list to B2Serial.writeList,
 * readObject replaces it with what B2Serial.readList returns for Trap._G, and readInstance builds
 * a filled holder from bytes, a Stream or a B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;
using Database;

namespace Database
{
	public class Traps : B2Serial
	{
		public new const int _CID = 81068742;
		public ArrayList datas;

		public static Traps _G = new Traps();


		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out,datas);
		}



		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in,Trap._G);
		}


		public static Traps readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static Traps readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static Traps readInstance(B2Input _in)
		{
			Traps _obj = new Traps();
			_obj.readObject(_in);
			return _obj;
		}

		public new string ToString()
		{
			return "Traps[datas=" + datas + "]";
		}

	}
}
