/*
 * Holds five integers and a long, moved through the B2 format in declaration order by both
 * writeObject and readObject. NObstacles reads its list with this class's _G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	public class NObstacle : B2Serial
	{
		public const int _CID = 1179052285;

		public int id;
		public int obstacleId;
		public int uid;
		public int x;
		public int y;
		/// <summary>
		/// The only long field and the last one written. Its writeLong and readLong calls must stay
		/// paired and in the same position in both methods.
		/// </summary>
		public long cooldown;

		public static NObstacle _G = new NObstacle();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, id);
			writeInt(_out, obstacleId);
			writeInt(_out, uid);
			writeInt(_out, x);
			writeInt(_out, y);
			writeLong(_out, cooldown);
		}

		public override void readObject(B2Input _in)
		{
			id = readInt(_in);
			obstacleId = readInt(_in);
			uid = readInt(_in);
			x = readInt(_in);
			y = readInt(_in);
			cooldown = readLong(_in);
		}

		public static NObstacle readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NObstacle readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NObstacle readInstance(B2Input _in)
		{
			NObstacle _out = new NObstacle();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NObstacle[id=" + id + ", obstacleId=" + obstacleId + ", uid=" + uid
					+ ", x=" + x + ", y=" + y + ", cooldown=" + cooldown + "]";
		}
	}
}
