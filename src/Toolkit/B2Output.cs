using System.IO;

namespace Toolkit
{
	/// <summary>
	/// Writes B2 values to a stream, big-endian.
	/// </summary>
	public class B2Output
	{
		private Stream _out;

		public B2Output(Stream s)
		{
			_out = s;
		}

		/// <summary>
		/// Raw bytes, no length before them.
		/// </summary>
		public void write(byte[] b)
		{
			_out.Write(b, 0, b.Length);
		}

		internal void writeInt(int v)
		{
			write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}

		internal void writeLong(long v)
		{
			writeInt((int)(v >> 32));
			writeInt((int)v);
		}
	}
}
