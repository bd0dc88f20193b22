/*
 * Acts as a process-wide store of static fields that the scene, input and battle code read and
 * write directly: the current mode, the 40×40 map grids, lists of buildings by kind, login and
 * user data, and counters. Nothing here resets them, so they keep their contents until other code
 * clears or replaces them. The ArrayLists are untyped, so every reader casts their elements.
 */
using System.Collections;
using Toolkit;
using UnityEngine;


public class GLVar
{
	public enum Mode
	{
		normal,
		fight,
		playBack,
		visit
	}

	public static SFUnit selectedUnit;

	/// <summary>
	/// SBackGround reads this to decide whether presses run the frame-rate check and the repeating
	/// long press, which only happen in fight mode.
	/// </summary>
	public static GLVar.Mode currMode = GLVar.Mode.normal;

	/// <summary>
	/// Both grids are fixed at 40 by 40, so any index outside 0 to 39 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static SMapUnit[,] lattices = new SMapUnit[40,40];
	public static EdgeObj[,] edges = new EdgeObj[40, 40];
	public static STown.State state = STown.State.load;
	public static long _sysTime = 0;//系统时间快照
	public static Hashtable userAttributeMap = new Hashtable();

	public static ArrayList elixirStorages = new ArrayList();
	public static ArrayList goldStorages = new ArrayList();
	public static ArrayList darkElixirStorages = new ArrayList();

	public static ArrayList mortars = new ArrayList();
	public static ArrayList cannons = new ArrayList();
	public static ArrayList archer_Towers = new ArrayList();
	public static ArrayList wizard_Towers = new ArrayList();
    public static ArrayList bows = new ArrayList();
    public static ArrayList goldMines = new ArrayList();
	public static ArrayList elixirPumps = new ArrayList();
	public static ArrayList workers = new ArrayList();
	public static ArrayList barracks = new ArrayList();
    /// <summary>
    /// These single-building references start null and stay null until other code assigns them, so
    /// readers must check before use.
    /// </summary>
    public static SSpell_Forge spell_Forge = null;
    public static SLaboratory laboratory = null;

	public static ArrayList buildUnits = new ArrayList();
	public static ArrayList reservationUnits = new ArrayList();
	public static ArrayList tombStones = new ArrayList();
	public static SAlliance_Castle allianceCastle = null;
    public static SBuilding elixirPump = null;
    public static SBuilding elixirStorage = null;
    public static SBuilding barrack = null;
    public static SBuilding goldStorage = null;

	


	public static string uid=string.Empty;
   
    public static bool isLogined = false;
    public static int useQueue = 0;


	public static  STown_Hall town_Hall = null; 
	public static  ArrayList characters = new ArrayList();	

	public static bool maxGold = false;
	public static bool maxElixir = false;
	public static bool isSpecialSearchPlayer = false;


    public static ArrayList troopHousings = new ArrayList();
    public static string defaultEffect = "sfx/Tap";

    public static Vector2 historicalCoordinates = Vector2.zero;

    public static bool isCanClickScene = true;//是否可以点击空地

    public static bool isOpenCloud = false;//是否开启印像

    public static float ratioOfDis = 2.3f;


    /// <summary>
    /// SBackGround.OnPress sets this on every press and release to DateTime.Now.ToFileTime(), which
    /// counts 100-nanosecond intervals, so a difference of 10,000,000 between two readings is one
    /// second.
    /// </summary>
    public static long lastClickTime = 0;

    public static bool isFinishCfgData = false;

    public static int troopHousingMaxCount = 5;

    public static int maxJoinClanRequestId = 0;
    public static int maxClanEventId = 0;
    public static int maxClanChatId = 0;
    public static int maxClanRequestTroopId = 0;
    public static int mailRevengeId = 0;
    public static string SensitiveWolds = string.Empty;
    public static bool isLoadedAllData = false;
    public static int lost_hard_lvl = 1;
}
