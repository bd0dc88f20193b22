/*
 * Wraps a single double as a B2Serial record and moves it through writeDouble and readDouble.
 * readInstance returns a new wrapper filled from bytes, a stream or a B2Input, and val defaults to
 * zero until a value is read or set.
 */
using System.IO;

namespace CocService
{
public class OutDoubleVal : Toolkit.B2Serial
{
	public    double    val = 0; 			// double
	public const int _CID = 1694765570; public OutDoubleVal() { }
	public static OutDoubleVal _G = new OutDoubleVal();
	public override void writeObject(Toolkit.B2Output _out) {
		writeDouble(_out, val);
	}
	public override void readObject(Toolkit.B2Input _in) {
		val = readDouble(_in);
	}
	public static OutDoubleVal readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutDoubleVal readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutDoubleVal readInstance(Toolkit.B2Input _in) {
		OutDoubleVal _out_ = new OutDoubleVal();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "OutDoubleVal[val=" + val
		 + "]";
	}
}
}
