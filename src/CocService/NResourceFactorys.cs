/*
 * Wraps a list of NResourceFactory records for the B2 format. readObject passes
 * NResourceFactory._G to readList and writeObject emits the same list, so the element layout is
 * the one NResourceFactory defines.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NResourceFactorys : B2Serial
	{
		public const int _CID = 356586309;

		public ArrayList resourceFactorys;

		public static NResourceFactorys _G = new NResourceFactorys();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, resourceFactorys);
		}

		public override void readObject(B2Input _in)
		{
			resourceFactorys = readList(_in, NResourceFactory._G);
		}

		public static NResourceFactorys readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NResourceFactorys readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NResourceFactorys readInstance(B2Input _in)
		{
			NResourceFactorys _out = new NResourceFactorys();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// ArrayList.ToString gives the type name, so this does not list the elements.
			return "NResourceFactorys[resourceFactorys=" + resourceFactorys + "]";
		}
	}
}
