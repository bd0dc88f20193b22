/*
 * Defines message classes for attack histories, attack mails, attack points, buildings,
 * characters, character factories, chats and user records, and converts each one to and from a
 * positional stream using the Toolkit B2Serial helpers. Each class pairs a writeObject, which
 * emits its fields in a fixed order, with a readObject, which reads them back in that same order.
 * Static readInstance overloads wrap a byte array or Stream in a B2Input and fill a new instance.
 * Plural-named classes hold one ArrayList of a singular class, so decoding can nest: a factory
 * list reads factories, and each factory reads its own item list.
 */
using System.IO;
using System;
using System.Collections;
using Toolkit;
namespace CocService{
/// <summary>
/// One attack-history entry. It holds two strings, two ints and a flag, and the write and read
/// methods below keep them in declaration order.
/// </summary>
public class NAttackHistory : B2Serial
{
	/// <summary>
	/// userName and allianceName start as string.Empty. An instance written before they are set
	/// hands string.Empty to writeString, not null.
	/// </summary>
	public const int _CID = 1087966078; 	public String userName = string.Empty;
	public String allianceName = string.Empty;
	public int allianceIcon;
	public int point;
	public bool isAttack;
	public NAttackHistory(){}
	public static NAttackHistory _G = new NAttackHistory();
	/// <summary>
	/// This call order is the wire layout. No call passes a field name, so the other side tells
	/// values apart only by their position. If you add, remove or reorder a call here, make the
	/// same change at the same position in readObject, or every later value lands in the wrong
	/// field.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeString(_out, userName );
		B2Serial.writeString(_out, allianceName );
		B2Serial.writeInt(_out, allianceIcon );
		B2Serial.writeInt(_out, point );
		B2Serial.writeBool(_out, isAttack );
	}

	/// <summary>
	/// Mirrors writeObject step for step and assigns all five fields. Reading into an instance that
	/// already holds data therefore leaves none of the earlier values behind.
	/// </summary>
	public override void readObject(B2Input _in) {
		userName = B2Serial.readString(_in);
		allianceName = B2Serial.readString(_in);
		allianceIcon = B2Serial.readInt(_in);
		point = B2Serial.readInt(_in);
		isAttack = B2Serial.readBool(_in);
	}

	/// <summary>
	/// Takes a whole buffer, wraps it in a B2Input and hands off to the B2Input overload, which
	/// does the decoding.
	/// </summary>
	public static NAttackHistory readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Does the same for a Stream. The B2Input is built around the stream and reads from it, so the
	/// caller decides where the stream is positioned when the call starts.
	/// </summary>
	public static NAttackHistory readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Creates a new object on every call instead of filling the shared _G instance, so separate
	/// reads never share state. If readObject throws partway through, the exception leaves this
	/// method and no half-filled object is returned.
	/// </summary>
	public static NAttackHistory readInstance( B2Input _in )
	{
        NAttackHistory object_ = new NAttackHistory();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackHistory[userName=" + userName + ", allianceName=" + allianceName + ", allianceIcon=" + allianceIcon + ", point=" + point + ", isAttack=" + isAttack + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A container whose only field is a list of NAttackHistory entries.
/// </summary>
public class NAttackHistorys : B2Serial
{
	/// <summary>
	/// historys is null on a new instance until a caller assigns it or readObject fills it.
	/// </summary>
	public const int _CID = -632789835; 	public ArrayList historys;
	public NAttackHistorys(){}
	public static NAttackHistorys _G = new NAttackHistorys();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, historys );
	}

	public override void readObject(B2Input _in) {
		// Only the reading side names the element type. writeList receives just the list, while
		// readList also receives NAttackHistory._G, the shared default instance of the element
		// class. If the element class changes, update this argument to match.
		historys = B2Serial.readList(_in, NAttackHistory._G);
	}

	public static NAttackHistorys readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackHistorys readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Same construction as the other readInstance overloads: a new object is filled from the input
	/// and returned.
	/// </summary>
	public static NAttackHistorys readInstance( B2Input _in )
	{
        NAttackHistorys object_ = new NAttackHistorys();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		// ArrayList does not override ToString, so this string shows the list's type name rather
		// than its entries.
		return "NAttackHistorys[historys=" + historys + "]";
	}
}
}
namespace CocService{
/// <summary>
/// One attack-mail record. It holds the enemy's id, name and level, four rob amounts, a star count,
/// a long createTime, alliance details and a nested list of NAttackMailObject entries.
/// </summary>
public class NAttackMail : B2Serial
{
	public const int _CID = 1603491597; 	public int id;
	public int attackReportId;
	public int enemyUserId;
	public String enemyUserName = string.Empty;
	public int enemyUserLvl;
	public int robGold;
	public int robElixir;
	public int robDarkElixir;
	public int robPoint;
	public int star;
	/// <summary>
	/// createTime is the only 64-bit field in this record and goes through writeLong and readLong.
	/// Every other number uses the int calls, so if its type changes, update both calls together.
	/// </summary>
	public long createTime;
	public int point;
	public int allianceId;
	public int allianceIcon;
	public String allianceName = string.Empty;
	/// <summary>
	/// Holds the NAttackMailObject entries once read. It is null on a new instance.
	/// </summary>
	public ArrayList attackMailCharacters;
	public bool canRevenge;
	public NAttackMail(){}
	public static NAttackMail _G = new NAttackMail();
	/// <summary>
	/// The nested list is written near the end, after allianceName and before canRevenge. A reader
	/// can reach canRevenge only after it has consumed the whole list.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeInt(_out, attackReportId );
		B2Serial.writeInt(_out, enemyUserId );
		B2Serial.writeString(_out, enemyUserName );
		B2Serial.writeInt(_out, enemyUserLvl );
		B2Serial.writeInt(_out, robGold );
		B2Serial.writeInt(_out, robElixir );
		B2Serial.writeInt(_out, robDarkElixir );
		B2Serial.writeInt(_out, robPoint );
		B2Serial.writeInt(_out, star );
		B2Serial.writeLong(_out, createTime );
		B2Serial.writeInt(_out, point );
		B2Serial.writeInt(_out, allianceId );
		B2Serial.writeInt(_out, allianceIcon );
		B2Serial.writeString(_out, allianceName );
		B2Serial.writeList(_out, attackMailCharacters );
		B2Serial.writeBool(_out, canRevenge );
	}

	/// <summary>
	/// Reads seventeen values in the exact order writeObject emits them. The long, the strings and
	/// the list sit at fixed positions between the ints, so each read call must match the write
	/// call at the same index.
	/// </summary>
	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		attackReportId = B2Serial.readInt(_in);
		enemyUserId = B2Serial.readInt(_in);
		enemyUserName = B2Serial.readString(_in);
		enemyUserLvl = B2Serial.readInt(_in);
		robGold = B2Serial.readInt(_in);
		robElixir = B2Serial.readInt(_in);
		robDarkElixir = B2Serial.readInt(_in);
		robPoint = B2Serial.readInt(_in);
		star = B2Serial.readInt(_in);
		createTime = B2Serial.readLong(_in);
		point = B2Serial.readInt(_in);
		allianceId = B2Serial.readInt(_in);
		allianceIcon = B2Serial.readInt(_in);
		allianceName = B2Serial.readString(_in);
		// Each element is decoded as an NAttackMailObject, and its four ints are read before the
		// next element starts. The element type passed here must match what the sender placed in
		// attackMailCharacters.
		attackMailCharacters = B2Serial.readList(_in,NAttackMailObject._G);
		canRevenge = B2Serial.readBool(_in);
	}

	public static NAttackMail readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackMail readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Returns a fully read mail, nested object list included, or throws before returning anything.
	/// </summary>
	public static NAttackMail readInstance( B2Input _in )
	{
        NAttackMail object_ = new NAttackMail();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackMail[id=" + id + ", attackReportId=" + attackReportId + ", enemyUserId=" + enemyUserId + ", enemyUserName=" + enemyUserName + ", enemyUserLvl=" + enemyUserLvl + ", robGold=" + robGold + ", robElixir=" + robElixir + ", robDarkElixir=" + robDarkElixir + ", robPoint=" + robPoint + ", star=" + star + ", createTime=" + createTime + ", point=" + point + ", allianceId=" + allianceId + ", allianceIcon=" + allianceIcon + ", allianceName=" + allianceName + ", attackMailCharacters=" + attackMailCharacters + ", canRevenge=" + canRevenge + "]";
	}
}
}
namespace CocService{
/// <summary>
/// The element type of NAttackMail.attackMailCharacters. Because its values are read inside that
/// list, changing its field count shifts every later element and the canRevenge flag that follows
/// the list.
/// </summary>
public class NAttackMailObject : B2Serial
{
	public const int _CID = -1618171732; 	public int objId;
	public int objType;
	public int num;
	public int lvl;
	public NAttackMailObject(){}
	public static NAttackMailObject _G = new NAttackMailObject();
	/// <summary>
	/// Emits four ints in the order objId, objType, num, lvl. readObject must consume them in that
	/// same order.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, objId );
		B2Serial.writeInt(_out, objType );
		B2Serial.writeInt(_out, num );
		B2Serial.writeInt(_out, lvl );
	}

	public override void readObject(B2Input _in) {
		objId = B2Serial.readInt(_in);
		objType = B2Serial.readInt(_in);
		num = B2Serial.readInt(_in);
		lvl = B2Serial.readInt(_in);
	}

	public static NAttackMailObject readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackMailObject readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Used directly for a single object. Inside a mail, the list reader in NAttackMail decodes
	/// these elements instead.
	/// </summary>
	public static NAttackMailObject readInstance( B2Input _in )
	{
        NAttackMailObject object_ = new NAttackMailObject();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackMailObject[objId=" + objId + ", objType=" + objType + ", num=" + num + ", lvl=" + lvl + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A batch of NAttackMail records. Reading it decodes two list levels: the mails, and then each
/// mail's own object list.
/// </summary>
public class NAttackMails : B2Serial
{
	public const int _CID = -1831367930; 	public ArrayList attackMails;
	public NAttackMails(){}
	public static NAttackMails _G = new NAttackMails();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, attackMails );
	}

	public override void readObject(B2Input _in) {
		// For example, two mails with three and one objects are read as: mail 1's fields up to
		// allianceName, its three objects, its canRevenge; then mail 2's fields, its one object,
		// its canRevenge.
		attackMails = B2Serial.readList(_in, NAttackMail._G);
	}

	public static NAttackMails readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackMails readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackMails readInstance( B2Input _in )
	{
        NAttackMails object_ = new NAttackMails();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackMails[attackMails=" + attackMails + "]";
	}
}
}
namespace CocService{
/// <summary>
/// One point in an attack: an object type, id and level, an x and y position, and a lazyTimeMs int.
/// </summary>
public class NAttackPoint : B2Serial
{
	public const int _CID = -1828180230; 	public int objType;
	public int objId;
	public int lvl;
	/// <summary>
	/// Unlike the int x and y in NBuilding, these coordinates are doubles. They go through
	/// writeDouble and readDouble, and changing their type means changing both calls.
	/// </summary>
	public double x;
	public double y;
	public int lazyTimeMs;
	public NAttackPoint(){}
	public static NAttackPoint _G = new NAttackPoint();
	/// <summary>
	/// The two doubles sit between the three leading ints and the trailing lazyTimeMs. Every read
	/// call must match the write call at the same position.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, objType );
		B2Serial.writeInt(_out, objId );
		B2Serial.writeInt(_out, lvl );
		B2Serial.writeDouble(_out, x );
		B2Serial.writeDouble(_out, y );
		B2Serial.writeInt(_out, lazyTimeMs );
	}

	public override void readObject(B2Input _in) {
		objType = B2Serial.readInt(_in);
		objId = B2Serial.readInt(_in);
		lvl = B2Serial.readInt(_in);
		x = B2Serial.readDouble(_in);
		y = B2Serial.readDouble(_in);
		lazyTimeMs = B2Serial.readInt(_in);
	}

	public static NAttackPoint readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackPoint readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackPoint readInstance( B2Input _in )
	{
        NAttackPoint object_ = new NAttackPoint();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackPoint[objType=" + objType + ", objId=" + objId + ", lvl=" + lvl + ", x=" + x + ", y=" + y + ", lazyTimeMs=" + lazyTimeMs + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A standalone list of NAttackPoint. NAttackReport carries the same element type in its own list,
/// so a change to NAttackPoint's layout alters both messages.
/// </summary>
public class NAttackPoints : B2Serial
{
	public const int _CID = -839012167; 	public ArrayList attackPoints;
	public NAttackPoints(){}
	public static NAttackPoints _G = new NAttackPoints();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, attackPoints );
	}

	public override void readObject(B2Input _in) {
		// Each element is read as an NAttackPoint, with its six values in that class's order.
		attackPoints = B2Serial.readList(_in, NAttackPoint._G);
	}

	public static NAttackPoints readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackPoints readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackPoints readInstance( B2Input _in )
	{
        NAttackPoints object_ = new NAttackPoints();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackPoints[attackPoints=" + attackPoints + "]";
	}
}
}
namespace CocService{
/// <summary>
/// An attack report holding an id, a sumMs int and an ordered list of attack points.
/// </summary>
public class NAttackReport : B2Serial
{
	public const int _CID = -790779638; 	public int id;
	public int sumMs;
	public ArrayList attackPoints;
	public NAttackReport(){}
	public static NAttackReport _G = new NAttackReport();
	/// <summary>
	/// The two ints are written before the list, so a reader has id and sumMs before it starts on
	/// the points.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeInt(_out, sumMs );
		B2Serial.writeList(_out, attackPoints );
	}

	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		sumMs = B2Serial.readInt(_in);
		// The list is the last field, so it ends the report. The points come back in the order
		// they were written.
		attackPoints = B2Serial.readList(_in,NAttackPoint._G);
	}

	public static NAttackReport readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackReport readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NAttackReport readInstance( B2Input _in )
	{
        NAttackReport object_ = new NAttackReport();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NAttackReport[id=" + id + ", sumMs=" + sumMs + ", attackPoints=" + attackPoints + "]";
	}
}
}
namespace CocService{
/// <summary>
/// One building record. It holds ids, an int grid position, two capacity amounts, a long upgradeTm,
/// two flags and a long beginReseveDate.
/// </summary>
public class NBuilding : B2Serial
{
	public const int _CID = -613529310; 	public int id;
	public int bid;
	public int uid;
	public int lvl;
	public int x;
	public int y;
	public int capacityGold;
	public int capacityElixir;
	public long upgradeTm;
	/// <summary>
	/// The two bools sit between the two longs. If broken and isReseve were swapped on one side
	/// only, the data would still decode, but the two values would silently trade places.
	/// </summary>
	public bool broken;
	public bool isReseve;
	public long beginReseveDate;
	public NBuilding(){}
	public static NBuilding _G = new NBuilding();
	/// <summary>
	/// Writes eight ints, a long, two bools and a long, in that order. readObject reads them back
	/// the same way.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeInt(_out, bid );
		B2Serial.writeInt(_out, uid );
		B2Serial.writeInt(_out, lvl );
		B2Serial.writeInt(_out, x );
		B2Serial.writeInt(_out, y );
		B2Serial.writeInt(_out, capacityGold );
		B2Serial.writeInt(_out, capacityElixir );
		B2Serial.writeLong(_out, upgradeTm );
		B2Serial.writeBool(_out, broken );
		B2Serial.writeBool(_out, isReseve );
		B2Serial.writeLong(_out, beginReseveDate );
	}

	/// <summary>
	/// Assigns all twelve fields in the order writeObject wrote them. A shift of even one call
	/// moves every later value into the wrong field.
	/// </summary>
	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		bid = B2Serial.readInt(_in);
		uid = B2Serial.readInt(_in);
		lvl = B2Serial.readInt(_in);
		x = B2Serial.readInt(_in);
		y = B2Serial.readInt(_in);
		capacityGold = B2Serial.readInt(_in);
		capacityElixir = B2Serial.readInt(_in);
		upgradeTm = B2Serial.readLong(_in);
		broken = B2Serial.readBool(_in);
		isReseve = B2Serial.readBool(_in);
		beginReseveDate = B2Serial.readLong(_in);
	}

	public static NBuilding readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NBuilding readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	/// <summary>
	/// Builds a new NBuilding from the input. NBuildings decodes its list elements with readList
	/// instead of calling this method.
	/// </summary>
	public static NBuilding readInstance( B2Input _in )
	{
        NBuilding object_ = new NBuilding();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NBuilding[id=" + id + ", bid=" + bid + ", uid=" + uid + ", lvl=" + lvl + ", x=" + x + ", y=" + y + ", capacityGold=" + capacityGold + ", capacityElixir=" + capacityElixir + ", upgradeTm=" + upgradeTm + ", broken=" + broken + ", isReseve=" + isReseve + ", beginReseveDate=" + beginReseveDate + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A container whose only field is a list of NBuilding records.
/// </summary>
public class NBuildings : B2Serial
{
	public const int _CID = -1839539311; 	public ArrayList buildings;
	public NBuildings(){}
	public static NBuildings _G = new NBuildings();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, buildings );
	}

	public override void readObject(B2Input _in) {
		// Each list element is read as an NBuilding, with twelve values per element.
		buildings = B2Serial.readList(_in, NBuilding._G);
	}

	public static NBuildings readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NBuildings readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NBuildings readInstance( B2Input _in )
	{
        NBuildings object_ = new NBuildings();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NBuildings[buildings=" + buildings + "]";
	}
}
}
namespace CocService{
/// <summary>
/// One character entry made of four ints, written and read in the order id, uid, num, lvl.
/// </summary>
public class NCharacter : B2Serial
{
	public const int _CID = 1125012091; 	public int id;
	public int uid;
	public int num;
	public int lvl;
	public NCharacter(){}
	public static NCharacter _G = new NCharacter();
	/// <summary>
	/// Emits the four ints in declaration order. Keep readObject in step with this order.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeInt(_out, uid );
		B2Serial.writeInt(_out, num );
		B2Serial.writeInt(_out, lvl );
	}

	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		uid = B2Serial.readInt(_in);
		num = B2Serial.readInt(_in);
		lvl = B2Serial.readInt(_in);
	}

	public static NCharacter readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacter readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacter readInstance( B2Input _in )
	{
        NCharacter object_ = new NCharacter();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacter[id=" + id + ", uid=" + uid + ", num=" + num + ", lvl=" + lvl + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A factory record. Its list of NCharacterFactoryItem entries comes first, followed by cooldown,
/// userBuildingId and two long dates.
/// </summary>
public class NCharacterFactory : B2Serial
{
	public const int _CID = -52050417; 	public ArrayList items;
	public long cooldown;
	public int userBuildingId;
	public long quickenBeginDate;
	public long quickenEndDate;
	public NCharacterFactory(){}
	public static NCharacterFactory _G = new NCharacterFactory();
	/// <summary>
	/// The list is written before any scalar field. A reader must consume every item before it can
	/// reach cooldown.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, items );
		B2Serial.writeLong(_out, cooldown );
		B2Serial.writeInt(_out, userBuildingId );
		B2Serial.writeLong(_out, quickenBeginDate );
		B2Serial.writeLong(_out, quickenEndDate );
	}

	public override void readObject(B2Input _in) {
		// Reads the item list first and then the four scalars, matching writeObject. cooldown and
		// the two dates use the long calls, while userBuildingId uses the int call.
		items = B2Serial.readList(_in, NCharacterFactoryItem._G);
		cooldown = B2Serial.readLong(_in);
		userBuildingId = B2Serial.readInt(_in);
		quickenBeginDate = B2Serial.readLong(_in);
		quickenEndDate = B2Serial.readLong(_in);
	}

	public static NCharacterFactory readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterFactory readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterFactory readInstance( B2Input _in )
	{
        NCharacterFactory object_ = new NCharacterFactory();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacterFactory[items=" + items + ", cooldown=" + cooldown + ", userBuildingId=" + userBuildingId + ", quickenBeginDate=" + quickenBeginDate + ", quickenEndDate=" + quickenEndDate + "]";
	}
}
}
namespace CocService{
/// <summary>
/// One item in a factory's queue, made of three ints: id, characterId and num.
/// </summary>
public class NCharacterFactoryItem : B2Serial
{
	public const int _CID = -376891966; 	public int id;
	public int characterId;
	public int num;
	public NCharacterFactoryItem(){}
	public static NCharacterFactoryItem _G = new NCharacterFactoryItem();
	/// <summary>
	/// Emits the three ints in declaration order. A change here shifts every later item in the
	/// owning factory's list, as well as that factory's scalar fields.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeInt(_out, characterId );
		B2Serial.writeInt(_out, num );
	}

	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		characterId = B2Serial.readInt(_in);
		num = B2Serial.readInt(_in);
	}

	public static NCharacterFactoryItem readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterFactoryItem readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterFactoryItem readInstance( B2Input _in )
	{
        NCharacterFactoryItem object_ = new NCharacterFactoryItem();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacterFactoryItem[id=" + id + ", characterId=" + characterId + ", num=" + num + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A list of factories. Reading it decodes three levels: the factory list, each factory's item
/// list, and that factory's scalars before moving to the next factory.
/// </summary>
public class NCharacterFactorys : B2Serial
{
	public const int _CID = -1613562812; 	public ArrayList characterFactorys;
	public NCharacterFactorys(){}
	public static NCharacterFactorys _G = new NCharacterFactorys();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, characterFactorys );
	}

	public override void readObject(B2Input _in) {
		// For example, with two factories holding three and zero items, the reader takes factory
		// 1's three items and then its four scalars, then factory 2's empty list and then its four
		// scalars.
		characterFactorys = B2Serial.readList(_in, NCharacterFactory._G);
	}

	public static NCharacterFactorys readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterFactorys readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterFactorys readInstance( B2Input _in )
	{
        NCharacterFactorys object_ = new NCharacterFactorys();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacterFactorys[characterFactorys=" + characterFactorys + "]";
	}
}
}
namespace CocService{
/// <summary>
/// Pairs a characterId with a lvl. Both are ints, written and read in that order.
/// </summary>
public class NCharacterLvl : B2Serial
{
	public const int _CID = 1605469095; 	public int characterId;
	public int lvl;
	public NCharacterLvl(){}
	public static NCharacterLvl _G = new NCharacterLvl();
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, characterId );
		B2Serial.writeInt(_out, lvl );
	}

	/// <summary>
	/// Reads characterId before lvl, matching writeObject.
	/// </summary>
	public override void readObject(B2Input _in) {
		characterId = B2Serial.readInt(_in);
		lvl = B2Serial.readInt(_in);
	}

	public static NCharacterLvl readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterLvl readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterLvl readInstance( B2Input _in )
	{
        NCharacterLvl object_ = new NCharacterLvl();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacterLvl[characterId=" + characterId + ", lvl=" + lvl + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A container whose only field is a list of NCharacterLvl pairs.
/// </summary>
public class NCharacterLvls : B2Serial
{
	public const int _CID = -1770065492; 	public ArrayList characterLvls;
	public NCharacterLvls(){}
	public static NCharacterLvls _G = new NCharacterLvls();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, characterLvls );
	}

	public override void readObject(B2Input _in) {
		// Each element is read as an NCharacterLvl, taking two ints per element.
		characterLvls = B2Serial.readList(_in, NCharacterLvl._G);
	}

	public static NCharacterLvls readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterLvls readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacterLvls readInstance( B2Input _in )
	{
        NCharacterLvls object_ = new NCharacterLvls();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacterLvls[characterLvls=" + characterLvls + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A container whose only field is a list of NCharacter entries.
/// </summary>
public class NCharacters : B2Serial
{
	public const int _CID = 515636568; 	public ArrayList characters;
	public NCharacters(){}
	public static NCharacters _G = new NCharacters();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, characters );
	}

	public override void readObject(B2Input _in) {
		// Each element is read as an NCharacter, taking four ints per element.
		characters = B2Serial.readList(_in, NCharacter._G);
	}

	public static NCharacters readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacters readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCharacters readInstance( B2Input _in )
	{
        NCharacters object_ = new NCharacters();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NCharacters[characters=" + characters + "]";
	}
}
}
namespace CocService{
/// <summary>
/// One chat line. It holds the sender's id, name and level, the text, a long createDate, and the
/// ints topic and topic_target_id.
/// </summary>
public class NChat : B2Serial
{
	public const int _CID = 74133702; 	public int id;
	public int fromUser;
	/// <summary>
	/// fromUserName and content start as string.Empty, so an instance written before they are set
	/// passes empty strings to writeString.
	/// </summary>
	public String fromUserName = string.Empty;
	public int fromUserLvl;
	public String content = string.Empty;
	public long createDate;
	public int topic;
	public int topic_target_id;
	public NChat(){}
	public static NChat _G = new NChat();
	/// <summary>
	/// The two strings alternate with ints: fromUserName comes after fromUser, and content comes
	/// after fromUserLvl. The read side must keep that same alternation.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeInt(_out, fromUser );
		B2Serial.writeString(_out, fromUserName );
		B2Serial.writeInt(_out, fromUserLvl );
		B2Serial.writeString(_out, content );
		B2Serial.writeLong(_out, createDate );
		B2Serial.writeInt(_out, topic );
		B2Serial.writeInt(_out, topic_target_id );
	}

	/// <summary>
	/// Reads the eight values back in writeObject's order, with the long createDate between content
	/// and topic.
	/// </summary>
	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		fromUser = B2Serial.readInt(_in);
		fromUserName = B2Serial.readString(_in);
		fromUserLvl = B2Serial.readInt(_in);
		content = B2Serial.readString(_in);
		createDate = B2Serial.readLong(_in);
		topic = B2Serial.readInt(_in);
		topic_target_id = B2Serial.readInt(_in);
	}

	public static NChat readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NChat readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NChat readInstance( B2Input _in )
	{
        NChat object_ = new NChat();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NChat[id=" + id + ", fromUser=" + fromUser + ", fromUserName=" + fromUserName + ", fromUserLvl=" + fromUserLvl + ", content=" + content + ", createDate=" + createDate + ", topic=" + topic + ", topic_target_id=" + topic_target_id + "]";
	}
}
}
namespace CocService{
/// <summary>
/// A container whose only field is a list of NChat entries.
/// </summary>
public class NChats : B2Serial
{
	public const int _CID = -1996822419; 	public ArrayList chats;
	public NChats(){}
	public static NChats _G = new NChats();
	public override void writeObject(B2Output _out) {
		B2Serial.writeList(_out, chats );
	}

	public override void readObject(B2Input _in) {
		// Each element is read as an NChat, and one message's eight values are read before the
		// next message starts.
		chats = B2Serial.readList(_in, NChat._G);
	}

	public static NChats readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NChats readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NChats readInstance( B2Input _in )
	{
        NChats object_ = new NChats();
		object_.readObject(  _in );
		return object_;
	}

	public string ToString() {
		return "NChats[chats=" + chats + "]";
	}
}
}
namespace CocService{
/// <summary>
/// Holds an int id plus card and pass strings. Both strings default to string.Empty.
/// </summary>
public class NCmUser : B2Serial
{
	public const int _CID = -1767694013; 	public int id;
	public String card = string.Empty;
	public String pass = string.Empty;
	public NCmUser(){}
	public static NCmUser _G = new NCmUser();
	/// <summary>
	/// pass goes to writeString in the same way as card. The masking done in ToString has no effect
	/// on what is serialized.
	/// </summary>
	public override void writeObject(B2Output _out) {
		B2Serial.writeInt(_out, id );
		B2Serial.writeString(_out, card );
		B2Serial.writeString(_out, pass );
	}

	/// <summary>
	/// Reads id, then card, then pass, mirroring writeObject.
	/// </summary>
	public override void readObject(B2Input _in) {
		id = B2Serial.readInt(_in);
		card = B2Serial.readString(_in);
		pass = B2Serial.readString(_in);
	}

	public static NCmUser readInstance(byte[] _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCmUser readInstance(Stream _in)
	{
		return readInstance(new B2Input(_in));
	}

	public static NCmUser readInstance( B2Input _in )
	{
        NCmUser object_ = new NCmUser();
		object_.readObject(  _in );
		return object_;
	}

	/// <summary>
	/// Prints *** in place of pass, so the pass value never appears in this string. The id and card
	/// are still printed in full.
	/// </summary>
	public string ToString() {
		return "NCmUser[id=" + id + ", card=" + card + ", pass=***]";
	}
}
}
