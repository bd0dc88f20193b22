/*
 * Wraps a list of Heroe records for serialization. writeList writes datas, and readObject rebuilds
 * it through readList, given the shared Heroe._G instance.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database
{
	public class Heroes : B2Serial
	{
		public Heroes() {}
		
		public static Heroes _G = new Heroes();	
		
		public const int _CID = -2136886712;

		public ArrayList datas;
		#region COMPAP GENERATED CODE

		public override void writeObject(B2Output _out) {
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in) {
			datas = readList(_in, Heroe._G);
		}

		public static Heroes readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		public static Heroes readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		public static Heroes readInstance(B2Input _in) {
		 
	         Heroes obj = new Heroes();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		/// <summary>
		/// Concatenating an ArrayList prints its type name rather than its items. A null datas, as
		/// before any read, adds an empty string.
		/// </summary>
		public new string ToString() { 
	        return "Heroes[" + "datas=" + datas + "]";
		}
		
		#endregion
	}
}
