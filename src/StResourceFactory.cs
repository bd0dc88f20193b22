/// <summary>
/// Only clientId is stored negated through DataStorageRules. The harvest, upgrade and speed times
/// are plain long fields with no encoding.
/// </summary>
public class StResourceFactory
{

    private int _clientId;

    public long lastHarvestDate;

    public long lastUpgradeDate;

    public long upgradeCompleteDate;

    public long speedBegin;

    public long speedEnd;

    public StResourceFactory()
    {
    }

    public int clientId
    {
        get
        {
            return DataStorageRules.decodeInteger(_clientId);
        }

        set
        {
            _clientId = value;
            _clientId = DataStorageRules.encodeInteger(_clientId);
        }
    }

}
