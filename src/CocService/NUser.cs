/*
 * Defines a player record that serializes itself field by field through the Toolkit.B2Serial
 * helpers, plus a wrapper that carries a list of such records. writeObject emits each field in a
 * fixed order and readObject consumes the same order, so together the two methods define one wire
 * layout and must change together. The static readInstance overloads wrap bytes or a stream in a
 * B2Input, build a fresh object and fill it through readObject. NUsers decodes its list by passing
 * the shared NUser._G instance to readList.
 */
using System.Collections;
using System.IO;
using System;

namespace CocService
{
/// <summary>
/// Holds one player's state in public fields with zero, false or empty-string defaults, so a newly
/// constructed instance can be written out even before any field is set.
/// </summary>
public class NUser : Toolkit.B2Serial
{
	public    int    id = 0; 			// int
	public    string    uuid = string.Empty; 			// String
	public    string    name = string.Empty; 			// String
	public    int    serverId = 0; 			// int
	public    int    lvl = 0; 			// int
	public    int    exp = 0; 			// int
	public    int    gold = 0; 			// int
	public    int    elixir = 0; 			// int
	public    int    darkElixir = 0; 			// int
	public    int    diamond = 0; 			// int
	public    int    points = 0; 			// int
	public    int    language = 0; 			// int
	public    bool    music = false; 			// boolean
	public    bool    soundEffect = false; 			// boolean
	public    long    shield = 0; 			// long
	public    int    lastAttackReportId = 0; 			// int
	public    int    guide = 0; 			// int
	public    int    maxBuildId = 0; 			// int
	/// <summary>
	/// Fields marked Date are held as long values and go through writeLong and readLong unchanged;
	/// the class does no date conversion.
	/// </summary>
	public    long    systemTime = 0; 			// Date
	public    long    lastBuildSpellDate = 0; 			// Date
	public    int    lastNpcId = 0; 			// int
	public    long    previousLoginDate = 0; 			// Date
	public    long    spellQuickenBeginDate = 0; 			// Date
	public    long    spellQuickenEndDate = 0; 			// Date
	public    string    randomName = string.Empty; 			// String
	public    long    lastMailId = 0; 			// long
	public    bool    isGM = false; 			// boolean
	public    long    lastBuildObstaclesDate = 0; 			// long
	public    long    lastNeedHelpDate = 0; 			// long
	public    long    topAllianceTime = 0; 			// Date
	public    int    canReseveCount = 0; 			// int
	public    int    medal = 0; 			// int
	public    long    gagEndDateGlobal = 0; 			// Date
	public    int    freeSkillCount = 0; 			// int
	public    long    gagEndDateAlliance = 0; 			// Date
	public    string    invitationCode = string.Empty; 			// String
	public    long    gagEndDatePrivate = 0; 			// Date
	public    long    freeHeroEndTime = 0; 			// Date
	public    int    lastLoginDiamond = 0; 			// int
	public    bool    is_Tip_buckle_Bing = false; 			// boolean
	/// <summary>
	/// The empty constructor leaves the field initializers as the only setup, which readInstance
	/// relies on before readObject overwrites the fields.
	/// </summary>
	public const int _CID = 74680633; public NUser() { }
	/// <summary>
	/// Shared instance built once when the type initializes; in these files it is used only as the
	/// element argument that NUsers passes to readList.
	/// </summary>
	public static NUser _G = new NUser();
	/// <summary>
	/// Writes all 40 fields in declaration order, each with the helper matching its type: int,
	/// string, bool or long. This sequence is the wire format, so inserting, removing or reordering
	/// a call here without the same change in readObject shifts every later field when the record
	/// is read back.
	/// </summary>
	public override void writeObject(Toolkit.B2Output _out) {
		writeInt(_out, id);
		writeString(_out, uuid);
		writeString(_out, name);
		writeInt(_out, serverId);
		writeInt(_out, lvl);
		writeInt(_out, exp);
		writeInt(_out, gold);
		writeInt(_out, elixir);
		writeInt(_out, darkElixir);
		writeInt(_out, diamond);
		writeInt(_out, points);
		writeInt(_out, language);
		writeBool(_out, music);
		writeBool(_out, soundEffect);
		// Shield is written as a long, which sits between bools and ints in the layout, so
		// changing its type also changes where the following fields start.
		writeLong(_out, shield);
		writeInt(_out, lastAttackReportId);
		writeInt(_out, guide);
		writeInt(_out, maxBuildId);
		writeLong(_out, systemTime);
		writeLong(_out, lastBuildSpellDate);
		writeInt(_out, lastNpcId);
		writeLong(_out, previousLoginDate);
		writeLong(_out, spellQuickenBeginDate);
		writeLong(_out, spellQuickenEndDate);
		writeString(_out, randomName);
		writeLong(_out, lastMailId);
		writeBool(_out, isGM);
		writeLong(_out, lastBuildObstaclesDate);
		writeLong(_out, lastNeedHelpDate);
		writeLong(_out, topAllianceTime);
		writeInt(_out, canReseveCount);
		writeInt(_out, medal);
		writeLong(_out, gagEndDateGlobal);
		writeInt(_out, freeSkillCount);
		writeLong(_out, gagEndDateAlliance);
		writeString(_out, invitationCode);
		writeLong(_out, gagEndDatePrivate);
		writeLong(_out, freeHeroEndTime);
		writeInt(_out, lastLoginDiamond);
		writeBool(_out, is_Tip_buckle_Bing);
	}
	/// <summary>
	/// Reads the fields back in exactly the order writeObject writes them and assigns every field,
	/// so a reused instance keeps no earlier values. The method checks no ranges or lengths; data
	/// written with a different layout puts values into the wrong fields.
	/// </summary>
	public override void readObject(Toolkit.B2Input _in) {
		id = readInt(_in);
		uuid = readString(_in);
		name = readString(_in);
		serverId = readInt(_in);
		lvl = readInt(_in);
		exp = readInt(_in);
		gold = readInt(_in);
		elixir = readInt(_in);
		darkElixir = readInt(_in);
		diamond = readInt(_in);
		points = readInt(_in);
		language = readInt(_in);
		music = readBool(_in);
		soundEffect = readBool(_in);
		shield = readLong(_in);
		lastAttackReportId = readInt(_in);
		guide = readInt(_in);
		maxBuildId = readInt(_in);
		systemTime = readLong(_in);
		lastBuildSpellDate = readLong(_in);
		lastNpcId = readInt(_in);
		previousLoginDate = readLong(_in);
		spellQuickenBeginDate = readLong(_in);
		spellQuickenEndDate = readLong(_in);
		randomName = readString(_in);
		lastMailId = readLong(_in);
		isGM = readBool(_in);
		lastBuildObstaclesDate = readLong(_in);
		lastNeedHelpDate = readLong(_in);
		topAllianceTime = readLong(_in);
		canReseveCount = readInt(_in);
		medal = readInt(_in);
		gagEndDateGlobal = readLong(_in);
		freeSkillCount = readInt(_in);
		gagEndDateAlliance = readLong(_in);
		invitationCode = readString(_in);
		gagEndDatePrivate = readLong(_in);
		freeHeroEndTime = readLong(_in);
		lastLoginDiamond = readInt(_in);
		is_Tip_buckle_Bing = readBool(_in);
	}
	/// <summary>
	/// Wraps raw bytes in a B2Input and defers to the B2Input overload, so every entry point shares
	/// one decoding path.
	/// </summary>
	public static NUser readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NUser readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	/// <summary>
	/// Creates a new NUser on each call instead of touching _G, then fills it through readObject,
	/// so results from separate calls share no state.
	/// </summary>
	public static NUser readInstance(Toolkit.B2Input _in) {
		NUser _out_ = new NUser();
		_out_.readObject(_in);
		return _out_;
	}
	/// <summary>
	/// Builds a debugging line that lists every field by name and value; date fields print as their
	/// raw long numbers.
	/// </summary>
	public string ToString(){
		return "NUser[id=" + id
		 + ", uuid=" + uuid
		 + ", name=" + name
		 + ", serverId=" + serverId
		 + ", lvl=" + lvl
		 + ", exp=" + exp
		 + ", gold=" + gold
		 + ", elixir=" + elixir
		 + ", darkElixir=" + darkElixir
		 + ", diamond=" + diamond
		 + ", points=" + points
		 + ", language=" + language
		 + ", music=" + music
		 + ", soundEffect=" + soundEffect
		 + ", shield=" + shield
		 + ", lastAttackReportId=" + lastAttackReportId
		 + ", guide=" + guide
		 + ", maxBuildId=" + maxBuildId
		 + ", systemTime=" + systemTime
		 + ", lastBuildSpellDate=" + lastBuildSpellDate
		 + ", lastNpcId=" + lastNpcId
		 + ", previousLoginDate=" + previousLoginDate
		 + ", spellQuickenBeginDate=" + spellQuickenBeginDate
		 + ", spellQuickenEndDate=" + spellQuickenEndDate
		 + ", randomName=" + randomName
		 + ", lastMailId=" + lastMailId
		 + ", isGM=" + isGM
		 + ", lastBuildObstaclesDate=" + lastBuildObstaclesDate
		 + ", lastNeedHelpDate=" + lastNeedHelpDate
		 + ", topAllianceTime=" + topAllianceTime
		 + ", canReseveCount=" + canReseveCount
		 + ", medal=" + medal
		 + ", gagEndDateGlobal=" + gagEndDateGlobal
		 + ", freeSkillCount=" + freeSkillCount
		 + ", gagEndDateAlliance=" + gagEndDateAlliance
		 + ", invitationCode=" + invitationCode
		 + ", gagEndDatePrivate=" + gagEndDatePrivate
		 + ", freeHeroEndTime=" + freeHeroEndTime
		 + ", lastLoginDiamond=" + lastLoginDiamond
		 + ", is_Tip_buckle_Bing=" + is_Tip_buckle_Bing
		 + "]";
	}
}

/// <summary>
/// Wraps a list of user records; users has no initializer and stays null until readObject assigns
/// it or a caller sets it.
/// </summary>
public class NUsers : Toolkit.B2Serial
{
	public    ArrayList users; 			// List<NUser>
	public const int _CID = -1979867558; public NUsers() { }
	public static NUsers _G = new NUsers();
	public override void writeObject(Toolkit.B2Output _out) {
		// The list encoding is left entirely to writeList; this class adds no count or header of
		// its own.
		writeList(_out, users);
	}
	public override void readObject(Toolkit.B2Input _in) {
		// Replaces users with whatever readList returns, passing NUser._G as the element argument
		// for this list.
		users = readList(_in, NUser._G);
	}
	public static NUsers readInstance(byte[] _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NUsers readInstance(Stream _in) { return readInstance(new Toolkit.B2Input(_in)); }
	public static NUsers readInstance(Toolkit.B2Input _in) {
		NUsers _out_ = new NUsers();
		_out_.readObject(_in);
		return _out_;
	}
	public string ToString(){
		return "NUsers[users=" + users
		 + "]";
	}
}
}
