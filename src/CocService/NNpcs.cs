/*
 * Wraps a list of NNpc records. writeObject emits the list, and readObject rebuilds it by passing
 * NNpc._G to readList. Each readInstance overload ends in the B2Input one, which fills a fresh
 * NNpcs.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NNpcs : B2Serial
	{
		public const int _CID = 74469152;

		public ArrayList npcs;

		public static NNpcs _G = new NNpcs();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, npcs);
		}

		public override void readObject(B2Input _in)
		{
			npcs = readList(_in, NNpc._G);
		}

		public static NNpcs readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NNpcs readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NNpcs readInstance(B2Input _in)
		{
			NNpcs _out = new NNpcs();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NNpcs[npcs=" + npcs + "]";
		}
	}
}
