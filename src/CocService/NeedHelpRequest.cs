/*
 * Serializes a request record that holds two character counts, a creation time, and the requesting
 * user's id, name and level, plus a wrapper that carries a list of these records. writeObject and
 * readObject share one field order, and readInstance builds a new object on each call from bytes,
 * a stream or a B2Input. NeedHelpRequests decodes its list by passing NeedHelpRequest._G to
 * readList.
 */
using System.Collections;
using System.IO;
using System;

namespace CocService
{
public class NeedHelpRequest : Toolkit.B2Serial
{
	public    int    id = 0; 			// int
	public    int    needCharacter = 0; 			// int
	public    int    existingCharacter = 0; 			// int
	public    long    createDate = 0; 			// long
	public    int    userId = 0; 			// int
	public    string    userName = string.Empty; 			// String
	public    int    lvl = 0; 			// int
	public const int _CID = 2108095864; public NeedHelpRequest() { }
	public static NeedHelpRequest _G = new NeedHelpRequest();
	/// <summary>
	/// The field order here is int, int, int, long, int, string, int, and readObject consumes the
	/// same order. A change to one method needs the matching change in the other, or userName and
	/// lvl would be read from the wrong positions.
	/// </summary>
	public override void writeObject(Toolkit.B2Output _out) {
		writeInt(_out, id);
		writeInt(_out, needCharacter);
		writeInt(_out, existingCharacter);
		writeLong(_out, createDate);
		writeInt(_out, userId);
		writeString(_out, userName);
		writeInt(_out, lvl);
	}
	public override void readObject(Toolkit.B2Input _in) {
		id = readInt(_in);
		needCharacter = readInt(_in);
		existingCharacter = readInt(_in);
		createDate = readLong(_in);
		userId = readInt(_in);
		userName = readString(_in);
		lvl = readInt(_in);
	}
	public static NeedHelpRequest readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NeedHelpRequest readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NeedHelpRequest readInstance(Toolkit.B2Input _in) {
		NeedHelpRequest _out_ = new NeedHelpRequest();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "NeedHelpRequest[id=" + id
		 + ", needCharacter=" + needCharacter
		 + ", existingCharacter=" + existingCharacter
		 + ", createDate=" + createDate
		 + ", userId=" + userId
		 + ", userName=" + userName
		 + ", lvl=" + lvl
		 + "]";
	}
}

public class NeedHelpRequests : Toolkit.B2Serial
{
	/// <summary>
	/// Starts null; only readObject or a caller assigns it.
	/// </summary>
	public    ArrayList requests; 			// List<NeedHelpRequest>
	public const int _CID = 926462459; public NeedHelpRequests() { }
	public static NeedHelpRequests _G = new NeedHelpRequests();
	public override void writeObject(Toolkit.B2Output _out) {
		writeList(_out, requests);
	}
	public override void readObject(Toolkit.B2Input _in) {
		// Replaces the reference with whatever readList returns for the NeedHelpRequest._G element
		// argument.
		requests = readList(_in, NeedHelpRequest._G);
	}
	public static NeedHelpRequests readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NeedHelpRequests readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NeedHelpRequests readInstance(Toolkit.B2Input _in) {
		NeedHelpRequests _out_ = new NeedHelpRequests();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "NeedHelpRequests[requests=" + requests
		 + "]";
	}
}
}
