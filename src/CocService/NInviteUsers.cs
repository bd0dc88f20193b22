/*
 * Wraps a list of NInviteUser records for the B2 format. writeObject emits the list, and
 * readObject rebuilds it by passing NInviteUser._G to readList. The three readInstance overloads
 * funnel byte arrays and Streams into the B2Input one.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NInviteUsers : B2Serial
	{
		public const int _CID = 1633449809;

		public ArrayList inviteUsers;

		public static NInviteUsers _G = new NInviteUsers();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, inviteUsers);
		}

		public override void readObject(B2Input _in)
		{
			inviteUsers = readList(_in, NInviteUser._G);
		}

		public static NInviteUsers readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NInviteUsers readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NInviteUsers readInstance(B2Input _in)
		{
			NInviteUsers _out = new NInviteUsers();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NInviteUsers[inviteUsers=" + inviteUsers + "]";
		}
	}
}
