using System;
using System.Collections;

namespace Toolkit
{
	/// <summary>
	/// Base of every record that goes on the wire or into a .pb table. Values are big-endian, as
	/// Java's DataOutputStream writes them; a string or a list is an int count first (-1 = null).
	/// </summary>
	public abstract class B2Serial
	{
		public abstract void writeObject(B2Output _out);

		public abstract void readObject(B2Input _in);

		public static void writeInt(B2Output _out, int v) { _out.writeInt(v); }

		public static int readInt(B2Input _in) { return _in.readInt(); }

		public static void writeLong(B2Output _out, long v) { _out.writeLong(v); }

		public static long readLong(B2Input _in) { return _in.readLong(); }

		public static void writeDouble(B2Output _out, double v) { _out.writeLong(BitConverter.DoubleToInt64Bits(v)); }

		public static double readDouble(B2Input _in) { return BitConverter.Int64BitsToDouble(_in.readLong()); }

		public static void writeBool(B2Output _out, bool v) { _out.write(new byte[] { (byte)(v ? 1 : 0) }); }

		public static bool readBool(B2Input _in) { return _in.readBytes(1)[0] != 0; }

		public static void writeString(B2Output _out, string v)
		{
			if (v == null) {
				_out.writeInt(-1);
				return;
			}
			byte[] bs = System.Text.Encoding.UTF8.GetBytes(v);
			_out.writeInt(bs.Length);
			_out.write(bs);
		}

		public static string readString(B2Input _in)
		{
			int len = _in.readInt();
			return len < 0 ? null : System.Text.Encoding.UTF8.GetString(_in.readBytes(len));
		}

		/// <summary>
		/// Each element writes itself: a B2Serial its fields, a boxed int an int, a string a string.
		/// </summary>
		public static void writeList(B2Output _out, ArrayList list)
		{
			if (list == null) {
				_out.writeInt(-1);
				return;
			}
			_out.writeInt(list.Count);
			foreach (object o in list) {
				if (o is B2Serial) {
					((B2Serial)o).writeObject(_out);
				} else if (o is int) {
					_out.writeInt((int)o);
				} else if (o is string) {
					writeString(_out, (string)o);
				} else {
					throw new ArgumentException("writeList: cannot write " + (o == null ? "null" : o.GetType().Name));
				}
			}
		}

		/// <summary>
		/// The template only gives the element type: a new instance is read per entry, so the
		/// template itself is never filled. Template 0 reads ints, string.Empty reads strings.
		/// </summary>
		public static ArrayList readList(B2Input _in, object template)
		{
			int n = _in.readInt();
			if (n < 0) {
				return null;
			}
			ArrayList list = new ArrayList(n);
			for (int i = 0; i < n; i++) {
				if (template is B2Serial) {
					B2Serial o = (B2Serial)Activator.CreateInstance(template.GetType());
					o.readObject(_in);
					list.Add(o);
				} else if (template is int) {
					list.Add(_in.readInt());
				} else if (template is string) {
					list.Add(readString(_in));
				} else {
					throw new ArgumentException("readList: no element type for template " + template);
				}
			}
			return list;
		}
	}
}
