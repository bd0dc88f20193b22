/*
 * Serializes a list of resource entries, where each entry names a resource type as a string and
 * carries a count and a building id. RobResource leaves its list to writeList and readList and
 * passes RobResourceItem._G as the element argument. RobResourceItem writes and reads its three
 * fields in one shared order. In both classes, the readInstance overloads wrap bytes or a stream
 * in a B2Input and fill a new object through readObject.
 */
using System.Collections;
using System.IO;
using System;

namespace CocService
{
public class RobResource : Toolkit.B2Serial
{
	/// <summary>
	/// Null until readObject or a caller assigns it.
	/// </summary>
	public    ArrayList items; 			// List<RobResourceItem>
	public const int _CID = 1322382547; public RobResource() { }
	public static RobResource _G = new RobResource();
	public override void writeObject(Toolkit.B2Output _out) {
		writeList(_out, items);
	}
	public override void readObject(Toolkit.B2Input _in) {
		items = readList(_in, RobResourceItem._G);
	}
	public static RobResource readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static RobResource readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static RobResource readInstance(Toolkit.B2Input _in) {
		RobResource _out_ = new RobResource();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "RobResource[items=" + items
		 + "]";
	}
}

public class RobResourceItem : Toolkit.B2Serial
{
	public    string    resourceType = string.Empty; 			// String
	public    int    num = 0; 			// int
	public    int    userBuildingId = 0; 			// int
	public const int _CID = -126336378; public RobResourceItem() { }
	public static RobResourceItem _G = new RobResourceItem();
	/// <summary>
	/// The order is string, int, int, and readObject reads the same sequence. The two methods must
	/// change together; otherwise num and userBuildingId would each be read from the other's
	/// position.
	/// </summary>
	public override void writeObject(Toolkit.B2Output _out) {
		writeString(_out, resourceType);
		writeInt(_out, num);
		writeInt(_out, userBuildingId);
	}
	public override void readObject(Toolkit.B2Input _in) {
		resourceType = readString(_in);
		num = readInt(_in);
		userBuildingId = readInt(_in);
	}
	public static RobResourceItem readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static RobResourceItem readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static RobResourceItem readInstance(Toolkit.B2Input _in) {
		RobResourceItem _out_ = new RobResourceItem();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "RobResourceItem[resourceType=" + resourceType
		 + ", num=" + num
		 + ", userBuildingId=" + userBuildingId
		 + "]";
	}
}
}
