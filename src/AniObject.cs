using System.Collections;

namespace AniObject
{
	/// <summary>
	/// A unit's animation data: its actions, indexed by action number.
	/// </summary>
	public class TObject
	{
		public ArrayList actions = new ArrayList();
	}

	public class TAction
	{
		public ArrayList frames = new ArrayList();
	}

	/// <summary>
	/// One frame: its id, the direction it faces and its centre.
	/// </summary>
	public class TFrame
	{
		public int fid;
		public int direct;
		public float cx;
		public float cy;
	}
}
