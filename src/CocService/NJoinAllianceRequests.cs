/*
 * Wraps a list of NJoinAllianceRequest records. readObject passes NJoinAllianceRequest._G to
 * readList for the elements, and writeObject emits the same list, so both sides depend on the
 * element class's own field order.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NJoinAllianceRequests : B2Serial
	{
		public const int _CID = 1432613843;

		public ArrayList requests;

		public static NJoinAllianceRequests _G = new NJoinAllianceRequests();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, requests);
		}

		public override void readObject(B2Input _in)
		{
			requests = readList(_in, NJoinAllianceRequest._G);
		}

		public static NJoinAllianceRequests readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NJoinAllianceRequests readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NJoinAllianceRequests readInstance(B2Input _in)
		{
			NJoinAllianceRequests _out = new NJoinAllianceRequests();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Shows ArrayList's type name, not the requests themselves.
			return "NJoinAllianceRequests[requests=" + requests + "]";
		}
	}
}
