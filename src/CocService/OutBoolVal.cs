/*
 * Wraps a single boolean so it can travel as a B2Serial record. writeObject and readObject each
 * handle just that one value, and readInstance returns a new wrapper filled from bytes, a stream
 * or a B2Input.
 */
using System.IO;

namespace CocService
{
public class OutBoolVal : Toolkit.B2Serial
{
	public    bool    val = false; 			// boolean
	public const int _CID = -1626553143; public OutBoolVal() { }
	public static OutBoolVal _G = new OutBoolVal();
	public override void writeObject(Toolkit.B2Output _out) {
		writeBool(_out, val);
	}
	public override void readObject(Toolkit.B2Input _in) {
		val = readBool(_in);
	}
	public static OutBoolVal readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutBoolVal readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutBoolVal readInstance(Toolkit.B2Input _in) {
		OutBoolVal _out_ = new OutBoolVal();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "OutBoolVal[val=" + val
		 + "]";
	}
}
}
