/*
 * Pairs an integer status with a message string and serializes them in that order, the int first
 * and the string second, and readObject mirrors that order. readInstance decodes a new instance
 * from bytes, a stream or a B2Input. The class does not interpret either value; succ is stored and
 * sent exactly as given.
 */
using System.IO;
using System;

namespace CocService
{
public class ReturnStatus : Toolkit.B2Serial
{
	public    int    succ = 0; 			// int
	public    string    msg = string.Empty; 			// String
	public const int _CID = 991275362; public ReturnStatus() { }
	public static ReturnStatus _G = new ReturnStatus();
	public override void writeObject(Toolkit.B2Output _out) {
		writeInt(_out, succ);
		writeString(_out, msg);
	}
	public override void readObject(Toolkit.B2Input _in) {
		succ = readInt(_in);
		msg = readString(_in);
	}
	public static ReturnStatus readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static ReturnStatus readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static ReturnStatus readInstance(Toolkit.B2Input _in) {
		ReturnStatus _out_ = new ReturnStatus();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "ReturnStatus[succ=" + succ
		 + ", msg=" + msg
		 + "]";
	}
}
}
