/*
 * Holds four integers, npcId, star, robG and robE, and moves them through the B2 format in that
 * order. NNpcs reads its list with this class's _G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
    public class NNpc : B2Serial
	{
		public const int _CID = 2402227;

		public int npcId;
		public int star;
		public int robG;
		public int robE;

		public static NNpc _G = new NNpc();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, npcId);
			writeInt(_out, star);
			writeInt(_out, robG);
			writeInt(_out, robE);
		}

		public override void readObject(B2Input _in)
		{
			npcId = readInt(_in);
			star = readInt(_in);
			robG = readInt(_in);
			robE = readInt(_in);
		}

		public static NNpc readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NNpc readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NNpc readInstance(B2Input _in)
		{
			NNpc _out = new NNpc();
			_out.readObject(_in);
			return _out;
		}

		/// <summary>
		/// Declared with new, so it hides object.ToString. String concatenation, or a call through
		/// an object reference, still uses the inherited version.
		/// </summary>
		new public string ToString()
		{
			return "NNpc[npcId=" + npcId + ", star=" + star + ", robG=" + robG + ", robE="
					+ robE + "]";
		}
	}
}
