/*
 * Abstract profile of one side in a battle. It holds the owning battle, id, uuid, name, level,
 * experience and three resource amounts, each behind a plain get/set property. Subclasses decide
 * through isLived whether that side can still fight.
 */
using UnityEngine;
using Toolkit;

public abstract class FBaseUser
{

	// 所在的战斗对象
    private FBattle _battle;
	public FBattle battle{get{return _battle;}set{_battle = value;}}

	// 用户id
    private int _id;
	public int id{get{return _id;}set{_id = value;}}

	// 用户uuid
	private string _uuid;
	/// <summary>
	/// This property is private, so only this class can read or set the uuid.
	/// </summary>
	private string uuid{get{return _uuid;}set{_uuid = value;}}

	// 用户名
    private string _name;
	public string name{get{return _name;}set{_name = value;}}

	// 用户等级
    private int _lvl;
	public int lvl{get{return _lvl;}set{_lvl = value;}}

	// 用户经验
    private int _exp;
	public int exp{get{return _exp;}set{_exp = value;}}

	// 用户金币
    private int _gold;
	public int gold{get{return _gold;}set{_gold = value;}}

	// 用户圣水
    private int _elixir;
	public int elixir{get{return _elixir;}set{_elixir = value;}}

	// 用户黑水
	private int _darkElixir; 
	public int darkElixir{get{return _darkElixir;}set{_darkElixir = value;}}

    /// <summary>
    /// Each side defines what it means to still be in the fight.
    /// </summary>
    public abstract bool isLived();
}
