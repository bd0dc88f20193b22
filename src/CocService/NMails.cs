/*
 * Wraps a list of NMail records. readObject passes NMail._G to readList, and the readInstance
 * overloads wrap byte arrays or Streams in B2Input before filling a new NMails.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	public class NMails : B2Serial
	{
		public const int _CID = -1987788306;

		public ArrayList mails;

		public static NMails _G = new NMails();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, mails);
		}

		public override void readObject(B2Input _in)
		{
			mails = readList(_in, NMail._G);
		}

		public static NMails readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NMails readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NMails readInstance(B2Input _in)
		{
			NMails _out = new NMails();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			// Concatenation prints the ArrayList type name, not the mails.
			return "NMails[mails=" + mails + "]";
		}
	}
}
