/*
 * Serializes one list named datas. writeList writes it, and readObject replaces it with the list
 * readList returns when given the shared Hero._G instance.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database
{
	public class Heros : B2Serial
	{
		public Heros() {}
		
		public static Heros _G = new Heros();	
		
		public const int _CID = 69615513;

		public ArrayList datas;
		#region COMPAP GENERATED CODE

		public override void writeObject(B2Output _out) {
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in) {
			datas = readList(_in, Hero._G);
		}

		public static Heros readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		public static Heros readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		public static Heros readInstance(B2Input _in) {
		 
	         Heros obj = new Heros();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		/// <summary>
		/// The ArrayList's ToString shows its type name, not its contents. datas is null until read
		/// or assigned, and then prints as an empty string.
		/// </summary>
		public new string ToString() { 
	        return "Heros[" + "datas=" + datas + "]";
		}
		
		#endregion
	}
}
