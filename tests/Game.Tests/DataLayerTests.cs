using System;
using System.Collections;
using System.IO;
using CocService;
using Toolkit;
using Xunit;

public class DataLayerTests
{
	static byte[] bytesOf(B2Serial o)
	{
		MemoryStream ms = new MemoryStream();
		o.writeObject(new B2Output(ms));
		return ms.ToArray();
	}

	[Fact]
	public void TableWrittenByItsWrapperIsReadBackByItsLoader()
	{
		Database.TownhallLevel lvl1 = new Database.TownhallLevel { ID = 1, Name = "TH1", Cannon = 2, GoldMine = 3 };
		Database.TownhallLevel lvl2 = new Database.TownhallLevel { ID = 2, Name = "TH2", Cannon = 4 };
		Database.TownhallLevels table = new Database.TownhallLevels { datas = new ArrayList { lvl1, lvl2 } };
		data.SystemDataEntity.dataMap["townhall_levels"] = bytesOf(table);
		data.DTownhallLevels.Clear();

		Assert.Equal("TH2", data.DTownhallLevels.getById(2).Name);
		Assert.Equal(3, data.DTownhallLevels.getNumByLvlAndName(1, "Gold_Mine"));
		Assert.Equal(4, data.DTownhallLevels.getNumByLvlAndName(2, "Cannon"));
	}

	[Fact]
	public void ValuesAreBigEndianAsJavaWritesThem()
	{
		MemoryStream ms = new MemoryStream();
		B2Output o = new B2Output(ms);
		B2Serial.writeInt(o, 0x01020304);
		B2Serial.writeString(o, "é");
		B2Serial.writeString(o, null);
		B2Serial.writeLong(o, -2L);
		B2Serial.writeBool(o, true);
		B2Serial.writeDouble(o, 1.5);
		Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 2, 0xC3, 0xA9, 0xFF, 0xFF, 0xFF, 0xFF,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 1, 0x3F, 0xF8, 0, 0, 0, 0, 0, 0 }, ms.ToArray());

		B2Input i = new B2Input(ms.ToArray());
		Assert.Equal(0x01020304, B2Serial.readInt(i));
		Assert.Equal("é", B2Serial.readString(i));
		Assert.Null(B2Serial.readString(i));
		Assert.Equal(-2L, B2Serial.readLong(i));
		Assert.True(B2Serial.readBool(i));
		Assert.Equal(1.5, B2Serial.readDouble(i));
	}

	[Fact]
	public void ReadListBuildsANewElementPerEntryForEachKindOfTemplate()
	{
		MemoryStream ms = new MemoryStream();
		B2Output o = new B2Output(ms);
		B2Serial.writeList(o, new ArrayList { new NTrap { id = 7, trapId = 3 }, new NTrap { id = 8 } });
		B2Serial.writeList(o, new ArrayList { 5, -6 });
		B2Serial.writeList(o, new ArrayList { "a", "" });
		B2Serial.writeList(o, new ArrayList());
		B2Serial.writeList(o, null);

		B2Input i = new B2Input(ms.ToArray());
		ArrayList traps = B2Serial.readList(i, NTrap._G);
		Assert.Equal(2, traps.Count);
		Assert.Equal(3, ((NTrap)traps[0]).trapId);
		Assert.Equal(8, ((NTrap)traps[1]).id);
		Assert.NotSame(traps[0], traps[1]);
		Assert.Equal(0, NTrap._G.id);
		Assert.Equal(new ArrayList { 5, -6 }, B2Serial.readList(i, 0));
		Assert.Equal(new ArrayList { "a", "" }, B2Serial.readList(i, string.Empty));
		Assert.Empty(B2Serial.readList(i, 0));
		Assert.Null(B2Serial.readList(i, 0));
		Assert.Throws<ArgumentException>(() => B2Serial.readList(new B2Input(new byte[] { 0, 0, 0, 1 }), 1.0));
	}

	/// <summary>Hands out at most two bytes a read, as a socket may.</summary>
	class TrickleStream : MemoryStream
	{
		public TrickleStream(byte[] b) : base(b) { }
		public override int Read(byte[] buffer, int offset, int count)
		{
			return base.Read(buffer, offset, Math.Min(count, 2));
		}
	}

	[Fact]
	public void B2InputWaitsOutShortReadsAndNeverReadsAhead()
	{
		MemoryStream ms = new MemoryStream();
		B2Output o = new B2Output(ms);
		B2Serial.writeInt(o, 123456789);
		B2Serial.writeString(o, "hello");
		o.write(new byte[] { 9, 9 });
		TrickleStream s = new TrickleStream(ms.ToArray());

		B2Input i = new B2Input(s);
		Assert.Equal(123456789, i.readInt());
		Assert.Equal("hello", B2Serial.readString(i));
		Assert.Equal(13, s.Position);
		Assert.Throws<EndOfStreamException>(() => i.readInt());
		Assert.Throws<ArgumentNullException>(() => new B2Input((byte[])null));
	}

	[Fact]
	public void JsonDecodeGivesHashtablesArrayListsDoublesAndNullOnBadInput()
	{
		Hashtable map = (Hashtable)JSON.JsonDecode("{\"code\":\"ok\",\"n\":3,\"on\":true,\"none\":null,\"list\":[1,\"x\"]}");
		Assert.Equal("ok", map["code"]);
		Assert.Equal(3.0, map["n"]);
		Assert.Equal("3", map["n"].ToString());
		Assert.Equal(true, map["on"]);
		Assert.True(map.ContainsKey("none") && map["none"] == null);
		Assert.Equal(new ArrayList { 1.0, "x" }, map["list"]);
		Assert.Equal(3, MapEx.getInt(map, "n"));
		Assert.Equal("ok", map.getString("code"));

		ArrayList servers = (ArrayList)JSON.JsonDecode("[{\"server_id\":1,\"name\":\"S1\",\"state\":1270}]");
		Assert.Equal(1270, MapEx.getInt((Hashtable)servers[0], "state"));
		Assert.Equal(-2.5e3, JSON.JsonDecode("-2.5e3"));

		Assert.Null(JSON.JsonDecode("{\"a\":"));
		Assert.Null(JSON.JsonDecode("not json"));
		Assert.Null(JSON.JsonDecode(""));
		Assert.Equal(0, MapEx.getInt(null, "code"));
	}
}
