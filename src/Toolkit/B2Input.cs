using System;
using System.IO;

namespace Toolkit
{
	/// <summary>
	/// Reads B2 values from a stream, exactly as many bytes as each value needs and never more, so
	/// the caller can go on reading the same stream; short reads from a socket are waited out.
	/// </summary>
	public class B2Input
	{
		private Stream _in;

		public B2Input(byte[] data)
		{
			if (data == null) {
				throw new ArgumentNullException("data", "B2Input: no data (table or reply missing)");
			}
			_in = new MemoryStream(data, false);
		}

		public B2Input(Stream s)
		{
			_in = s;
		}

		public int readInt()
		{
			byte[] b = readBytes(4);
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}

		internal long readLong()
		{
			return ((long)readInt() << 32) | (uint)readInt();
		}

		internal byte[] readBytes(int len)
		{
			byte[] b = new byte[len];
			int off = 0;
			while (off < len) {
				int n = _in.Read(b, off, len - off);
				if (n <= 0) {
					throw new EndOfStreamException("B2Input: stream ended after " + off + " of " + len + " bytes");
				}
				off += n;
			}
			return b;
		}
	}
}
