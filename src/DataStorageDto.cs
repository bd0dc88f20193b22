/*
 * Plain data records for the player's base, army, alliance, mail, attack and task state, most of
 * them holding ints that are read and written only through DataStorageRules. Nearly every int
 * property keeps its backing field in the form returned by encodeInteger and hands callers the
 * result of decodeInteger, so code outside these classes never reads the raw field. Several
 * records store only a group id (gid) or object id and look up their static definition and display
 * text on demand in the data.D* tables, rebuilding the result on each call. A few lookups depend
 * on global current-user state (StorageStruct.my, UIDataUtil.currStUser), so they need that state
 * loaded first. The StAttack resource and progress setters also refresh the attack screen on every
 * write.
 */
using System.Collections;

/// <summary>
/// Factory state for a building: the building id is kept encoded, while cooldown, speedBegin and
/// speedEnd are plain longs; items starts as an empty ArrayList, so it is non-null unless
/// reassigned.
/// </summary>
public class StCharacterFactory
{
    private int _userBuildingId;
    /// <summary>
    /// All encoded properties in these records follow this pattern: the setter writes the value and
    /// then overwrites the field with encodeInteger of it, and the getter returns decodeInteger of
    /// the field. A freshly constructed object therefore holds 0 in the field, and its getter
    /// returns decodeInteger(0), not a value that was ever set.
    /// </summary>
    public int userBuildingId
    {
        get
        {
            return DataStorageRules.decodeInteger(_userBuildingId);
        }
        set
        {
            _userBuildingId = value;
            _userBuildingId = DataStorageRules.encodeInteger(_userBuildingId);
        }
    }
    public long cooldown;
    public long speedBegin;
    public long speedEnd;
    public ArrayList items = new ArrayList();

}
/// <summary>
/// Spell factory entry pairing an encoded spell id with an encoded count; the property is named
/// spellId while its backing field is _spellGid.
/// </summary>
public class StSpellFactory
{
    private int _spellGid;
    public int spellId
    {
        get
        {
            return DataStorageRules.decodeInteger(_spellGid);
        }
        set
        {
            _spellGid = value;
            _spellGid = DataStorageRules.encodeInteger(_spellGid);

        }
    }

    private int _num;
    public int num
    {
        get
        {
            return DataStorageRules.decodeInteger(_num);
        }
        set
        {
            _num = value;
            _num = DataStorageRules.encodeInteger(_num);

        }

    }
}
/// <summary>
/// Research slot: objectType chooses whether objectId is read as a spell or a character id, and
/// upgradeDate is a plain long.
/// </summary>
public class StLaboratoryfactory
{
    /// <summary>
    /// These are compared with the decoded objectType, so a value of 1 or 2 must be written through
    /// the objectType setter and not into _objectType directly.
    /// </summary>
    private const int RESEARCH_TYPE_SPELL = 1;
    private const int RESEARCH_TYPE_CHARACTER = 2;

    private int _objectType;
    public int objectType
    {
        get {
            return DataStorageRules.decodeInteger(_objectType);
        }
        set {
            _objectType = value;
            _objectType = DataStorageRules.encodeInteger(_objectType);

        } 
    }
    private int _objectId;
    public int objectId {
        get {
            return DataStorageRules.decodeInteger(_objectId);
        }
        set {
            _objectId = value;
            _objectId = DataStorageRules.encodeInteger(_objectId);

        }
    }
    public long upgradeDate;

    /// <summary>
    /// Returns null unless objectType is RESEARCH_TYPE_CHARACTER. Otherwise it reads the player's
    /// current level for objectId from StorageStruct.my and uses that gid and level pair to look up
    /// the definition, so StorageStruct.my must be set before this is called.
    /// </summary>
    public Database.Character getResearchCharacter() {
        Database.Character dc = null;
        if (objectType == RESEARCH_TYPE_CHARACTER) {
            int lvl = StorageStruct.my.getStCharacterLvlByCharacterGid(objectId);
            dc = data.DCharacters.getByGidAndLvl(objectId,lvl);
        }
        return dc;
    }
    /// <summary>
    /// Mirror of getResearchCharacter for spells: null unless objectType is RESEARCH_TYPE_SPELL,
    /// and otherwise the definition for objectId at the level StorageStruct.my reports for that
    /// spell gid.
    /// </summary>
    public Database.Spell getResearchSpell() {
        Database.Spell dc = null;
        if (objectType == RESEARCH_TYPE_SPELL) {
            int lvl = StorageStruct.my.getStSpellLvlBySpellGid(objectId);
            dc = data.DSpells.getByGidAndLvl(objectId,lvl);
        }
        return dc;   
    }

}
/// <summary>
/// A trap placed on the map: id, objid and position are encoded, while userId and isNew are plain
/// fields.
/// </summary>
public class StTrap
{
    public StTrap()
    {
        
    }
    /// <summary>
    /// Assigns through the properties, not the fields, so id, objid, x and y are encoded the same
    /// way as with later sets; the parameterless constructor leaves every field at its default.
    /// </summary>
    public StTrap(int id,int objid,int userId,int x,int y,bool isNew)
    {
        this.id = id;
        this.objid = objid;
        this.userId = userId;
        this.x = x;
        this.y = y;
        this.isNew = isNew;
    }
    
    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }

    private int _objid;
    public int objid
    {
        get
        {
            return DataStorageRules.decodeInteger(_objid);
        }
        set
        {
            _objid = value;
            _objid = DataStorageRules.encodeInteger(_objid);
        }
    }

    public int userId;
    
    private int _x;
    public int x
    {
        get
        {
            return DataStorageRules.decodeInteger(_x);
        }
        set
        {
            _x = value;
            _x = DataStorageRules.encodeInteger(_x);
        }
    }

    private int _y;
    public int y
    {
        get
        {
            return DataStorageRules.decodeInteger(_y);
        }
        set
        {
            _y = value;
            _y = DataStorageRules.encodeInteger(_y);
        }
    }

    public bool isNew;

    /// <summary>
    /// Looks up the static trap definition by the decoded objid on every call; nothing is cached.
    /// </summary>
    public Database.Trap trap()
    {
        return data.DTraps.getById(objid);
    }

    /// <summary>
    /// Calls trap() and reads its TID, so if the lookup yields null, dereferencing TID throws
    /// NullReferenceException; info() has the same dependency through InfoTID.
    /// </summary>
    public string name()
    {
        return data.DTexts.getStrByTid(trap().TID);
    }
    public string info() {
        return data.DTexts.getStrByTid(trap().InfoTID);
    }
}
/// <summary>
/// A map obstacle with the same encoded id, objid and position layout as StTrap, plus reservation
/// and cooldown flags that are stored plainly.
/// </summary>
public class StObstacle
{
    public StObstacle()
    {

    }
    /// <summary>
    /// Routes every argument through the encoding setters; isReservation and cooldown keep their
    /// defaults (false and 0).
    /// </summary>
    public StObstacle(int id, int objid, int userId, int x, int y) {
        this.id = id;
        this.objid = objid;
        this.userId = userId;
        this.x = x;
        this.y = y;
    }

    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }

    private int _objid;
    public int objid
    {
        get
        {
            return DataStorageRules.decodeInteger(_objid);
        }
        set
        {
            _objid = value;
            _objid = DataStorageRules.encodeInteger(_objid);
        }
    }

    public int userId;

    private int _x;
    public int x
    {
        get
        {
            return DataStorageRules.decodeInteger(_x);
        }
        set
        {
            _x = value;
            _x = DataStorageRules.encodeInteger(_x);
        }
    }

    private int _y;
    public int y
    {
        get
        {
            return DataStorageRules.decodeInteger(_y);
        }
        set
        {
            _y = value;
            _y = DataStorageRules.encodeInteger(_y);
        }
    }

    //isReservation  是否为保留，拖动中
    public bool isReservation;
    //障碍结束时间
    public long cooldown;
    /// <summary>
    /// Resolves the static obstacle definition from the decoded objid on each call; name()
    /// dereferences the result, so a missing definition makes name() throw.
    /// </summary>
    public Database.Obstacle obstacle()
    {
        return data.DObstacles.getById(objid);
    }

    public string name()
    {
        return data.DTexts.getStrByTid(obstacle().TID);
    }

}
/// <summary>
/// A decoration on the map, laid out like StTrap: encoded id, objid and coordinates, with plain
/// userId and isNew.
/// </summary>
public class StDeco
{
    public StDeco() {

    }
    public StDeco(int id, int objid, int userId, int x, int y,bool isNew)
    {
        this.id = id;
        this.objid = objid;
        this.userId = userId;
        this.x = x;
        this.y = y;
        this.isNew = isNew;
    }

    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }

    private int _objid;
    public int objid
    {
        get
        {
            return DataStorageRules.decodeInteger(_objid);
        }
        set
        {
            _objid = value;
            _objid = DataStorageRules.encodeInteger(_objid);
        }
    }

    public int userId;

    private int _x;
    public int x
    {
        get
        {
            return DataStorageRules.decodeInteger(_x);
        }
        set
        {
            _x = value;
            _x = DataStorageRules.encodeInteger(_x);
        }
    }

    private int _y;
    public int y
    {
        get
        {
            return DataStorageRules.decodeInteger(_y);
        }
        set
        {
            _y = value;
            _y = DataStorageRules.encodeInteger(_y);
        }
    }
    public bool isNew;

    /// <summary>
    /// Looks up the decoration definition by decoded objid each time; name() and info() each call
    /// it again and read TID or InfoTID from the result.
    /// </summary>
    public Database.Deco deco()
    {
        return data.DDecos.getById(objid);
    }

    public string name()
    {
        return data.DTexts.getStrByTid(deco().TID);
    }
    public string info() {
        return data.DTexts.getStrByTid(deco().InfoTID);
    }

}
/// <summary>
/// An owned troop type: characterId, num and lvl are encoded and userId is plain.
/// </summary>
public class StCharacter
{
    public StCharacter() { }

    private int _cgid;
    public int characterId
    {
        get
        {
            return DataStorageRules.decodeInteger(_cgid);
        }
        set
        {
            _cgid = value;
            _cgid = DataStorageRules.encodeInteger(_cgid);
        }
    }

    private int _num;
    public int num
    {
        get
        {
            return DataStorageRules.decodeInteger(_num);
        }
        set
        {
            _num = value;
            _num = DataStorageRules.encodeInteger(_num);
        }
    }

    public int userId;

    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }

    /// <summary>
    /// Picks a level in order of precedence: a stored lvl above 0 wins; otherwise the current
    /// user's level for this characterId; otherwise 1. For example, with lvl 0 and
    /// UIDataUtil.currStUser null, the result is 1.
    /// </summary>
    public int getLvl()
    {
        if (lvl > 0)
        {
            return lvl;
        }
        if (UIDataUtil.currStUser != null)
        {
            return UIDataUtil.currStUser.getStCharacterLvlByCharacterGid(characterId);
        }		
        return 1;
    }
    /// <summary>
    /// The local lvl shadows the property, so the lookup uses getLvl's resolved level; when the
    /// stored lvl is 0 this can differ from the lvl property.
    /// </summary>
    public Database.Character character() {
        int lvl = getLvl();
        return data.DCharacters.getByGidAndLvl(characterId,lvl);
    }
    public string name()
    {
        return data.DTexts.getStrByTid(character().TID);
    }

}
/// <summary>
/// Hero state: id, gid, life, exp, lvl and freeCount are encoded, while flags, times, positions and
/// the two skill slots are plain.
/// </summary>
public class StHero
{
    public bool isDefense;
    public bool isBuy;
    public long supHHTime;
    public long begTime;
    /// <summary>
    /// Returns 0 unless supHHTime is positive. Otherwise it divides
    /// Toolkit.DateEx.newDateLong(false) by 60000 with integer division and subtracts begTime, so
    /// begTime must be in the units of that quotient. For example, a clock value of 600000 and
    /// begTime 4 give 10 - 4 = 6.
    /// </summary>
    public long diffTime()
    {
        long diff = 0;
        if (supHHTime > 0)
        {
            diff = Toolkit.DateEx.newDateLong(false) / 60000 - begTime;
        }
        return diff;
    }
    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }

    private int _gid;
    public int gid
    {
        get
        {
            return DataStorageRules.decodeInteger(_gid);
        }
        set
        {
            _gid = value;
            _gid = DataStorageRules.encodeInteger(_gid);
        }
    }

    private int _life;
    public int life
    {
        get
        {
            return DataStorageRules.decodeInteger(_life);
        }
        set
        {
            _life = value;
            _life = DataStorageRules.encodeInteger(_life);
        }
    }

    private int _exp;
    public int exp
    {
        get
        {
            return DataStorageRules.decodeInteger(_exp);
        }
        set
        {
            _exp = value;
            _exp = DataStorageRules.encodeInteger(_exp);
        }
    }

    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }

    private int _freeCount;
    /// <summary>
    /// The setter encodes value in a single assignment, which leaves the field holding the same
    /// thing as the two-step setters elsewhere.
    /// </summary>
    public int freeCount { 
        get
        {
            return DataStorageRules.decodeInteger(_freeCount);
        }
        set {
            _freeCount = DataStorageRules.encodeInteger(value);
        } 
    }

    private Database.Hero _hero;
    /// <summary>
    /// Cached definition: the getter looks the hero up again whenever the cache is empty or its LV
    /// differs from the decoded lvl. Changing lvl therefore takes effect on the next read, and if
    /// the lookup returns null the lookup is retried on each read.
    /// </summary>
    public Database.Hero hero {
        get {
            if (_hero == null || _hero.LV!=lvl){
                hero = data.DHeros.getByGidLvl(gid,lvl);
            }
            return _hero; 
        } 
        set {
            _hero = value;            
        }
    }

  

    /// <summary>
    /// The skill slots are not initialized and stay null until assigned.
    /// </summary>
    public StHeroSkill skill1;
    public StHeroSkill skill2;

    public float x;
    public float y;
}

/// <summary>
/// A hero skill record with encoded id, gid, lvl, use count, current exp and add count, plus plain
/// timing fields.
/// </summary>
public class StHeroSkill
{
    public long remainTimes;
    public long begTime;
    public bool isBorn;
    /// <summary>
    /// Same formula as StHero.diffTime, but gated on remainTimes &gt; 0; otherwise it returns 0.
    /// </summary>
    public long diffTime()
    {
        long diff = 0;
        if (remainTimes > 0)
        {
            diff = Toolkit.DateEx.newDateLong(false) / 60000 - begTime;
        }
        return diff;
    }
    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }

    private int _gid;
    public int gid
    {
        get
        {
            return DataStorageRules.decodeInteger(_gid);
        }
        set
        {
            _gid = value;
            _gid = DataStorageRules.encodeInteger(_gid);
        }
    }

    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }

    private int _useCount;
    public int useCount
    {
        get
        {
            return DataStorageRules.decodeInteger(_useCount);
        }
        set
        {
            _useCount = value;
            _useCount = DataStorageRules.encodeInteger(_useCount);
        }
    }

    private int _curExp;
    public int curExp
    {
        get
        {
            return DataStorageRules.decodeInteger(_curExp);
        }
        set
        {
            _curExp = value;
            _curExp = DataStorageRules.encodeInteger(_curExp);
        }
    }

    private int _addCount;
    public int addCount
    {
        get
        {
            return DataStorageRules.decodeInteger(_addCount);
        }
        set
        {
            _addCount = value;
            _addCount = DataStorageRules.encodeInteger(_addCount);
        }
    }

    private Database.HeroSkill _heroSkill;
    /// <summary>
    /// Cache of the skill definition, keyed on the decoded gid and lvl: it is refreshed when empty
    /// or when the cached LV no longer matches lvl, through the setter, which only stores the
    /// reference.
    /// </summary>
    public Database.HeroSkill heroSkill {
        get {
            if (_heroSkill == null || _heroSkill.LV != lvl)
            {
                heroSkill = data.DHeroSkills.getByGidLvl(gid,lvl);
            }
            return _heroSkill;
        }
        set {
            _heroSkill = value;
        }
    }


}
/// <summary>
/// An owned spell type: spellGid, num and lvl are encoded and userId is plain.
/// </summary>
public class StSpell
{
    private int _lvl;
    private int _num;
    public int userId;

    private int _spellGid;
    public int spellGid
    {
        get
        {
            return DataStorageRules.decodeInteger(_spellGid);
        }
        set
        {
            _spellGid = value;
            _spellGid = DataStorageRules.encodeInteger(_spellGid);
        }
    }
    public int num
    {
        get
        {
            return DataStorageRules.decodeInteger(_num);
        }
        set
        {
            _num = value;
            _num = DataStorageRules.encodeInteger(_num);
        }
    }
    public int lvl
    {
        get
        {

            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }

    /// <summary>
    /// Unlike StCharacter.getLvl, this ignores the stored lvl. It returns the current user's level
    /// for spellGid, or 1 when UIDataUtil.currStUser is null.
    /// </summary>
    public int getLvl()
    {
        if (UIDataUtil.currStUser != null)
        {
            return UIDataUtil.currStUser.getStSpellLvlBySpellGid(spellGid);
        }		
        return 1;
    }
    /// <summary>
    /// The local lvl comes from getLvl(), not the lvl property, so the definition always reflects
    /// the current user's level when a user is set.
    /// </summary>
    public Database.Spell spell()
    {
        int lvl = getLvl();
        return data.DSpells.getByGidAndLvl(spellGid,lvl);
    }
    public string name()
    {
        return data.DTexts.getStrByTid(spell().TID);
    }
    public string info()
    {
        return data.DTexts.getStrByTid(spell().InfoTID);
    }
    
}

/// <summary>
/// A troop, spell or hero entry in attack mail, chosen by objType; the type codes 1, 2 and 4 are
/// compared with the decoded objType.
/// </summary>
public class StAttackMailCharacter
{
    private const int MAIL_TYPE_CHARACTER = 1;
    private const int MAIL_TYPE_SPELL = 2;
    private const int MAIL_TYPE_HERO = 4;

    private int _num;
    public int num
    {
        get
        {
            return DataStorageRules.decodeInteger(_num);
        }
        set
        {
            _num = value;
            _num = DataStorageRules.encodeInteger(_num);
        }
    }
    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }
    private int _gid;
    public int gid
    {
        get
        {
            return DataStorageRules.decodeInteger(_gid);
        }
        set
        {
            _gid = value;
            _gid = DataStorageRules.encodeInteger(_gid);
        }
    }
    private int _objType;
    public int objType
    {
        get
        {
            return DataStorageRules.decodeInteger(_objType);
        }
        set
        {
            _objType = value;
            _objType = DataStorageRules.encodeInteger(_objType);
        }
    }
    /// <summary>
    /// Each typed accessor returns null unless objType matches its code, so at most one of spell(),
    /// character() and hero() can be non-null for a given entry.
    /// </summary>
    public Database.Spell spell()
    {
        if (objType != MAIL_TYPE_SPELL) return null;
        return data.DSpells.getByGidAndLvl(gid, lvl);
    }

    public Database.Character character()
    {
        if (objType != MAIL_TYPE_CHARACTER) return null;
        return data.DCharacters.getByGidAndLvl(gid, lvl);
    }

    public Database.Hero hero()
    {
        if (objType != MAIL_TYPE_HERO) return null;
        // Writes back through the setter: when lvl is 0 or negative, calling hero() permanently
        // changes lvl to 1. For example, lvl -2 becomes 1, and the lookup uses gid with level 1.
        lvl = lvl <= 0 ? 1 : lvl;
        return data.DHeros.getByGidLvl(gid, lvl);
    }

}

/// <summary>
/// 被攻击邮件
/// </summary>
public class StAttackMail
{
    public int emid;
    public int attackReportId;
    public int enemyLvl;
    public int enemyUserId;
    public string enemyUserName;
    public int enemyPoint;
    public int robGold;
    public int robElixir;
    public int robDarkElixir;
    public int robPoint;
    public long createTime;
    public int starNum;
    public int clanId;
    public int clanIcon;
    /// <summary>
    /// Defaults to an empty string so it can be displayed without a null check;
    /// attackMailCharacters has no initializer and is null until assigned.
    /// </summary>
    public string clanName = string.Empty;
    public ArrayList attackMailCharacters;
    public bool isShowRevenge;

}
/// <summary>
/// Alliance (clan) record: ids, icon, points, devotion, creator, member count and god gid and level
/// are encoded ints, the two refresh times are encoded longs, and name, desc, the member list and
/// the other times are plain.
/// </summary>
public class StAlliance
{
    /// <summary>
    /// 氏族id
    /// </summary>
    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }

    /// <summary>
    /// 氏族名    
    /// </summary>
    public string name;

    /// <summary>
    /// 图标id    
    /// </summary>
    private int _icon;
    public int icon
    {
        get
        {
            return DataStorageRules.decodeInteger(_icon);
        }
        set
        {
            _icon = value;
            _icon = DataStorageRules.encodeInteger(_icon);
        }
    }

    /// <summary>
    /// 氏族分数    
    /// </summary>
    private int _allPoints;
    public int allPoints
    {
        get
        {
            return DataStorageRules.decodeInteger(_allPoints);
        }
        set
        {
            _allPoints = value;
            _allPoints = DataStorageRules.encodeInteger(_allPoints);
        }
    }

    /// <summary>
    /// 总贡献度    
    /// </summary>
    private int _allDevote;
    public int allDevote
    {
        get
        {
            return DataStorageRules.decodeInteger(_allDevote);
        }
        set
        {
            _allDevote = value;
            _allDevote = DataStorageRules.encodeInteger(_allDevote);
        }
    }

    /// <summary>
    /// 创建者id    
    /// </summary>
    private int _createUserId;
    public int createUserId
    {
        get
        {
            return DataStorageRules.decodeInteger(_createUserId);
        }
        set
        {
            _createUserId = value;
            _createUserId = DataStorageRules.encodeInteger(_createUserId);
        }
    }

    /// <summary>
    /// 宣言    
    /// </summary>
    public string desc;

    /// <summary>
    /// 成员列表    
    /// </summary>
    public ArrayList allianceMembers;

    /// <summary>
    /// 现有成员数量    
    /// </summary>
    private int _curMemberNum;
    public int curMemberNum
    {
        get
        {
            return DataStorageRules.decodeInteger(_curMemberNum);
        }
        set
        {
            _curMemberNum = value;
            _curMemberNum = DataStorageRules.encodeInteger(_curMemberNum);
        }
    }

    /// <summary>
    /// 神兽id    
    /// </summary>
    private int _godGid;
    public int godGid
    {
        get
        {
            return DataStorageRules.decodeInteger(_godGid);
        }
        set
        {
            _godGid = value;
            _godGid = DataStorageRules.encodeInteger(_godGid);
        }
    }

    /// <summary>
    /// 神兽级别    
    /// </summary>
    private int _godLvl;
    public int godLvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_godLvl);
        }
        set
        {
            _godLvl = value;
            _godLvl = DataStorageRules.encodeInteger(_godLvl);
        }
    }
    /// <summary>
    /// diffRefreshTime and endTopJoinTime are plain longs, unlike the two encoded refresh times
    /// around them.
    /// </summary>
    public long diffRefreshTime;

    private long _refreshGodTime;
    /// <summary>
    /// Uses the long variants, encodeLong and decodeLong; the setter encodes value in one
    /// assignment.
    /// </summary>
    public long refreshGodTime
    {
        get
        {
            return DataStorageRules.decodeLong(_refreshGodTime);
        }
        set
        {
            _refreshGodTime = DataStorageRules.encodeLong(value);
        }
    }

    private long _refreshTopJoinTime;
    public long refreshTopJoinTime
    {
        get
        {
            return DataStorageRules.decodeLong(_refreshTopJoinTime);
        }
        set
        {
            _refreshTopJoinTime = DataStorageRules.encodeLong(value);
        }
    }
    public long endTopJoinTime;

    /// <summary>
    /// Reads NumberValue from the global settings row with id 86, and falls back to 1 when that row
    /// is missing.
    /// </summary>
    public int maxMemberNum()
    {
        Database.Global dg = data.DGlobals.getById(86);
        if (dg != null)
        {
            return dg.NumberValue;
        }
        return 1;
    }
    /// <summary>
    /// Finds the entry whose userId equals StorageStruct.my.id, so the current player must be
    /// loaded first; it returns null if the player is not in allianceMembers.
    /// </summary>
    public StAllianceMember getMemberForSelf()
    {
        return getMemberByUid(StorageStruct.my.id);
    }
    /// <summary>
    /// Linear scan that stops at the first match. It returns null when the list is null or nothing
    /// matches; an element that is not an StAllianceMember makes the foreach cast throw
    /// InvalidCastException.
    /// </summary>
    public StAllianceMember getMemberByUid(int uid)
    {
        StAllianceMember sam = null;
        if (allianceMembers != null)
        {
            foreach (StAllianceMember m in allianceMembers)
            {
                if (m.userId == uid)
                {
                    sam = m;
                    break;
                }
            }
        }

        return sam;
    }
    /// <summary>
    /// Sorts allianceMembers in place with SortObj and returns the same list, not a copy. Because
    /// getMembersByDevote reorders the same list, the order a caller sees depends on which of the
    /// two ran last.
    /// </summary>
    public ArrayList getMembersByTop()
    {
        if (allianceMembers != null)
        {
            if (allianceMembers.Count > 0)
            {
                SortObj so = new SortObj();
                allianceMembers.Sort(so);
            }

        }
        return allianceMembers;
    }
    /// <summary>
    /// 根据贡献值排序
    /// </summary>
    /// <returns></returns>
    public ArrayList getMembersByDevote()
    {
        // Sorts the shared list in place with SortClanDevoteObj and returns it; null or empty
        // lists are returned as they are.
        if (allianceMembers != null)
        {
            if (allianceMembers.Count > 0)
            {
                SortClanDevoteObj so = new SortClanDevoteObj();
                allianceMembers.Sort(so);
            }
        }
        return allianceMembers;
    }
    /// <summary>
    /// Looks up the god at the decoded godGid and godLvl; getNextClanGod asks for godLvl + 1, and
    /// getMaxClanGod asks for the top entry for godGid.
    /// </summary>
    public Database.God getClanGod()
    {

        return data.DGods.getByGIdLvl(godGid,godLvl);
    }
    public Database.God getNextClanGod()
    {

        return data.DGods.getByGIdLvl(godGid, godLvl+1);
    }
    public Database.God getMaxClanGod()
    {

        return data.DGods.getMaxByGId(godGid);
    }
	
}

/// <summary>
/// An alliance member row whose fields are all plain, with no encoding; getMemberByUid matches on
/// userId.
/// </summary>
public class StAllianceMember
{
    public string userName;
    public long createDate;

    public int userId;

    public int userLvl;

    public int donate;

    public int receive;

    public int point;

    public int yesterdayPoint;

    public int top;

    public int previousTop;

    public int post;

    public int devote;

    public long dayFreeTime;
		

}
/// <summary>
/// A pending request to join the clan: id, userId and userLvl are encoded, while createDate and
/// userName are plain, with userName defaulting to an empty string.
/// </summary>
public class StJoinClanRequst
{

    public long createDate;
    public string userName = string.Empty;
    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }
    private int _userId;
    public int userId
    {
        get
        {
            return DataStorageRules.decodeInteger(_userId);
        }
        set
        {
            _userId = value;
            _userId = DataStorageRules.encodeInteger(_userId);
        }
    }
    private int _userLvl;
    public int userLvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_userLvl);
        }
        set
        {
            _userLvl = value;
            _userLvl = DataStorageRules.encodeInteger(_userLvl);
        }
    }
}
/// <summary>
/// A clan event log entry with plain fields; the name fields default to empty strings.
/// </summary>
public class StClanEvent
{
    public int id;
    public int eventType;

    public long createDate;
    public string fromName = string.Empty;
    public string toName = string.Empty;
}

/// <summary>
/// A clan troop request with encoded id, level, requester and capacity fields; maxSpace and
/// usedSpace are separate encoded values, and nothing here keeps usedSpace at or below maxSpace.
/// </summary>
public class StClanRequestTroop
{
    private int _id;
    public int id
    {
        get
        {
            return DataStorageRules.decodeInteger(_id);
        }
        set
        {
            _id = value;
            _id = DataStorageRules.encodeInteger(_id);
        }
    }
    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }
    private int _userId;
    public int userId
    {
        get
        {
            return DataStorageRules.decodeInteger(_userId);
        }
        set
        {
            _userId = value;
            _userId = DataStorageRules.encodeInteger(_userId);
        }
    }
    public string userName = string.Empty;
    public long createDate;
    private int _maxSpace;
    public int maxSpace
    {
        get
        {
            return DataStorageRules.decodeInteger(_maxSpace);
        }
        set
        {
            _maxSpace = value;
            _maxSpace = DataStorageRules.encodeInteger(_maxSpace);
        }
    }
    private int _usedSpace;
    public int usedSpace
    {
        get
        {
            return DataStorageRules.decodeInteger(_usedSpace);
        }
        set
        {
            _usedSpace = value;
            _usedSpace = DataStorageRules.encodeInteger(_usedSpace);
        }
    }
}

/// <summary>
/// An internal pair mapping an encoded character gid to an encoded level.
/// </summary>
class StCharacterLvl
{
    private int _cgid;
    public int characterId
    {
        get
        {
            return DataStorageRules.decodeInteger(_cgid);
        }
        set
        {
            _cgid = value;
            _cgid = DataStorageRules.encodeInteger(_cgid);
        }
    }

    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }
}

/// <summary>
/// An internal pair mapping an encoded spell id to an encoded level.
/// </summary>
class StSpellLvl
{
    private int _spellId;
    public int spellId
    {
        get
        {
            return DataStorageRules.decodeInteger(_spellId);
        }
        set
        {
            _spellId = value;
            _spellId = DataStorageRules.encodeInteger(_spellId);
        }
    }

    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }
}
/// <summary>
/// An attack replay report: attackPoints holds StAttackArmy entries, and clanCharacters is a second
/// list that is plain and uninitialized.
/// </summary>
public class StAttackReport
{
    public int id;
    public int attackSumTime;
    public ArrayList attackPoints;
    public ArrayList clanCharacters;

    /// <summary>
    /// Returns the first army whose dataType equals t and whose decoded gid equals gid. It returns
    /// null when attackPoints is null, empty or has no match; the first matching entry wins over
    /// later duplicates.
    /// </summary>
    public StAttackArmy getStArmyBy(UIDataUtil.DataType t,int gid) {
        StAttackArmy att = null;
        if (attackPoints != null && attackPoints.Count > 0) {
            foreach (StAttackArmy a in attackPoints)
            {
                if (a.dataType == t && a.gid == gid) {
                    att = a;
                    break;
                }
            }
        }

        return att;
    }
}
/// <summary>
/// One deployment in an attack: gid, num, lvl, uid and the delay are encoded, while positions,
/// dataType and the resolved definitions are plain.
/// </summary>
public class StAttackArmy
{
    public UIDataUtil.DataType dataType;

    private int _gid;
    public int gid
    {
        get
        {
            return DataStorageRules.decodeInteger(_gid);
        }
        set
        {
            _gid = value;
            _gid = DataStorageRules.encodeInteger(_gid);
        }
    }
    private int _num;
    public int num
    {
        get
        {
            return DataStorageRules.decodeInteger(_num);
        }
        set
        {
            _num = value;
            _num = DataStorageRules.encodeInteger(_num);
        }
    }
    private int _lvl;
    public int lvl
    {
        get
        {
            return DataStorageRules.decodeInteger(_lvl);
        }
        set
        {
            _lvl = value;
            _lvl = DataStorageRules.encodeInteger(_lvl);
        }
    }

    /// <summary>
    /// 建筑物的ID
    /// </summary>
    private int _uid;
    public int uid
    {
        get
        {
            return DataStorageRules.decodeInteger(_uid);
        }
        set
        {
            _uid = value;
            _uid = DataStorageRules.encodeInteger(_uid);
        }
    }
    /// <summary>
    /// us 延后攻击时间 /100就可以得到实际的延后时间
    /// </summary>
    private int _lazyTimeMs;
    public int lazyTimeMs
    {
        get
        {
            return DataStorageRules.decodeInteger(_lazyTimeMs);
        }
        set
        {
            _lazyTimeMs = value;
            _lazyTimeMs = DataStorageRules.encodeInteger(_lazyTimeMs);
        }
    }
    /// <summary>
    /// 攻击兵出场x轴坐标, 可以+10 或者－10用来反向行动
    /// </summary>
    public float x;
    /// <summary>
    /// 攻击兵出场y轴坐标, 可以+10 或者－10用来反向行动
    /// </summary>
    public float y;
    /// <summary>
    /// deadX and deadY are plain floats with no encoding, kept separately from the spawn point in x
    /// and y.
    /// </summary>
    public float deadX;
    public float deadY;


    /// <summary>
    /// dc, ds and sthero are plain references that nothing in this class fills or checks; they stay
    /// null until another caller assigns them.
    /// </summary>
    public Database.Character dc;
    public Database.Spell ds;
    public StHero sthero;
    
}

/// <summary>
/// Running totals and limits for one attack: resources, points, medals and progress are encoded,
/// while army lists, clan data and flags are plain.
/// </summary>
public class StAttack
{

    private int _lootGold;
    public int lootGold
    {
        get
        {
            return DataStorageRules.decodeInteger(_lootGold);
        }
        set
        {
            _lootGold = value;
            _lootGold = DataStorageRules.encodeInteger(_lootGold);
        }
    }

    private int _lootElixir;
    public int lootElixir
    {
        get
        {
            return DataStorageRules.decodeInteger(_lootElixir);
        }
        set
        {
            _lootElixir = value;
            _lootElixir = DataStorageRules.encodeInteger(_lootElixir);
        }
    }

    private int _lootDarkElixir;
    public int lootDarkElixir
    {
        get
        {
            return DataStorageRules.decodeInteger(_lootDarkElixir);
        }
        set
        {
            _lootDarkElixir = value;
            _lootDarkElixir = DataStorageRules.encodeInteger(_lootDarkElixir);
        }
    }

    private int _lootPoint;
    public int lootPoint
    {
        get
        {
            return DataStorageRules.decodeInteger(_lootPoint);
        }
        set
        {
            _lootPoint = value;
            _lootPoint = DataStorageRules.encodeInteger(_lootPoint);
        }
    }

    private int _lostPoint;
    public int lostPoint
    {
        get
        {
            return DataStorageRules.decodeInteger(_lostPoint);
        }
        set
        {
            _lostPoint = value;
            _lostPoint = DataStorageRules.encodeInteger(_lostPoint);
        }
    }

    private int _maxGold;
    public int maxGold
    {
        get
        {
            return DataStorageRules.decodeInteger(_maxGold);
        }
        set
        {
            _maxGold = value;
            _maxGold = DataStorageRules.encodeInteger(_maxGold);
        }
    }

    private int _gold;
    public int gold
    {
        get
        {
            return DataStorageRules.decodeInteger(_gold);
        }
        set
        {
            _gold = value;
            _gold = DataStorageRules.encodeInteger(_gold);
        }
    }

    private int _maxElixir;
    public int maxElixir
    {
        get
        {
            return DataStorageRules.decodeInteger(_maxElixir);
        }
        set
        {
            _maxElixir = value;
            _maxElixir = DataStorageRules.encodeInteger(_maxElixir);
        }
    }

    private int _elixir;
    public int elixir
    {
        get
        {
            return DataStorageRules.decodeInteger(_elixir);
        }
        set
        {
            _elixir = value;
            _elixir = DataStorageRules.encodeInteger(_elixir);
        }
    }

    private int _diam;
    public int diam
    {
        get
        {
            return DataStorageRules.decodeInteger(_diam);
        }
        set
        {
            _diam = value;
            _diam = DataStorageRules.encodeInteger(_diam);
        }
    }
    private int _medal;
    public int medal
    {
        get
        {
            return DataStorageRules.decodeInteger(_medal);
        }
        set
        {
            _medal = value;
            _medal = DataStorageRules.encodeInteger(_medal);
        }
    }
    public int allArmyNum;
    //攻击是否有酋长
    public bool isHasClan;
    public int allArmySpellKind = 14;
    /// <summary>
    /// The army lists are created empty here, so callers can add to them without a null check.
    /// </summary>
    public ArrayList ownArmys = new ArrayList();
    public bool isUsedClan;
    public ArrayList heroList = new ArrayList();
    public ArrayList clanArmys = new ArrayList();
    public float clanX;
    public float clanY;
    public int clanIcon = -1;
    public ArrayList lostAryms = new ArrayList();
    public ArrayList lostKindArmys = new ArrayList();
    private int _addExp;
    public int addExp
    {
        get
        {
            return DataStorageRules.decodeInteger(_addExp);
        }
        set
        {
            _addExp = value;
            _addExp = DataStorageRules.encodeInteger(_addExp);
        }
    }
    public bool isMedalAttack;
    private int _attMedal;
    public int attMedal
    {
        get
        {
            return DataStorageRules.decodeInteger(_attMedal);
        }
        set
        {
            _attMedal = value;
            _attMedal = DataStorageRules.encodeInteger(_attMedal);
        }
    }

    /// <summary>
    /// 当前攻击获得金币数    
    /// </summary>
    private int _attGetGold;
    public int attGetGold {
        get
        {
            return DataStorageRules.decodeInteger(_attGetGold);
        }
        set
        {
            _attGetGold = value;
            _attGetGold = DataStorageRules.encodeInteger(_attGetGold);
            // Every set, including one to the same value, refreshes the top bar through
            // UIPAttackTarget.self. The field is updated first, so if self is null the set throws
            // NullReferenceException with the new value already stored; the same holds for the
            // elixir and dark elixir setters.
            UIPAttackTarget.self.resouseView();//更新顶层UI
        }
    }
    

    /// <summary>
    /// 当前攻击获得水晶数    
    /// </summary>
     private int _attGetElixir;
     public int attGetElixir
     {
         get
         {
             return DataStorageRules.decodeInteger(_attGetElixir);
         }
         set
         {
             _attGetElixir = value;
             _attGetElixir = DataStorageRules.encodeInteger(_attGetElixir);
             UIPAttackTarget.self.resouseView();//更新顶层UI
         }
     }

     private int _attGetDarkElixir;
     public int attGetDarkElixir
     {
         get
         {
             return DataStorageRules.decodeInteger(_attGetDarkElixir);
         }
         set
         {
             _attGetDarkElixir = value;
             _attGetDarkElixir = DataStorageRules.encodeInteger(_attGetDarkElixir);
             UIPAttackTarget.self.resouseView();//更新顶层UI
         }
     }

    /// <summary>
    /// 当前攻击获得分数
    /// </summary>
     private int _attPoint;
     /// <summary>
     /// attPoint has no UI refresh, unlike the resource, rate and star setters next to it.
     /// </summary>
     public int attPoint
     {
         get
         {
             return DataStorageRules.decodeInteger(_attPoint);
         }
         set
         {
             _attPoint = value;
             _attPoint = DataStorageRules.encodeInteger(_attPoint);
         }
     }

    /// <summary>
    /// 当前攻击进度    
    /// </summary>
     private int _attRate;
     public int attRate
     {
         get
         {
             return DataStorageRules.decodeInteger(_attRate);
         }
         set
         {
             _attRate = value;
             _attRate = DataStorageRules.encodeInteger(_attRate);
             // Progress and star writes both call refreshBotLeftView, so UIPAttackTarget.self must
             // be non-null whenever they are set.
             UIPAttackTarget.self.refreshBotLeftView();//更新左下界面进度
         }
     }
    

    /// <summary>
    /// 当前攻击星数   
    /// </summary>
     private int _attStarNum;
     public int attStarNum
     {
         get
         {
             return DataStorageRules.decodeInteger(_attStarNum);
         }
         set
         {
             _attStarNum = value;
             _attStarNum = DataStorageRules.encodeInteger(_attStarNum);
             UIPAttackTarget.self.refreshBotLeftView();//更新左下界面 星数
         }
     }



}
/// <summary>
/// A user achievement: encoded taskId and progress rate, plus a plain finish flag; each helper
/// resolves the definition again through task().
/// </summary>
public class StUserTask
{
    private int _taskId;
    public int taskId
    {
        get
        {

            return DataStorageRules.decodeInteger(_taskId);
        }
        set
        {
            _taskId = value;
            _taskId = DataStorageRules.encodeInteger(_taskId);
        }
    }
    private int _rate;
    public int rate
    {
        get
        {
            return DataStorageRules.decodeInteger(_rate);
        }
        set
        {
            _rate = value;
            _rate = DataStorageRules.encodeInteger(_rate);
        }
    }
    public bool isFinish;
    /// <summary>
    /// Builds progress text from the decoded rate and the definition's ActionCount; for example,
    /// rate 3 with ActionCount 10 gives "3/10".
    /// </summary>
    public string rateStr() {
        return rate +"/" + task().ActionCount;
    }

    public float rateFl()
    {
        // Float division, so rate 3 of 10 gives 0.3; an ActionCount of 0 gives Infinity, or NaN
        // when rate is also 0, rather than an exception.
        return (float)rate / (float)task().ActionCount;
    }
    public bool isComplate() {
        // True once rate reaches or passes ActionCount; for example, 12 of 10 counts as complete.
        // This is separate from the stored isFinish flag.
        return rate >= task().ActionCount;
    }
    public Database.Achievement task()
    {
        // Each call looks the achievement up again by the decoded taskId; if it returns null,
        // rateStr, rateFl and isComplate throw when they read ActionCount.
        return data.DAchievements.getById(taskId);
    }

}
public class StUserBeFighted
{
    private ArrayList _lst;
    /// <summary>
    /// Every read of lst sorts the stored list in place with SortObj before returning the same
    /// reference, so reading it reorders it for all holders. A null list is returned without
    /// sorting.
    /// </summary>
    public ArrayList lst
    {
        get
        {
            if(_lst!=null){
                SortObj so = new SortObj();
                _lst.Sort(so);				
            }
            return _lst;
        }
        set
        {
            _lst = value;
        }
    }
	
    public int allPoint;
	
}
