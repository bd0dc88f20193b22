/*
 * Carries the alliance event feed as a single list, with no count or other field beside it. It is
 * written by writeList and read by readList, with NAllianceEvent._G as the element argument.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NAllianceEvent records.
	/// </summary>
	public class NAllianceEvents : B2Serial
	{
		public const int _CID = 1992457246;

		public ArrayList events;

		public static NAllianceEvents _G = new NAllianceEvents();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, events);
		}

		public override void readObject(B2Input _in)
		{
			events = readList(_in, NAllianceEvent._G);
		}

		public static NAllianceEvents readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceEvents readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceEvents readInstance(B2Input _in)
		{
			NAllianceEvents _out = new NAllianceEvents();
			_out.readObject(_in);
			// Returns a fresh object on every call and leaves NAllianceEvents._G untouched.
			return _out;
		}

		new public string ToString()
		{
			return "NAllianceEvents[events=" + events + "]";
		}
	}
}
