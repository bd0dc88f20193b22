/*
 * Wraps a list of NObstacle records. readObject passes NObstacle._G to readList, so this list's
 * layout follows NObstacle's field order. Each readInstance overload converts its input to B2Input
 * before filling a new NObstacles.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NObstacles : B2Serial
	{
		public const int _CID = -2104084714;

		public ArrayList obstacles;

		public static NObstacles _G = new NObstacles();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, obstacles);
		}

		public override void readObject(B2Input _in)
		{
			obstacles = readList(_in, NObstacle._G);
		}

		public static NObstacles readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NObstacles readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NObstacles readInstance(B2Input _in)
		{
			NObstacles _out = new NObstacles();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NObstacles[obstacles=" + obstacles + "]";
		}
	}
}
