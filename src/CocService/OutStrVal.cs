/*
 * Wraps a single string as a B2Serial record and moves it through writeString and readString.
 * readInstance returns a new wrapper filled from bytes, a stream or a B2Input, and val starts
 * empty.
 */
using System.IO;
using System;

namespace CocService
{
public class OutStrVal : Toolkit.B2Serial
{
	public    string    val = string.Empty; 			// String
	public const int _CID = -946561026; public OutStrVal() { }
	public static OutStrVal _G = new OutStrVal();
	public override void writeObject(Toolkit.B2Output _out) {
		writeString(_out, val);
	}
	public override void readObject(Toolkit.B2Input _in) {
		val = readString(_in);
	}
	public static OutStrVal readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutStrVal readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutStrVal readInstance(Toolkit.B2Input _in) {
		OutStrVal _out_ = new OutStrVal();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "OutStrVal[val=" + val
		 + "]";
	}
}
}
