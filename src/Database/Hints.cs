/*
 * Wraps a list of Hint records. writeList writes datas, and readObject swaps in the list readList
 * builds, given the shared Hint._G instance.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database
{
	public class Hints : B2Serial
	{
		public Hints() {}
		
		public static Hints _G = new Hints();	
		
		public const int _CID = 69730988;

		public ArrayList datas;
		#region COMPAP GENERATED CODE

		public override void writeObject(B2Output _out) {
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in) {
			datas = readList(_in, Hint._G);
		}

		public static Hints readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		public static Hints readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		public static Hints readInstance(B2Input _in) {
		 
	         Hints obj = new Hints();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		/// <summary>
		/// Prints the ArrayList type name rather than its entries, or an empty string while datas
		/// is still null.
		/// </summary>
		public new string ToString() { 
	        return "Hints[" + "datas=" + datas + "]";
		}
		
		#endregion
	}
}
