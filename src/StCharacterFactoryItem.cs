/// <summary>
/// Record of an id, characterGid and num, each held negated in a private field through
/// DataStorageRules and decoded on read. A setter stores the raw value, then overwrites it with the
/// encoded one, so setting num to 4 leaves -4 stored.
/// </summary>
public class StCharacterFactoryItem
{

    private int _id;

    private int _cgid;

    private int _cnum;

    public StCharacterFactoryItem()
    {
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

    public int characterGid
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

	public int num
	{
		get
		{
            return DataStorageRules.decodeInteger(_cnum);
		}

		set
		{
            _cnum = value;
            _cnum = DataStorageRules.encodeInteger(_cnum);
		}
	}
}
