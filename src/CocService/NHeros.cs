/*
 * Wraps the list of NHero records. readObject hands NHero._G to readList, and each readInstance
 * overload turns its input into a B2Input and fills a new NHeros.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NHeros : B2Serial
	{
		public const int _CID = -1992278005;

		public ArrayList heros;

		public static NHeros _G = new NHeros();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, heros);
		}

		public override void readObject(B2Input _in)
		{
			heros = readList(_in, NHero._G);
		}

		public static NHeros readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHeros readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NHeros readInstance(B2Input _in)
		{
			NHeros _out = new NHeros();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// String concatenation calls ArrayList.ToString, which gives the type name rather than
			// the elements.
			return "NHeros[heros=" + heros + "]";
		}
	}
}
