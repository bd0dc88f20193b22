/*
 * Wraps a single int as a B2Serial record and moves it through writeInt and readInt. readInstance
 * returns a new wrapper filled from bytes, a stream or a B2Input, and val starts at zero.
 */
using System.IO;

namespace CocService
{
public class OutIntVal : Toolkit.B2Serial
{
	public    int    val = 0; 			// int
	public const int _CID = -1238334080; public OutIntVal() { }
	public static OutIntVal _G = new OutIntVal();
	public override void writeObject(Toolkit.B2Output _out) {
		writeInt(_out, val);
	}
	public override void readObject(Toolkit.B2Input _in) {
		val = readInt(_in);
	}
	public static OutIntVal readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutIntVal readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutIntVal readInstance(Toolkit.B2Input _in) {
		OutIntVal _out_ = new OutIntVal();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "OutIntVal[val=" + val
		 + "]";
	}
}
}
