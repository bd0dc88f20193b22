/// <summary>
/// Text ids of the texts table, under their own names.
/// </summary>
public class TextForKey
{
	public const string TID_BUTTON_DONE = "TID_BUTTON_DONE";
	public const string TID_COOLDOWN = "TID_COOLDOWN";
	public const string TID_DIAMOND_PACK_6 = "TID_DIAMOND_PACK_6";
	public const string TID_MISSION_REWARD = "TID_MISSION_REWARD";
	public const string TID_SHOP_AVAILABLE = "TID_SHOP_AVAILABLE";
	public const string TID_TIME_DAYS = "TID_TIME_DAYS";
	public const string TID_chongzhishuoming = "TID_chongzhishuoming";
	public const string TID_jinruyouxi = "TID_jinruyouxi";
	public const string TID_yuyuexunzhangbuzu = "TID_yuyuexunzhangbuzu";
}

/// <summary>
/// Numeric text ids (texts table ID column) that are also server states: 1270 busy, 1271 closed.
/// </summary>
public class TextForMatID
{
	public const int ID_1270 = 1270;
	public const int ID_1271 = 1271;
}
