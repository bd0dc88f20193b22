/*
 * Wraps a single long as a B2Serial record and moves it through writeLong and readLong.
 * readInstance returns a new wrapper filled from bytes, a stream or a B2Input, and val starts at
 * zero.
 */
using System.IO;

namespace CocService
{
public class OutLongVal : Toolkit.B2Serial
{
	public    long    val = 0; 			// long
	public const int _CID = -1342523401; public OutLongVal() { }
	public static OutLongVal _G = new OutLongVal();
	public override void writeObject(Toolkit.B2Output _out) {
		writeLong(_out, val);
	}
	public override void readObject(Toolkit.B2Input _in) {
		val = readLong(_in);
	}
	public static OutLongVal readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutLongVal readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutLongVal readInstance(Toolkit.B2Input _in) {
		OutLongVal _out_ = new OutLongVal();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "OutLongVal[val=" + val
		 + "]";
	}
}
}
