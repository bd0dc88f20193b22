/// <summary>
/// Describes one placed building. id, buildingId, lvl, x and y are kept negated through
/// DataStorageRules and exposed through properties that negate them back, while userId, cooldown
/// and the flags are plain fields. The full constructor assigns through the properties, so values
/// are encoded on the way in. building() looks up the Database.Building for buildingId and level
/// through data.DBuildings.getByGidLvl, treating a level of 0 or below as 1, so lvl 0 looks up
/// level 1. name() and info() resolve that building's TID and InfoTID through data.DTexts, and
/// nextLvlBuilding asks data.DBuildings.nextLvl for the next level.
/// </summary>
public class StBuilding
{

    private int _id;

    private int _buildingId;

    private int _lvl;

    private int _x;

    private int _y;

    public int userId;

    public long cooldown;

    public bool isNew;

    public bool broken;

    public bool isReservation;

    public long reservateCreateTime;

    public StBuilding()
    {
    }

    public StBuilding(int id, int buildingId, int userId, int lvl, int x, int y, long cooldown, bool isNew = false)
    {
        this.id = id;
        this.buildingId = buildingId;
        this.userId = userId;
        this.lvl = lvl;
        this.x = x;
        this.y = y;
        this.cooldown = cooldown;
        this.isNew = isNew;
    }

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

    public int buildingId
    {
        get
        {
            return DataStorageRules.decodeInteger(_buildingId);
        }

        set
        {
            _buildingId = value;
            _buildingId = DataStorageRules.encodeInteger(_buildingId);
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

    public Database.Building building()
    {
        return data.DBuildings.getByGidLvl(buildingId, lvl <= 0 ? 1 : lvl);
    }

    public string name()
    {
        return data.DTexts.getStrByTid(building().TID);
    }

    public string info()
    {
        return data.DTexts.getStrByTid(building().InfoTID);
    }

    public Database.Building nextLvlBuilding()
    {
        return data.DBuildings.nextLvl(building());
    }

}
