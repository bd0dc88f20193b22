/*
 * Checks the client's data layer with no server or scene: binary tables and requests written with
 * `B2Output`/`B2Serial` and read back by their loaders and `B2Input`, big-endian values, list
 * templates, short socket reads, and JSON replies turned into `Hashtable`s and `ArrayList`s. Each
 * test builds its bytes in a `MemoryStream` and then reads them back or inspects them. The only
 * state the tests share is the loader cache, which the building-table test fills and `Dispose`
 * empties.
 */
using System;
using System.Collections;
using System.IO;
using CocService;
using Toolkit;
using Xunit;

public class DataLayerTests : IDisposable
{
	/// <summary>The loaders cache what they read: the test's table must not outlive it.</summary>
	public void Dispose()
	{
		// Without both steps, a later test would get this test's three rows instead of the real
		// table.
		data.SystemDataEntity.dataMap.Remove("buildings");
		data.DBuildings.Clear();
	}

	/// <summary>
	/// Serializes one object with its own `writeObject`, just as a table or request body would be
	/// written.
	/// </summary>
	static byte[] bytesOf(B2Serial o)
	{
		MemoryStream ms = new MemoryStream();
		o.writeObject(new B2Output(ms));
		return ms.ToArray();
	}

	[Fact]
	public void TableWrittenByItsWrapperIsReadBackByItsLoader()
	{
		Database.Building mine1 = new Database.Building { ID = 501, GID = 5, Lvl = 1, Name = "Gold_Mine", ResourceMax = 500 };
		Database.Building mine2 = new Database.Building { ID = 502, GID = 5, Lvl = 2, Name = "Gold_Mine", ResourceMax = 1000 };
		Database.Building hall = new Database.Building { ID = 201, GID = 2, Lvl = 1, Name = "Town_Hall" };
		// The wrapper's bytes replace the stored "buildings" table, and the `Clear` after it makes
		// `DBuildings` reload from them instead of from a cache.
		data.SystemDataEntity.dataMap["buildings"] = bytesOf(new Database.Buildings { datas = new ArrayList { mine1, mine2, hall } });
		data.DBuildings.Clear();

		Assert.Equal(1000, data.DBuildings.getByGidLvl(5, 2).ResourceMax);
		Assert.Equal("Town_Hall", data.DBuildings.getByGidLvl(2, 1).Name);
		// Group 5 has levels 1 and 2, so the highest level it holds is the 1000-capacity level-2
		// mine.
		Assert.Equal(2, data.DBuildings.maxLvl(5).Lvl);
		// A level that is not in the table gives null, not an exception.
		Assert.Null(data.DBuildings.getByGidLvl(5, 3));
	}

	class RecordingChannel : TcpChannel
	{
		/// <summary>
		/// Holds only the last `send` call, which is all one request needs.
		/// </summary>
		public string method;
		public byte[] buff;
		public void send(string method, byte[] buff, bool isAsynchronous)
		{
			this.method = method;
			this.buff = buff;
		}
	}

	/// <summary>
	/// Each character is folded in as h = 31*h + c, with overflow wrapping. For "ab": h = 97, then
	/// 31*97 + 98 = 3105.
	/// </summary>
	internal static int javaHash(string s)
	{
		int h = 0;
		foreach (char c in s) {
			h = unchecked(31 * h + c);
		}
		return h;
	}

	[Fact]
	public void RequestCarriesSessionCommandIdAndArgumentsInOrder()
	{
		RecordingChannel chn = new RecordingChannel();
		// The session uid goes out first in every request, so it is set before the call.
		CallCocServiceI.__uid = 42;
		new CocServiceImpl(chn).buildBuilding(true, 5, 2, "Gold", 100, 900, 10, 12, 3);

		Assert.Equal("buildBuilding", chn.method);
		B2Input i = new B2Input(chn.buff);
		Assert.Equal(42, i.readInt());
		// The command is identified by the name's hash, not by the name itself.
		Assert.Equal(javaHash("buildBuilding"), i.readInt());
		Assert.True(B2Serial.readBool(i));
		Assert.Equal(new[] { 5, 2 }, new[] { i.readInt(), i.readInt() });
		Assert.Equal("Gold", B2Serial.readString(i));
		Assert.Equal(new[] { 100, 900, 10, 12, 3 }, new[] { i.readInt(), i.readInt(), i.readInt(), i.readInt(), i.readInt() });
		// Nothing follows the last argument.
		Assert.Throws<EndOfStreamException>(() => i.readInt());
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
		// The whole written stream is compared before it is read back, so both the layout and the
		// round trip are checked.
		Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 2, 0xC3, 0xA9, 0xFF, 0xFF, 0xFF, 0xFF,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 1, 0x3F, 0xF8, 0, 0, 0, 0, 0, 0 }, ms.ToArray());

		B2Input i = new B2Input(ms.ToArray());
		Assert.Equal(0x01020304, B2Serial.readInt(i));
		Assert.Equal("é", B2Serial.readString(i));
		// A null string survives the round trip as null, not as an empty string.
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
		// `NTrap._G` is passed only as a template. Each entry gets its own object, and the
		// template stays untouched, as the `id` check below shows.
		ArrayList traps = B2Serial.readList(i, NTrap._G);
		Assert.Equal(2, traps.Count);
		Assert.Equal(3, ((NTrap)traps[0]).trapId);
		Assert.Equal(8, ((NTrap)traps[1]).id);
		Assert.NotSame(traps[0], traps[1]);
		Assert.Equal(0, NTrap._G.id);
		Assert.Equal(new ArrayList { 5, -6 }, B2Serial.readList(i, 0));
		Assert.Equal(new ArrayList { "a", "" }, B2Serial.readList(i, string.Empty));
		// An empty list comes back empty and a null list comes back null, so the two are kept
		// apart.
		Assert.Empty(B2Serial.readList(i, 0));
		Assert.Null(B2Serial.readList(i, 0));
		// A double is not an accepted template kind, so `readList` throws instead of guessing.
		Assert.Throws<ArgumentException>(() => B2Serial.readList(new B2Input(new byte[] { 0, 0, 0, 1 }), 1.0));

		// A container reads its entries with the template of its element type.
		ms = new MemoryStream();
		new NInviteUsers { inviteUsers = new ArrayList { new NInviteUser { uid = 4, name = "Ann", lvl = 2, points = 9 } } }.writeObject(new B2Output(ms));
		NInviteUser ann = (NInviteUser)NInviteUsers.readInstance(ms.ToArray()).inviteUsers[0];
		Assert.Equal(new object[] { 4, "Ann", 2, 9 }, new object[] { ann.uid, ann.name, ann.lvl, ann.points });
	}

	/// <summary>Hands out at most two bytes a read, as a socket may.</summary>
	class TrickleStream : MemoryStream
	{
		public TrickleStream(byte[] b) : base(b) { }
		public override int Read(byte[] buffer, int offset, int count)
		{
			// Caps every read at two bytes, so any reader that assumes one `Read` fills its
			// request would break here.
			return base.Read(buffer, offset, Math.Min(count, 2));
		}
	}

	[Fact]
	public void RepliesAreReadAcrossShortReadsNeverAheadAndFailWhenTheStreamEnds()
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
		// The stream holds 15 bytes. Position 13 shows that the reader stopped at the string's end
		// and left the two trailing 9s unread.
		Assert.Equal(13, s.Position);
		Assert.Throws<EndOfStreamException>(() => i.readInt());
		Assert.Throws<ArgumentNullException>(() => new B2Input((byte[])null));

		// A reply's body is read in full across short reads; a connection that closes before its end fails.
		byte[] body = new byte[4];
		Tcp.readFully(new TrickleStream(new byte[] { 1, 2, 3, 4 }), body, 0, 4);
		Assert.Equal(new byte[] { 1, 2, 3, 4 }, body);
		// Three bytes cannot fill four, so `readFully` throws when the stream ends instead of
		// returning a partial body.
		Assert.Throws<EndOfStreamException>(() => Tcp.readFully(new TrickleStream(new byte[] { 1, 2, 3 }), body, 0, 4));
	}

	[Fact]
	public void JsonDecodeGivesHashtablesArrayListsDoublesAndNullOnBadInput()
	{
		Hashtable map = (Hashtable)JSON.JsonDecode("{\"code\":\"ok\",\"n\":3,\"on\":true,\"none\":null,\"list\":[1,\"x\"]}");
		Assert.Equal("ok", map["code"]);
		// JSON numbers arrive as doubles, but 3.0 still prints as "3".
		Assert.Equal(3.0, map["n"]);
		Assert.Equal("3", map["n"].ToString());
		Assert.Equal(true, map["on"]);
		// A JSON null keeps its key, with a null value.
		Assert.True(map.ContainsKey("none") && map["none"] == null);
		Assert.Equal(new ArrayList { 1.0, "x" }, map["list"]);
		// `getInt` converts the double to an int.
		Assert.Equal(3, MapEx.getInt(map, "n"));
		Assert.Equal("ok", map.getString("code"));

		ArrayList servers = (ArrayList)JSON.JsonDecode("[{\"server_id\":1,\"name\":\"S1\",\"state\":1270}]");
		Assert.Equal(1270, MapEx.getInt((Hashtable)servers[0], "state"));
		Assert.Equal(-2.5e3, JSON.JsonDecode("-2.5e3"));

		// Truncated, non-JSON and empty input all give null, not an exception.
		Assert.Null(JSON.JsonDecode("{\"a\":"));
		Assert.Null(JSON.JsonDecode("not json"));
		Assert.Null(JSON.JsonDecode(""));
		// A null map reads as 0.
		Assert.Equal(0, MapEx.getInt(null, "code"));
	}
}
