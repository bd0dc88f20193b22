/*
 * Carries a list of strings as one B2Serial record and leaves the list encoding to writeList and
 * readList. val starts null, and readObject replaces it with the decoded list. readInstance builds
 * a new wrapper from bytes, a stream or a B2Input.
 */
using System.Collections;
using System.IO;
using System;

namespace CocService
{
public class OutStrListVal : Toolkit.B2Serial
{
	public    ArrayList val; 			// List<String>
	public const int _CID = -1452698624; public OutStrListVal() { }
	public static OutStrListVal _G = new OutStrListVal();
	public override void writeObject(Toolkit.B2Output _out) {
		writeList(_out, val);
	}
	public override void readObject(Toolkit.B2Input _in) {
		val = readList(_in, string.Empty);
	}
	public static OutStrListVal readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutStrListVal readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static OutStrListVal readInstance(Toolkit.B2Input _in) {
		OutStrListVal _out_ = new OutStrListVal();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "OutStrListVal[val=" + val
		 + "]";
	}
}
}
