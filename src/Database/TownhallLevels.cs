/*
 * Wraps an untyped ArrayList of TownhallLevel rows. writeObject hands the list to
 * B2Serial.writeList, and readObject replaces it with the list that B2Serial.readList builds from
 * TownhallLevel._G. The readInstance overloads fill a new holder from bytes, a Stream or a
 * B2Input.
 */
using System.IO;
using System.Collections;
using Toolkit;
using Database;

namespace Database
{
	public class TownhallLevels : B2Serial
	{
		public new const int _CID = 751393594;
		/// <summary>
		/// Null until readObject or a caller assigns it.
		/// </summary>
		public ArrayList datas;

		public static TownhallLevels _G = new TownhallLevels();


		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out,datas);
		}



		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in,TownhallLevel._G);
		}


		public static TownhallLevels readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static TownhallLevels readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static TownhallLevels readInstance(B2Input _in)
		{
			TownhallLevels _obj = new TownhallLevels();
			_obj.readObject(_in);
			return _obj;
		}

		public new string ToString()
		{
			return "TownhallLevels[datas=" + datas + "]";
		}

	}
}
