/*
 * Wraps a list of HeroSkill records as one serializable unit. writeList emits datas, and
 * readObject replaces datas with the list readList builds from the input, given the shared
 * HeroSkill._G instance.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database
{
	public class HeroSkills : B2Serial
	{
		public HeroSkills() {}
		
		public static HeroSkills _G = new HeroSkills();	
		
		public const int _CID = -109529860;

		public ArrayList datas;
		#region COMPAP GENERATED CODE

		public override void writeObject(B2Output _out) {
			writeList(_out, datas);
		}

		public override void readObject(B2Input _in) {
			datas = readList(_in, HeroSkill._G);
		}

		public static HeroSkills readInstance(byte[] _in) {
            B2Input dataInput = new B2Input(_in);
			return readInstance(dataInput);
		}

		public static HeroSkills readInstance(Stream _in) {
            B2Input dataInput = new B2Input(_in);
		    return readInstance(dataInput);
		}
		
		public static HeroSkills readInstance(B2Input _in) {
		 
	         HeroSkills obj = new HeroSkills();
	         obj.readObject(_in);
	         return obj;
	
		}
		
		/// <summary>
		/// ArrayList's own ToString prints its type name, not its elements. A null datas, as on a
		/// new object, prints as an empty string.
		/// </summary>
		public new string ToString() { 
	        return "HeroSkills[" + "datas=" + datas + "]";
		}
		
		#endregion
	}
}
