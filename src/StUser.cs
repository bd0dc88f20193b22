/*
 * Holds one player's game state: resources, buildings, troops, spells, heroes, mail, chat, clan,
 * task and ranking data. It also answers the counting and capacity queries the game makes over
 * that state. Most int stats are stored as DataStorageRules.encodeInteger output and decoded on
 * every read, so their backing fields never hold the plain number. Queries scan the buildings list
 * by buildingId and combine the per-GID research levels in characterLvls and spellLvls with
 * catalogue rows from data.DCharacters and data.DSpells. Lists filled later, such as mails, chats,
 * tasks, heroes and clan lists, may be null until assigned, so adders create them lazily and
 * readers check for null. Several readers also change state: sorting getters reorder lists in
 * place, and getKindChatLst can remove a chat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Toolkit;
using CocService;

public class StUser
{
	/// <summary>
	/// StBuilding entries. The queries below scan this list linearly and match either buildingId,
	/// the catalogue type, or id, the per-instance id used by getBarrackLvlByBid and
	/// getBarrackMaxLvlBid.
	/// </summary>
	public ArrayList buildings = new ArrayList();
	public ArrayList resourceFactorys = new ArrayList();
	/// <summary>
	/// StCharacterFactory entries, matched to a building through userBuildingId; their items are
	/// summed for training space and training time.
	/// </summary>
	public ArrayList characterFactorys = new ArrayList();
	public ArrayList traps = new ArrayList();
	public ArrayList obstacles = new ArrayList();
	public ArrayList decos = new ArrayList();
	/// <summary>
	/// Owned troops as StCharacter records; addStChaByGid keeps one record per characterId and
	/// raises num instead of adding a second record.
	/// </summary>
	public ArrayList characters = new ArrayList();
	public ArrayList heros = new ArrayList();
	public ArrayList spells = new ArrayList();
	public StAlliance alliance = new StAlliance();
	/// <summary>
	/// StCharacterLvl records only for troops above level 1; a troop GID with no record is treated
	/// as level 1 by getStCharacterLvlByCharacterGid.
	/// </summary>
	public ArrayList characterLvls = new ArrayList();
	/// <summary>
	/// StSpellLvl records with the same rule as characterLvls: a spell with no record counts as
	/// level 1.
	/// </summary>
	public ArrayList spellLvls = new ArrayList();
	/// <summary>
	/// Spells being produced; each StSpellFactory's spellId and num feed the space and time totals
	/// in the spell section.
	/// </summary>
	public ArrayList spellfactorys = new ArrayList();
	public StLaboratoryfactory laboratoryfactory = new StLaboratoryfactory();
	public Queue<string> noteInfos = new Queue<string>();
	//Avoid multiple clicks to upgrade the construction array.
	public ArrayList recordOrders = new ArrayList();

	/// <summary>
	/// Like the other encoded stats, _id holds the value after DataStorageRules.encodeInteger; read
	/// and write it through the id property, not the field.
	/// </summary>
	private int _id;

	private string _uuid;

	private string _name;

	private int _lvl;

	private int _exp;

	private int _gold;

	private int _elixir;

	private int _darkElixir;

	private int _diamond;

	private int _points;

	private int _language;

	private bool _music;

	private bool _soundEffect;

	/// <summary>
	/// Public and stored as a plain int, unlike the encoded stats; setLoadCurBuilder is the method
	/// that adjusts it and wakes or sleeps workers.
	/// </summary>
	public int _curBuilder;

	private int _newbie;

	private long _shield;

	/// <summary>
	/// Last building id handed out; newMaxId increments it before returning, so the next id is one
	/// above this.
	/// </summary>
	private int _maxBuildId;

	/// <summary>
	/// Changed only through the sysTime setter, which also updates the GLVar._sysTime offset.
	/// </summary>
	private long _sysTime;

	private long _lastBuildSpellDate;

	private int _medal;

	private int _pretreatmentCount;

	private int _liveDiamond;

	public int lastAttackReportId;

	public bool isPVE;

	public bool isTipLostBing;

	public int lastNpc;

	public long lastLoadingTime;

	public long speedBegin;

	public long speedEnd;

	public string randomName;

	public long obsTime;

	public long lastClanRequetTroopTime;

	public long topClanCountdown;

	public long clanRecruitTime;

	public long gagEndDatePub;

	public long gagEndDatePri;

	public long gagEndDateClan;

	private int _freeSkillCount;

	public string invitationCode;

	/// <summary>
	/// Heroes not bought still appear in heroList while the current time from DateEx.newDateLong is
	/// below this value.
	/// </summary>
	public long freeHeroEndTime;

	public StUserBeFighted beFigthed;

	public ArrayList attackMails;

	public ArrayList pageAttackMails;

	public ArrayList playerMails;

	public ArrayList pagePlayerMails;

	public StAlliance visitAlliance;

	public ArrayList searchAllians;

	public ArrayList joinAllians;

	public ArrayList allianceCharacters;

	/// <summary>
	/// List of Hashtables with boxed int values under "rid", "gid" and "num", one per request id
	/// and troop GID pair; the readers cast these values straight to int.
	/// </summary>
	public ArrayList clanTroopCharcters;

	/// <summary>
	/// Points to the Hashtable that addTroopCharater last created or updated.
	/// </summary>
	public Hashtable clanCurTroopMap;

	public StAttackReport stAttackReport;

	public ArrayList shields;

	/// <summary>
	/// NChat entries; getKindChatLst sorts this list in place and may remove one entry per call.
	/// </summary>
	public ArrayList chats;

	public ArrayList npcs;

	public ArrayList tasks;

	public ArrayList activitys;

	public ArrayList clanJoinRequests; //New requests to join the clan.

	public ArrayList clanEvents; //The list of recent clan members.

	public ArrayList clanRequestTroops;

	/// <summary>
	/// recordAttackHistorys inserts new names at index 0 and swaps repeated ones to index 0.
	/// </summary>
	public ArrayList attackHistorys; // Attack history.

	/// <summary>
	/// Backing lists for the ranking properties below; each stays null until first set or read.
	/// </summary>
	private ArrayList _playerTops;

	private ArrayList _clanTops;

	private ArrayList _pmoneyTops;

	/// <summary>
	/// The lists initialised in their declarations exist from the start, but the mail, chat, task,
	/// hero and clan lists stay null until assigned or created by their add methods.
	/// </summary>
	public StUser()
	{
	}

	/// <summary>
	/// A read with no list set creates an empty one. Otherwise every read sorts the stored list in
	/// place with SortObj, so callers always get it in SortObj order.
	/// </summary>
	public ArrayList playerTops
	{
		get
		{
			if (null == _playerTops) {
				_playerTops = new ArrayList();
			} else {
				SortObj s = new SortObj();
				_playerTops.Sort(s);
			}
			return _playerTops;
		}
		set
		{
			_playerTops = value;
		}
	}

	/// <summary>
	/// Unlike playerTops and pmoneyTops, this getter only creates a missing list and never sorts.
	/// </summary>
	public ArrayList clanTops
	{
		get 
		{ 
			if (null == _clanTops) {
				_clanTops = new ArrayList();
			}
			return _clanTops;
		}
		set 
		{ 
			_clanTops = value;
		}
	}
	
	public ArrayList pmoneyTops
	{
		get 
		{ 
			if (null == _pmoneyTops) {
				_pmoneyTops = new ArrayList();
			} else {
				SortObj s = new SortObj();
				_pmoneyTops.Sort(s);
			}
			return _pmoneyTops;
		}
		set 
		{ 
			_pmoneyTops = value;
		}
	}

	/// <summary>
	/// Pages are 1-based: page 2 with size 10 copies indices 10 to 19, with the end clipped to
	/// arrayList.Count. A page below 1, or one starting past the end, returns an empty list.
	/// </summary>
	public ArrayList getPagePlayerTops(int page, int size, ArrayList arrayList)
	{
		ArrayList list = new ArrayList();
		if (page < 1) {
			return list;
		}
		page -= 1;
		int ch = page * size;
		int start = ch;
		int end = start + size;
		if (end > arrayList.Count) {
			end = arrayList.Count;
		}
		for (; start < end; start++) {
			list.Add(arrayList[start]);
		}
		return list;
	}

	/// <summary>
	/// Rounds the page count up: 25 items with size 10 gives 2.5, so 3 pages; an empty list gives
	/// 0.
	/// </summary>
	public int getPagePlayerTopsCount(float size, ArrayList list)
	{
		float count = list.Count;
		float cx = count / size;
		return Mathf.CeilToInt(cx);
	}

	/// <summary>
	/// The getter decodes and the setter encodes, so callers always see the plain value while _id
	/// keeps the encoded form.
	/// </summary>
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

	public string uuid
	{
		get { return _uuid; }
		set { _uuid = value; }
	}

	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	public int freeSkillCount
	{
		get
		{
			return DataStorageRules.decodeInteger(_freeSkillCount);
		}
		set
		{
			_freeSkillCount = DataStorageRules.encodeInteger(value);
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

	/// <summary>
	/// Adds the delta and clamps, checking max first and then min. For example, gold 900 plus 300
	/// with max 1000 stores 1000, and gold 900 minus 1200 with min 0 stores 0. If min exceeds max,
	/// the result is min.
	/// </summary>
	public void changeGoldWithMaxMin(int gold, int max, int min = 0)
	{
		int c = this.gold + gold;
		c = (c > max) ? max : c;
		c = (c < min) ? min : c;
		this.gold = c;
	}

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

	public void changeElixirWithMaxMin(int elixir, int max, int min = 0)
	{
		int c = this.elixir + elixir;
		c = (c > max) ? max : c;
		c = (c < min) ? min : c;
		this.elixir = c;
	}

	public int darkElixir
	{
		get 
		{ 
			return DataStorageRules.decodeInteger(_darkElixir);
		}
		set 
		{
			_darkElixir = value;
			_darkElixir = DataStorageRules.encodeInteger(_darkElixir);
		}
	}

	public long lastBuildSpellDate
	{
		get
		{
			return _lastBuildSpellDate;
		}
		set
		{
			_lastBuildSpellDate = value;
		}
	}

	/// <summary>
	/// Applies only an upper bound: 800 plus 500 with max 1000 stores 1000, while any sum at or
	/// below max, negative ones included, is stored as is.
	/// </summary>
	public void changeDarkElixirWithMax(int darkElixir, int max)
	{
		int de = this.darkElixir + darkElixir;
		this.darkElixir = (de > max) ? max : de;
	}
	
	public int diamond
	{
		get 
		{ 
			return DataStorageRules.decodeInteger(_diamond);
		}
		set 
		{ 
			_diamond = value;
			_diamond = DataStorageRules.encodeInteger(_diamond);
		}
	}

	/// <summary>
	/// Same clamping order as changeGoldWithMaxMin, but min has no default and must be passed.
	/// </summary>
	public void changeDiamondWithMaxMin(int diamond, int max, int min)
	{
		int dm = this.diamond + diamond;
		dm = (dm > max) ? max : dm;
		dm = (dm < min) ? min : dm;
		this.diamond = dm;
	}
	
	public int points
	{
		get 
		{ 
			return DataStorageRules.decodeInteger(_points);
		}
		set 
		{
			_points = value;
			_points = DataStorageRules.encodeInteger(_points);
		}
	}
	
	public int language
	{
		get 
		{ 
			return DataStorageRules.decodeInteger(_language);
		}
		set 
		{
			_language = value;
			_language = DataStorageRules.encodeInteger(_language);
		}
	}

	public bool music
	{
		get 
		{ 
			return _music;
		}
		set 
		{
			_music = value;
			STown.music = true;
		}
	}

	public bool soundEffect
	{
		get
		{ 
			return _soundEffect;
		}
		set
		{ 
			_soundEffect = value;
		}
	}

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
	
	public int pretreatmentCount
	{
		get 
		{ 
			return DataStorageRules.decodeInteger(_pretreatmentCount);
		}
		set 
		{ 
			_pretreatmentCount = value;
			_pretreatmentCount = DataStorageRules.encodeInteger(_pretreatmentCount);
		}
	}
	
	public int liveDiamond
	{
		get 
		{ 
			return DataStorageRules.decodeInteger(_liveDiamond);
		}
		set 
		{ 
			_liveDiamond = DataStorageRules.encodeInteger(value);
		}
	}

	/// <summary>
	/// With load set, curBuilder replaces the count. Otherwise curBuilder is a delta added to the
	/// current count: for example, current 2 plus delta 1 gives 3. The new value is stored only
	/// when it is 0 or more, so current 2 plus delta -3 leaves 2.
	/// </summary>
	public void setLoadCurBuilder(int curBuilder, bool load = false)
	{
		if (load) {
			_curBuilder = curBuilder;
		} else {
			curBuilder += _curBuilder;
		}
		if (_curBuilder == 0 || _curBuilder != curBuilder) {
			if (curBuilder >= 0)
				_curBuilder = curBuilder;
		}
		// Only on load are workers toggled: the first _curBuilder entries of GLVar.workers are
		// woken and non-idle, and the rest sleep and idle. With 3 builders and 5 workers, indices
		// 0 to 2 wake and 3 to 4 sleep.
		if (load) {
			int num = GLVar.workers.Count;
			for (int i = 0; i < num; ++i) {
				SWorker_Building sw = GLVar.workers [i] as SWorker_Building;
				if (i < _curBuilder) {
					sw.sleep = false;
					sw._Idle = false;
				} else {
					sw.sleep = true;
					sw._Idle = true;
				}
			}
		}
	}

	/// <summary>
	/// Counts buildings whose buildingId is 16, the same id whose level-2 BuildCost
	/// addPretreatmentNum charges.
	/// </summary>
	public int builder()
	{
		return buildingNum(16);
	}

	public int newbie
	{
		get
		{ 
			return _newbie;
		}
		set 
		{ 
			_newbie = value;
		}
	}

	public long shield
	{
		get 
		{ 
			return _shield;
		}
		set 
		{ 
			_shield = value;
		}
	}

	public int maxBuildId
	{
		get 
		{ 
			return _maxBuildId;
		}
		set 
		{ 
			_maxBuildId = value;
		}
	}

	public long sysTime
	{
		get 
		{ 
			return _sysTime;
		}
		set 
		{
			// The value is accepted only in GLVar.Mode.normal and when above 86,400,000
			// (24*60*60*1000). Otherwise it is dropped and both _sysTime and GLVar._sysTime keep
			// their old values.
			if (GLVar.currMode == GLVar.Mode.normal 
			    && value > 24 * 60 * 60 * 1000)
			{
				_sysTime = value;
				// Stores the gap between the given time and the local clock converted by
				// DateEx.toJavaDate, so other code can add it to local time.
				GLVar._sysTime = _sysTime - DateEx.toJavaDate(System.DateTime.Now);
			}
		}
	}

	/// <summary>
	/// Returns the first building with the given buildingId, or null when none matches.
	/// </summary>
	public StBuilding getStb(int buildingId)
	{
		StBuilding er = null;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == buildingId)
			{
				er = stb;
				break;
			}
		}
		return er;
	}

	/// <summary>
	/// Starts from pretreatmentCount and adds one for each building flagged isReservation.
	/// </summary>
	public int medalNum()
	{
		int medapNumber = pretreatmentCount;
		foreach (StBuilding stBuilding in buildings)
		{
			if (stBuilding.isReservation)
			{
				medapNumber++;
			}
		}
		return medapNumber;
	}

	public int buildingNum(int buildingId)
	{
		int num = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == buildingId) {
				num ++;
			}
		}
		return num;
	}

	/// <summary>
	/// Counts buildings of this type that are past level 1 or not new. A new level-1 building
	/// counts only once its cooldown is below 1, so one still being placed is left out.
	/// </summary>
	public int buildingCompleteNum(int buildingId)
	{
		int num = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == buildingId) {
				if (stb.lvl > 1 || !stb.isNew)
				{
					num++;
				}
				else if (stb.cooldown < 1)
				{
					num++;
				}
			}
		}
		return num;
	}

	public int buildingMaxLvl(int buildingId)
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == buildingId) {
				if (stb.lvl > er) {
					er = stb.lvl;
				}
			}
		}
		return er;
	}

	/// <summary>
	/// Counts buildings and obstacles with a positive cooldown, so both kinds of work in progress
	/// take up slots in the same count.
	/// </summary>
	public int getCurOrderNumBy()
	{
		int num = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.cooldown > 0)
			{
				num++;
			}
		}
		foreach (StObstacle sto in obstacles)
		{
			if (sto.cooldown > 0)
			{
				num++;
			}
		}
		return num;
	}

	public int trapNum(int trapid)
	{
		int num = 0;
		foreach (StTrap st in traps)
		{
			if (st.objid == trapid) {
				num ++;
			}
		}
		return num;
	}

	public int decoNum(int decoid)
	{
		int num = 0;
		foreach (StDeco sd in decos)
		{
			if (sd.objid == decoid)
			{
				num ++;
			}
		}
		return num;
	}

	/// <summary>
	/// Sums MaxStoredGold over every building with buildingId 2 and every building with buildingId
	/// 6 that is not new. For example, one id-2 building storing 1000 and two finished id-6
	/// buildings storing 1500 each give 4000.
	/// </summary>
	public int getMaxGold()
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 2)
			{
				er += stb.building().MaxStoredGold;
			}
			if (stb.buildingId == 6 && !stb.isNew)
			{
				er += stb.building().MaxStoredGold;
			}
		}
		return er;
	}

	/// <summary>
	/// Free room, floored at 0: a capacity of 5000 holding 5200 gold returns 0, not -200.
	/// </summary>
	public int getRemainGoldSpace()
	{
		int er = getMaxGold() - gold;
		return (er < 0) ? 0 : er;
	}

	/// <summary>
	/// Same scheme as getMaxGold, but the extra buildings are those with buildingId 4 and the field
	/// is MaxStoredElixir.
	/// </summary>
	public int getMaxElixir()
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 2)
			{
				er += stb.building().MaxStoredElixir;
			}
			if (stb.buildingId == 4 && !stb.isNew)
			{
				er += stb.building().MaxStoredElixir;
			}
		}
		return er;
	}

	public int getRemainElixirSpace()
	{
		int er = getMaxElixir() - elixir;
		return (er < 0) ? 0 : er;
	}

	/// <summary>
	/// Level of the first building with buildingId 2, or 0 when the player has none.
	/// </summary>
	public int getTownHallLvl()
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 2)
			{
				er = stb.lvl;
				break;
			}
		}
		return er;
	}

	/// <summary>
	/// Unlike the other level lookups, this one defaults to 1 when no building with buildingId 8
	/// exists.
	/// </summary>
	public int getLabLvl()
	{
		int er = 1;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 8)
			{
				er = stb.lvl;
				break;
			}
		}
		return er;
	}

	public int getBarrackMaxLvl()
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 7 && stb.lvl > er)
			{
				er = stb.lvl;
			}
		}
		return er;
	}

	/// <summary>
	/// Returns the instance id of the highest-level id-7 building. Because the test is &gt;=, a tie
	/// goes to the later entry in the list, and 0 is returned when there is none.
	/// </summary>
	public int getBarrackMaxLvlBid()
	{
		int er = 0;
		int max = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 7 && stb.lvl >= max)
			{
				er = stb.id;
				max = stb.lvl;
			}
		}
		return er;
	}

	/// <summary>
	/// The loop stops at the first id-21 building with a level above 0 and returns that level, or
	/// 0.
	/// </summary>
	public int getSpellForgeLvl()
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 21 && stb.lvl > er)
			{
				er = stb.lvl;
				break;
			}
		}
		return er;
	}

	/// <summary>
	/// bid is matched against the instance id (stb.id), not the catalogue buildingId.
	/// </summary>
	public int getBarrackLvlByBid(int bid)
	{
		int er = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 7 && bid == stb.id)
			{
				er = stb.lvl;
				break;
			}
		}
		return er;
	}

	/// <summary>
	/// 获取新的 buildId 用于创造新的建筑
	/// </summary>
	/// <returns>The new max identifier.</returns>
	public int newMaxId()
	{
		// Increments before returning: with maxBuildId 7 the call returns 8 and leaves 8 stored,
		// so repeated calls never hand out the same id twice.
		maxBuildId ++;
		return maxBuildId;
	}

	public StBuilding getClanStB()
	{
		// Returns the first building with buildingId 15, or null.
		return getStb(15);
	}

	public int getAllianceArmysSpace()
	{
		return getArmySpaceByLst(allianceCharacters);
	}
	
	/// <summary>
	/// Looks up the player's research level for the GID, which defaults to 1, and fetches the
	/// matching catalogue row.
	/// </summary>
	public Database.Character getChaByGid(int gid)
	{
		Database.Character er = null;
		int lvl = getStCharacterLvlByCharacterGid(gid);
		er = data.DCharacters.getByGidAndLvl(gid, lvl);
		return er;
	}
	
	public StCharacter getStChaByGid(int gid)
	{
		StCharacter stc = null;
		foreach (StCharacter tmpStc in characters)
		{
			if (tmpStc.characterId == gid) {
				stc = tmpStc;
				break;
			}
		}
		return stc;
	}

	public int getCharacterNumBygid(int gid)
	{
		StCharacter stc = getStChaByGid(gid);
		int num = 0;
		if (stc != null)
		{
			num = stc.num;
		}
		return num;
	}

	/// <summary>
	/// Adds up num for each owned record, looked up again by its characterId through
	/// getCharacterNumBygid.
	/// </summary>
	public int getOwnCharacterAllNum()
	{
		int num = 0;
		foreach (StCharacter tmpStc in characters)
		{
			num += getCharacterNumBygid(tmpStc.characterId);
		}
		return num;
	}

	/// <summary>
	/// Total housing space of everything queued in all character factories, computed per factory by
	/// getTrainingArmySpaceByStcf.
	/// </summary>
	public int getTrainingCharacetersAllSpace()
	{
		int er = 0;
		foreach (StCharacterFactory scf in characterFactorys)
		{
			er += getTrainingArmySpaceByStcf(scf);
		}
		return er;
	}

	public int getOwnCharacetersSpace()
	{
		return getArmySpaceByLst(characters);
	}

	/// <summary>
	/// Each entry adds HousingSpace times num at the level of its own character() row; for example,
	/// 5 troops of space 2 add 10.
	/// </summary>
	public int getArmySpaceByLst(ArrayList lst)
	{
		int er = 0;
		foreach (StCharacter stc in lst)
		{
			er += stc.character().HousingSpace * stc.num;
		}
		return er;
	}

	/// <summary>
	/// Space already taken, counting owned troops plus those still in training queues.
	/// </summary>
	public int getCharaceterUsedAllSpace()
	{
		int er = 0;
		er = getOwnCharacetersSpace() + getTrainingCharacetersAllSpace();
		return er;
	}

	/// <summary>
	/// Sums HousingSpace of buildings with buildingId 1, skipping any that are level 1 and still
	/// new.
	/// </summary>
	public int getTroopHouseAllSpace()
	{
		int er = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 1)
			{
				if (sb.lvl == 1 && sb.isNew ) {
					continue;
				}
				er += sb.building().HousingSpace;
			}
		}
		return er;
	}

	/// <summary>
	/// The result is not floored, so it is negative when owned troops take more space than the
	/// buildings provide. Troops in training are not subtracted here.
	/// </summary>
	public int getTroopHouseRemainSpace()
	{
		int er = 0;
		er = getTroopHouseAllSpace() - getOwnCharacetersSpace();
		return er;
	}

	/// <summary>
	/// Returns the stored research level, or 1 when the GID has no record.
	/// </summary>
	public int getStCharacterLvlByCharacterGid(int cid)
	{ 
		foreach (StCharacterLvl stcl in characterLvls)
		{
			if (cid == stcl.characterId) {
				return stcl.lvl;
			}
		}
		return 1;
	}

	/// <summary>
	/// An absent record means level 1, so finishing an upgrade creates a record at level 2; an
	/// existing record goes up by one, for example from 3 to 4.
	/// </summary>
	public void setStCharcterLvlWhenUpgradeFinished(int cid)
	{
		StCharacterLvl stcl = null;
		foreach (StCharacterLvl tmpStcl in characterLvls)
		{
			if (cid == tmpStcl.characterId)
			{
				stcl = tmpStcl;
				break;
			}
		}
		if (null == stcl) {
			stcl = new StCharacterLvl();
			stcl.characterId = cid;
			stcl.lvl = 2;
			characterLvls.Add(stcl);
		} else {
			stcl.lvl ++;
		}
	}
	
	/// <summary>
	/// 获取军营可以训练的兵种
	/// </summary>
	/// <returns>The barrck can train.</returns>
	/// <param name="bid">Bid.</param>
	public ArrayList getBarrckCanTrain(int bid)
	{
		ArrayList lst = new ArrayList();
		int lvl = getBarrackLvlByBid(bid);
		// The catalogue may hold several level rows per troop; only the row whose Lvl equals the
		// player's research level for that GID is kept.
		ArrayList tmp = data.DCharacters.getCanTrainByBarrackLvl(lvl);
		foreach (Database.Character tc in tmp)
		{
			int stlvl = getStCharacterLvlByCharacterGid(tc.GID);
			if (stlvl == tc.Lvl) {
				lst.Add(tc);
			}
		}
		return lst;
	}
	
	/// <summary>
	/// 获取军营不能训练的兵种
	/// </summary>
	/// <returns>The barrck can not train.</returns>
	/// <param name="bid">Bid.</param>
	public ArrayList getBarrckCanNotTrain(int bid)
	{
		int lvl = getBarrackLvlByBid(bid);
		return data.DCharacters.getCanNotTrainByBarrackLvl(lvl);
	}
	
	/// <summary>
	/// 获取下一个兵营级别可以兵种军营
	/// </summary>
	/// <returns>The barrck next lvl can train.</returns>
	/// <param name="bid">Bid.</param>
	public ArrayList getBarrckNextLvlCanTrain(int bid)
	{
		ArrayList lst = new ArrayList();
		// From the troops this barrack cannot train yet, keeps those whose BarrackLevel is at most
		// the barrack's level plus one, so the result is what the next upgrade unlocks.
		ArrayList nlst = getBarrckCanNotTrain(bid);
		int nlvl = getBarrackLvlByBid(bid) + 1;
		foreach (Database.Character tc in nlst)
		{
			if (tc.BarrackLevel <= nlvl) {
				lst.Add(tc);
			}
		}
		return lst;
	}

	/// <summary>
	/// Finds the factory whose userBuildingId equals bid, or returns null.
	/// </summary>
	public StCharacterFactory getStCFByStbId(int bid)
	{
		foreach (StCharacterFactory scf in characterFactorys)
		{
			if (scf.userBuildingId == bid) {
				return scf;
			}
		}
		return null;
	}

	public StCharacterFactoryItem getStcFItemByBidGid(int bid, int gid)
	{
		StCharacterFactoryItem scfi = null;
		StCharacterFactory scf = getStCFByStbId(bid);
		if (scf != null)
		{
			foreach (StCharacterFactoryItem tmpScfi in scf.items)
			{
				if (tmpScfi.characterGid == gid)
				{
					scfi = tmpScfi;
					break;
				}
			}
		}
		return scfi;
	}
	
	/// <summary>
	/// Each item adds HousingSpace times num, using the player's current research level for that
	/// GID; a null factory gives 0.
	/// </summary>
	public int getTrainingArmySpaceByStcf(StCharacterFactory oneStc)
	{
		int er = 0;
		if (oneStc != null)
		{
			foreach (StCharacterFactoryItem scfi in oneStc.items)
			{
				int lvl = getStCharacterLvlByCharacterGid(scfi.characterGid);
				Database.Character cha = data.DCharacters.getByGidAndLvl(scfi.characterGid, lvl);
				er += cha.HousingSpace * scfi.num;
			}
		}
		return er;
	}

	public int getTrainingArmySpaceByUserBuildingId(int bid)
	{
		int er = 0;
		StCharacterFactory scf = getStCFByStbId(bid);
		er = getTrainingArmySpaceByStcf(scf);
		return er;
	}

	public long getTrainingArmyTimesByUserBuildingId(int bid)
	{
		long er = 0;
		StCharacterFactory scf = getStCFByStbId(bid);
		if (scf != null)
		{
			foreach (StCharacterFactoryItem scfi in scf.items)
			{
				int lvl = getStCharacterLvlByCharacterGid(scfi.characterGid);
				Database.Character cha = data.DCharacters.getByGidAndLvl(scfi.characterGid, lvl);
				// Each item adds TrainingTime times num times 1000: for example, TrainingTime 20
				// with num 3 adds 60000. A missing factory gives 0.
				er += cha.TrainingTime * scfi.num * 1000;
			}	
		}
		return er;
	}

	/// <summary>
	/// 添加 stc 到玩家的角色栏
	/// </summary>
	/// <param name="stc">角色.</param>
	public void addStChaByGid(int gid, int num = 1)
	{
		// A new record takes its level from characterLvls and its userId from StorageStruct.my;
		// otherwise only num grows, so one record per GID is kept.
		StCharacter stc = getStChaByGid(gid);
		if (null == stc) {
			stc = new StCharacter();
			stc.characterId = gid;
			stc.num = num;
			stc.userId = StorageStruct.my.id;
			stc.lvl = getStCharacterLvlByCharacterGid(gid);
			characters.Add(stc);
		} else {
			stc.num += num;
		}
	}

	public int getStSpellLvlBySpellGid(int gid)
	{ 
		foreach (StSpellLvl stcl in spellLvls)
		{
			if (gid == stcl.spellId) {
				return stcl.lvl;
			}
		}
		return 1;
	}

	/// <summary>
	/// Same creation and increment rule as setStCharcterLvlWhenUpgradeFinished, applied to
	/// spellLvls.
	/// </summary>
	public void setStSpellLvlWhenUpgradeFinished(int cid)
	{
		StSpellLvl stcl = null;
		foreach (StSpellLvl tmpStcl in spellLvls)
		{
			if (cid == tmpStcl.spellId)
			{
				stcl = tmpStcl;
				break;
			}
		}
		if (null == stcl) {
			stcl = new StSpellLvl();
			stcl.spellId = cid;
			stcl.lvl = 2;
			spellLvls.Add(stcl);
		} else {
			stcl.lvl ++;
		}
	}

	public ArrayList getCanMakeSpell()
	{
		int lvl = getSpellForgeLvl();
		ArrayList lst = new ArrayList();
		ArrayList tmp = data.DSpells.getLstByMakeLvl(lvl);
		foreach (Database.Spell tc in tmp)
		{
			// Keeps only catalogue rows whose Lvl equals the player's research level for that
			// spell GID.
			int stlvl = getStSpellLvlBySpellGid(tc.GID);
			if (tc.Lvl == stlvl) {
				lst.Add(tc);
			}
		}
		return lst;
	}

	/// <summary>
	/// From the spells not yet makeable, keeps those whose SpellForgeLevel is at most the current
	/// forge level plus one.
	/// </summary>
	public ArrayList getSpellForgeNextLvlCan()
	{
		ArrayList lst = new ArrayList();
		ArrayList nlst = getCanNotMakeSpell();
		int nlvl = getSpellForgeLvl() + 1;
		foreach (Database.Spell tc in nlst)
		{
			if (tc.SpellForgeLevel <= nlvl) {
				lst.Add(tc);
			}
		}
		return lst;
	}

	public ArrayList getCanNotMakeSpell()
	{
		int lvl = getSpellForgeLvl();
		return data.DSpells.getLstByMakeLvlForNot(lvl);
	}

	/// <summary>
	/// Each owned spell adds num times the HousingSpace of its own spell() row.
	/// </summary>
	public int getOwnSpellsSpaces()
	{
		int er = 0;
		foreach (StSpell sts in spells)
		{
			er += sts.num * sts.spell().HousingSpace;
		}
		return er;
	}

	public int getCurUsingSpellSpaces()
	{
		int er = 0;
		if (null != spellfactorys)
		{
			foreach (StSpellFactory ssf in spellfactorys)
			{
				er += getOneSpellSpaceBy(ssf);
			}
		}
		return er;
	}

	/// <summary>
	/// Looks up the spell row at the player's research level and multiplies its HousingSpace by
	/// num; a null factory gives 0.
	/// </summary>
	public int getOneSpellSpaceBy(StSpellFactory oneStSF)
	{
		int er = 0;
		if (oneStSF != null)
		{
			int lvl = getStSpellLvlBySpellGid(oneStSF.spellId);
			Database.Spell spell = data.DSpells.getByGidAndLvl(oneStSF.spellId, lvl);
			er += spell.HousingSpace * oneStSF.num;
		}
		return er;
	}

	/// <summary>
	/// Space taken by spells, counting owned ones plus those in spellfactorys.
	/// </summary>
	public int getUsingSpellAllSpace()
	{
		int er = 0;
		er = getOwnSpellsSpaces() + getCurUsingSpellSpaces();
		return er;
	}

	/// <summary>
	/// Each queued spell adds TrainingTime times num times 1000 at the player's level for that
	/// spell; a null spellfactorys list gives 0.
	/// </summary>
	public long getMakingSpellTimes()
	{
		long er = 0;
		if (null != spellfactorys)
		{
			foreach (StSpellFactory ssf in spellfactorys)
			{
				int lvl = getStSpellLvlBySpellGid(ssf.spellId);
				Database.Spell spell = data.DSpells.getByGidAndLvl(ssf.spellId, lvl);
				er += spell.TrainingTime * ssf.num * 1000;
			}
		}
		return er;
	}

	/// <summary>
	/// 添加 sts 到玩家的法术栏
	/// </summary>
	/// <param name="sts">法术.</param>
	public void addStSpellByGid(int gid, int num = 1)
	{
		// A new StSpell gets its level from spellLvls and its userId from StorageStruct.my;
		// otherwise only num grows.
		StSpell sts = getStSpellByGid(gid);
		if (null == sts) {
			sts = new StSpell();
			sts.spellGid = gid;
			sts.num = num;
			sts.userId = StorageStruct.my.id;
			sts.lvl = getStSpellLvlBySpellGid(gid);
			spells.Add(sts);
		} else {
			sts.num += num;
		}
	}

	public StSpell getStSpellByGid(int gid)
	{
		StSpell sts = null;
		foreach (StSpell tmpSts in spells)
		{
			if (tmpSts.spellGid == gid) {
				sts = tmpSts;
				break;
			}
		}
		return sts;
	}
	
	/// <summary>
	/// Capacity is the HousingSpace of the first building with buildingId 21, or 0 when there is
	/// none. Only owned spells are subtracted, not queued ones, and the result is floored at 0.
	/// </summary>
	public int getSpellForgeRemainSpace()
	{
		int er = 0;
		int bSpace = 0;
		foreach (StBuilding stb in buildings)
		{
			if (stb.buildingId == 21)
			{
				bSpace = stb.building().HousingSpace;
				break;
			}
		}
		er = bSpace - getOwnSpellsSpaces();
		return (er < 0) ? 0 : er;
	}

	public StResourceFactory getresourceFactorys(int id)
	{
		
		// Null entries are skipped, and a factory is matched by clientId rather than by a building
		// id.
		foreach (StResourceFactory v in resourceFactorys)
		{
			if (v != null && id == v.clientId)
			{
				return v;
			}
		}
		return null;
	}

	/// <summary>
	/// 获取某个npcid在npcs的信息
	/// </summary>
	/// <returns>The my NPCB y identifier.</returns>
	/// <param name="npcid">Npcid.</param>
	public NNpc getMyNPCById(int npcid)
	{
		NNpc npc = null;
		// With npcs null or no npcId match, the result is null.
		if (null == npcs) {
			return npc;
		}
		foreach (NNpc tmpnpc in npcs)
		{
			if (npcid == tmpnpc.npcId) {
				npc = tmpnpc;
				break;
			}
		}
		return npc;
	}

	public int getMyNPCStarNumById(int npcid)
	{
		// Star count of the matching NPC entry, or 0 when npcs is null or has no match.
		int era = 0;
		if (null == npcs) {
			return era;
		}
		foreach (NNpc tmpnpc in npcs)
		{
			if (npcid == tmpnpc.npcId) {
				era = tmpnpc.star;
				break;
			}
		}
		return era;
	}


	#region "usertask"

	/// <summary>
	/// Gets the st user task by user task data .
	/// </summary>
	/// <returns>The st user task by identifier.</returns>
	/// <param name="tkType">tkType.</param>
	/// <param name="acData">actionData.</param>
	public StUserTask getStUserTaskBy(int tkType, string acData)
	{
		if (null == tasks) {
			return null;
		}
		StUserTask s = null;
		foreach (StUserTask tmpsut in tasks)
		{
			Database.Achievement ach = tmpsut.task();
			// Matches a task by the Action and ActionData of its catalogue Achievement, comparing
			// ActionData without regard to case; the first match wins.
			if (ach.Action == tkType && ach.ActionData.Equals(acData, StringComparison.OrdinalIgnoreCase))
			{
				s = tmpsut;
				break;
			}
		}
		return s;
	}

	public StUserTask getStUserTaskByTkid(int tkid)
	{
		if (null == tasks) {
			return null;
		}
		StUserTask s = null;
		foreach (StUserTask tmpsut in tasks) {
			if (tmpsut.taskId == tkid) {
				s = tmpsut;
				break;
			}
		}
		return s;
	}

	public void removeOneTaskByTkid(int tkid)
	{
		if (null == tasks) {
			return;
		}
		StUserTask s = null;
		foreach (StUserTask tmpsut in tasks){
			if (tmpsut.taskId == tkid) {
				s = tmpsut;
				break;
			}
		}
		// Before the task is removed, its ExpReward and DiamondReward are granted through
		// UIDataUtil, so removal also pays the reward; an unknown tkid does nothing.
		if (s != null) {
			UIDataUtil.addUserExp(s.task().ExpReward);
			UIDataUtil.changeResAndResetAllocation("Diamonds", s.task().DiamondReward);
			tasks.Remove(s);
		}
	}

	public void addNewTaskByTkid(int tkid)
	{
		if (null == tasks) {
			tasks = new ArrayList();
		}
		// Duplicate ids are ignored. A new task starts at rate 0 and goes through
		// UserTask.checkingTask with Type.redrive before it is added to tasks.
		StUserTask sut = getStUserTaskByTkid(tkid);
		if (null == sut) {
			sut = new StUserTask();
			sut.taskId = tkid;
			sut.rate = 0;
			UserTask.checkingTask(sut, UserTask.Type.redrive, 0);
			tasks.Add(sut);
		}
	}

	#endregion

	#region "clanchat"

	/// <summary>
	/// Clears the clan chat, join requests, troop requests and clan events.
	/// </summary>
	public void clearClanChat()
	{
		// getKindChatLst(3) returns the topic-3 chats, and each one is removed from chats; the
		// join, troop and event lists are emptied where they exist.
		ArrayList lst =  getKindChatLst(3);
		foreach (NChat nChat in lst)
		{
			chats.Remove(nChat);
		}
		if (clanJoinRequests != null)
		{
			clanJoinRequests.Clear();
		}
		if (clanRequestTroops != null)
		{
			clanRequestTroops.Clear();
		}
		if (clanEvents != null)
		{
			clanEvents.Clear();
		}
	}

	/// <summary>
	/// Merges join requests and troop requests into a fresh list sorted with SortClan; the stored
	/// lists are left unchanged.
	/// </summary>
	public ArrayList getClanRequestLst()
	{
		ArrayList lst = null;
		ArrayList r = null;
		SortClan sc = new SortClan();
		if (null == lst ) {
			lst = new ArrayList();
		}
		r = clanJoinRequests;
		if (r != null && r.Count > 0) {
			lst.AddRange(r);
		}
		r = clanRequestTroops;
		if (r != null && r.Count > 0) {
			lst.AddRange(r);
		}
		lst.Sort(sc);
		return lst;
	}

	public ArrayList getClanChatLst()
	{
		SortClan s = new SortClan();
		ArrayList lst =  getKindChatLst(3);
		ArrayList lst1 = null;
		if (lst.Count > 0) {
			lst.Sort(s);
		}
		// The sorted topic-3 chats are cut to their first 30 before clanEvents are appended, so
		// events are never dropped by the cap. The combined list is then sorted again.
		int count = 30;
		if (lst.Count > count) {
			lst1 = lst.GetRange(0 , count);
		}else{
			lst1 = lst;
		}
		ArrayList r = clanEvents;
		if (r != null && r.Count > 0) {
			lst1.AddRange(r);
		}
		if (lst1.Count > 0) {
			lst1.Sort(s);
		}
		return lst1;
	}

	public ArrayList getClanAllInfoLst()
	{
		ArrayList lst = null;
		ArrayList lstchat = getKindChatLst(3);
		ArrayList r = null;
		r = clanEvents;
		if (r != null && r.Count > 0) {
			lstchat.AddRange(r);
		}
		SortClan s = new SortClan();
		if (lstchat.Count > 0) {
			lstchat.Sort(s);
		}
		// Chats and events are sorted together and cut to 40. Join and troop requests are added
		// only after the cut, so they are always included, and then everything is sorted again.
		if (lstchat.Count > 40) {
			lst = lstchat.GetRange(0 , 40);
		}else{
			lst = lstchat;
		}

		if (null == lst ) {
			lst = new ArrayList();
		}
		r = clanJoinRequests;
		if (r != null && r.Count > 0) {
			lst.AddRange(r);
		}
		r = clanRequestTroops;
		if (r != null && r.Count > 0) {
			lst.AddRange(r);
		}

		lst.Sort(s);
		return lst;
	}

	/// <summary>
	/// Gets the kind chat lst.
	/// </summary>
	/// <returns>The kind chat lst.</returns>
	/// <param name="type">Type.</param>
	public ArrayList getKindChatLst(int type)
	{
		ArrayList ear = new ArrayList();
		if (null == chats) {
			return ear;
		}

		// Sorting chats in place here changes the order every caller sees later.
		SortObj s = new SortObj();
		chats.Sort(s);
		int count = 30;
		foreach (NChat nChat in chats)
		{
			// With type 1, topic-5 chats are also included, and the first one found raises the cap
			// from 30 to 50.
			bool k1 = nChat.topic == 5 && type == 1;
			if (k1)
			{
				count = 50;
			}
			if (k1 || nChat.topic == type) {
				ear.Add(nChat);
			}
		}
		NChat ln = null;
		// When the matches exceed the cap, only the last one in sorted order is removed from both
		// lists, so each call trims at most one chat. For example, 33 matches with cap 30 leave
		// 32.
		if (ear.Count > count)
		{
			int k = ear.Count - 1;
			ln = (ear[k]) as NChat;

		}
		if (ln != null)
		{
			chats.Remove(ln);
			ear.Remove(ln);
		}
		return ear;
	}

	/// <summary>
	/// Determines whether this instance is content chat the specified nchat.
	/// </summary>
	/// <returns><c>true</c> if this instance is content chat the specified nchat; otherwise, <c>false</c>.</returns>
	/// <param name="nchat">Nchat.</param>
	public bool isContentChat(NChat nchat)
	{
		// Takes the same-topic list, which may itself trim one chat, and looks for an entry with
		// equal content; 6000 is the gap in milliseconds named in the comment below.
		ArrayList lst =  getKindChatLst(nchat.topic);
		bool l = false;
		foreach (NChat chat in lst)
		{
			// Abs makes the window work in both directions: creation times of 10000 and 15500
			// differ by 5500, which is within 6000.
			long time = Math.Abs(chat.createDate - nchat.createDate);
			long tc = 6000;
			//本地存储相同的内容相隔6000毫秒只能存在一个
			if (time <= tc && chat.content.Equals(nchat.content))
			{
				l = true;
				break;
			}
		}
		return l;
	} 
	
	public void addNewChat(NChat nchat)
	{
		// Null chats are ignored, and the chats list is created on first use. A chat is added only
		// when isContentChat finds no near-duplicate.
		if (null == nchat) {
			return;
		}
		if (null == chats) {
			chats = new ArrayList();
		}
		bool d = isContentChat(nchat);
		if (!d) {
			chats.Add(nchat);
		}
	}

	#endregion

	#region "attackmail"

	/// <summary>
	/// 获取某个mailId的StAttackMail
	/// </summary>
	/// <returns>The stat t mail by.</returns>
	/// <param name="mailId">Mail identifier.</param>
	public StAttackMail getStAttMailBy(int mailId)
	{
		// Returns the first mail whose emid equals mailId, or null when attackMails is null or has
		// no match.
		StAttackMail s = null;
		if (null != attackMails) {
			foreach (StAttackMail sm in attackMails)
			{
				if (sm.emid == mailId) {
					s = sm;
					break;
				}
			}
		}
		return s;
	}

	public void addAttackMail(StAttackMail stm)
	{
		if (null == attackMails) {
			attackMails = new ArrayList();
		}
		// attackMails is created even for a null argument, and a mail whose emid is already
		// present is not added again.
		if (null == stm ) {
			return;
		}
		StAttackMail ls = getStAttMailBy(stm.emid);
		bool g = (null == ls);
		if (g) {
			attackMails.Add(stm);
		}
	}

	/// <summary>
	/// Both lists are sorted in place first. Type 1 returns pageAttackMails, which can be null if
	/// never assigned; any other type returns attackMails.
	/// </summary>
	public ArrayList getAttackMailLst(int type = 0)
	{
		sortAttackMailByTime();
		switch (type)
		{
		case 1:
			return pageAttackMails;
		default:
			return attackMails;
		}
	}

	public void sortAttackMailByTime()
	{
		SortObj s = new SortObj();
		if (attackMails != null) {
			attackMails.Sort(s);
		}
		if (pageAttackMails != null) {
			pageAttackMails.Sort(s);
		}
	}

	#endregion

	#region "playermail"

	public void addPlayerMail(NMail csn)
	{
		if (null == playerMails) {
			playerMails = new ArrayList();
		}
		if (null == csn) {
			return;
		}
		// Mails are deduplicated by id, so a repeated id leaves the stored mail unchanged.
		bool h = true;
		foreach (NMail nmail in playerMails)
		{
			if (nmail.id == csn.id) {
				h = false;
				break;
			}
		}
		if (h) {
			playerMails.Add(csn);
		}
	}

	public void removePlayerMail(NMail csn)
	{
		// Uses ArrayList.Remove, which matches through Equals rather than by mail id.
		if (playerMails != null && csn != null ) {
			playerMails.Remove(csn);
		}
	}

	public void changePlayerMailState(NMail csn)
	{
		// Marks viewed on the stored mail with the same id, not on the argument.
		if (playerMails != null && csn != null ) {
			foreach (NMail nmail in playerMails)
			{
				if (nmail.id == csn.id) {
					nmail.viewed = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sorts both lists first, then returns pagePlayerMails for type 1 and playerMails otherwise.
	/// </summary>
	public ArrayList getPlayerMailLst(int type = 0)
	{
		sortMailByTime();
		switch (type)
		{
		case 1:
			return pagePlayerMails;
		default:
			return playerMails;
		}
	}

	public void sortMailByTime()
	{
		SortObj s = new SortObj();
		if (playerMails != null) {
			playerMails.Sort(s);
		}
		if (pagePlayerMails != null) {
			pagePlayerMails.Sort(s);
		}
	}

	#endregion


	#region "introduced"


	public void removeJoinClanRequest(int rid)
	{
		// Removes the first join request whose id equals rid; other ids and a null list are left
		// alone.
		if (clanJoinRequests != null)
		{
			StJoinClanRequst r = null;
			foreach (StJoinClanRequst st in clanJoinRequests)
			{
				if (st.id == rid) {
					r = st;
					break;
				}
			}
			if (r != null) {
				clanJoinRequests.Remove(r);
			}
		}
	}

	/// <summary>
	/// 获取申请兵团
	/// </summary>
	/// <returns>The clan request troop.</returns>
	/// <param name="rid">Rid.</param>
	public StClanRequestTroop getClanRequestTroop(int rid)
	{
		// Returns the first troop request whose id equals rid, or null.
		StClanRequestTroop ct = null;
		if (clanRequestTroops != null)
		{
			foreach (StClanRequestTroop cr in clanRequestTroops)
			{
				if (cr.id == rid) {
					ct = cr;
					break;
				}
			}
		}
		return ct;
	}

	//计算已经加入的兵种数量的空间数
	public int getClanTroopChaSpace(int rid, int gid)
	{
		// The stored num for this pair times the troop's HousingSpace at the player's research
		// level: for example, num 4 with space 5 gives 20. A missing pair gives 0.
		int es = 0;
		if (clanTroopCharcters != null) {
			Hashtable ht = getClanTroopMap(rid, gid);
			if (ht != null)
			{
				int es1 =(int) ht["num"];
				int lvl = getStCharacterLvlByCharacterGid(gid);
				Database.Character dc = data.DCharacters.getByGidAndLvl(gid, lvl);
				es = dc.HousingSpace * es1;
			}
		}
		return es;
	}

	public int getClanTroopChaNum(int rid)
	{
		// Adds up num over every troop GID recorded against this request id.
		int t = 0;
		if (clanTroopCharcters != null) {
			foreach (Hashtable ht in clanTroopCharcters)
			{
				int k = (int)ht["rid"];
				if (k == rid) {
					int j  = (int) ht["num"];
					t += j;
				}
			}
		}
		return t;
	}

	/// <summary>
	/// 获取已经加入的兵种
	/// </summary>
	/// <returns>The clan troop map.</returns>
	/// <param name="rid">Rid.</param>
	/// <param name="gid">Gid.</param>
	public Hashtable getClanTroopMap(int rid, int gid)
	{
		Hashtable ht = null;
		if (null == clanTroopCharcters) {
			return ht;
		}

		foreach (Hashtable ht1 in clanTroopCharcters)
		{
			// Each entry must hold int values under "gid" and "rid", or the casts throw.
			int cg = (int)ht1["gid"];
			int rg = (int)ht1["rid"];
			if (rg == rid && cg == gid) {
				ht = ht1;
				break;
			}
		}
		return ht;
	}

	public void addTroopCharater(int rid, int gid, int num)
	{
		if (null == clanTroopCharcters) {
			clanTroopCharcters = new ArrayList();
		}
		// A new pair creates a Hashtable with the given num. An existing pair has num increased,
		// for example 3 plus 2 gives 5, and is written back at its index.
		Hashtable ht = getClanTroopMap(rid, gid);
		if (null == ht) {
			ht = new Hashtable();
			ht.Add("rid", rid);
			ht.Add("gid", gid);
			ht.Add("num", num);
			clanTroopCharcters.Add(ht);
		}else{
			int n = (int)ht["num"];
			int i  = clanTroopCharcters.IndexOf(ht);
			n += num;
			ht["num"] = n;
			if (i != -1) {
				clanTroopCharcters[i] = ht;
			}
			
		}
		// clanCurTroopMap always ends up pointing to the entry just created or updated.
		clanCurTroopMap = ht;
	}

	public void removeTroopArmy(int rid, int gid)
	{
		if (null == clanTroopCharcters) {
			return;
		}
		// Removes the whole entry for the pair, whatever its num, and does nothing when it is
		// absent.
		Hashtable ht = getClanTroopMap(rid, gid);
		if (ht != null) {
			clanTroopCharcters.Remove(ht);
		}
	}

	#endregion

	#region "TopMoneyActivity"

	public StActivity getActivityBy(int acivityId)
	{
		// Returns the first activity whose activityId matches, or null when activitys is null or
		// has no match.
		StActivity a = null;
		if (null != activitys) {
			foreach (StActivity acity in activitys)
			{
				if (acity.activityId == acivityId) {
					a = acity;
					break;
				}
			}
		}
		return a;
	}

	public StActivity getTopMoneyActivity()
	{
		// Looks up the activity with id 21.
		return getActivityBy(21);
	}

	#endregion


	#region "hero"

	public ArrayList heroList()
	{
		ArrayList cr = new ArrayList();
		if (null != heros && heros.Count > 0) {
			long currTime = DateEx.newDateLong(false);
			
			foreach (StHero h in heros) {
				// Bought heroes are always listed; unbought ones are listed only while the current
				// time is before freeHeroEndTime.
				if (h.isBuy)
				{
					cr.Add(h);
				}else if (currTime < freeHeroEndTime){
					cr.Add(h);
				}
			}
		}
		return cr;
	}

	public void addNewHero(int gid)
	{
		if (null == heros) {
			heros = new ArrayList();
		}
		// A hero already held is just marked bought, keeping its level and life.
		bool h = isContainHero(gid);
		if (h) {
			StHero st = getStHeroByGid(gid);
			if (!st.isBuy) {
				st.isBuy = true;
			}
			
			return;
		}
		// A new hero starts at level 1 with life set to its Hitpoints and counts as bought.
		StHero sh = new StHero();
		sh.gid = gid;
		sh.lvl = 1;
		sh.life = sh.hero.Hitpoints;
		sh.isBuy = true;

		heros.Add(sh);
	}

	public StHero getStHeroByGid(int gid)
	{
		StHero sth = null;
		if (heros != null) {
			foreach (StHero sh in heros) {
				if (gid == sh.gid) {
					sth = sh;
					break;
				}
			}
		}
		return sth;
	}

	/// <summary>
	/// True when getStHeroByGid finds an entry, whether bought or not.
	/// </summary>
	public bool isContainHero(int gid)
	{
		bool b = false;
		StHero sh = getStHeroByGid(gid);
		b = !(null == sh);
		return b;
	}

	public ArrayList getHeroNoneList()
	{
		ArrayList lst = new ArrayList();
		ArrayList Ber = data.DHeros.getLvl_01_List();
		foreach (Database.Hero h in Ber) {
			// Lists every level-1 catalogue hero except those the player has bought, so heroes
			// held without buying still appear.
			bool b = isContainHero(h.GID);
			if (b) {
				StHero sth = getStHeroByGid (h.GID);
				if (sth.isBuy) {
					continue;
				}
			}
			lst.Add(h);
		}
		return lst;
	}

	public ArrayList getHeroCanFightList()
	{
		ArrayList lst = new ArrayList();
		int valueTemp = UIDataUtil.getHeroCanFightRate();
		// Filters heroList, so unbought heroes past the free period are never checked; each
		// remaining hero must pass UIDataUtil.isHeroCanFight.
		ArrayList haveList = heroList();
		if (haveList != null) {
			foreach (StHero sth in haveList) {
				bool b = UIDataUtil.isHeroCanFight(sth);
				if (b) {
					lst.Add(sth);
				}
			}
		}
		return lst;
	}

	#endregion

	#region "pretreatment"

	public void addPretreatmentNum()
	{
		// Raises the count and deducts the BuildCost of building 16 at level 2 from medal. If that
		// row is missing, the count still rises but nothing is deducted.
		pretreatmentCount ++;
		Database.Building wkdb = data.DBuildings.getByGidLvl(16 ,2);
		if (null != wkdb) {
			medal -= wkdb.BuildCost;
		}
	}

	public void reducePretreatmentNum()
	{
		// Floors the count at 0; no medal is given back.
		if (pretreatmentCount > 0)
		{
			pretreatmentCount --;
		}
	}

	#endregion

	#region "recordOrders"

	/// <summary>
	/// 是否包含该id的数据
	/// </summary>
	/// <returns><c>true</c>, if contain order was ised, <c>false</c> otherwise.</returns>
	/// <param name="uqid">Uqid.</param>
	public bool isContainOrder(int uqid)
	{
		bool n = false;
		if (null != recordOrders) {
			// Each element is unboxed as an int, so the list must hold only ints or the foreach
			// cast throws.
			foreach (int id in recordOrders)
			{
				if (id == uqid) {
					n = true;
					break;
				}
			}
		}
		return n;
	}

	/// <summary>
	/// 记录数据
	/// </summary>
	public void recordAddedOrder(int uqid)
	{
		// Creates the list if needed and adds the id only once, so repeated records of the same id
		// are ignored.
		if (null == recordOrders) {
			recordOrders = new ArrayList();
		}
		bool done = isContainOrder(uqid);
		if (!done) {
			recordOrders.Add(uqid);
		}
	}

	#endregion

	#region "attackhistory"

	public NAttackHistory getHistoryEntityBy(string uname)
	{
		NAttackHistory nah = null;
		if (attackHistorys != null) {
			foreach (NAttackHistory tmpNah in attackHistorys) {
				// Matches userName without regard to case and returns the first hit, or null.
				if (tmpNah.userName.Equals(uname, StringComparison.OrdinalIgnoreCase)) {
					nah = tmpNah;
					break;
				}
			}
		}
		return nah;
	}

	public void recordAttackHistorys(string uname, int point, int clanIcon, string clanName)
	{
		NAttackHistory nah = getHistoryEntityBy(uname);
		bool g = (null == nah);
		int oldPosition = -1;
		if (null == attackHistorys) {
			attackHistorys = new ArrayList();
		}
		// An unknown name gets a new entry, and a known one is updated in place; either way it is
		// marked isAttack with the new point and clan data.
		if (g) {
			nah = new NAttackHistory();
		}else{
			oldPosition = attackHistorys.IndexOf(nah);
		}

		nah.userName = uname;
		nah.point = point;
		nah.allianceIcon = clanIcon;
		nah.allianceName = clanName;
		nah.isAttack = true;
		if (g) {
			// New entries go to the front, pushing the others back by one.
			attackHistorys.Insert(0, nah);
		}
		// A known entry not already first is swapped with the entry at index 0: recording C in [A,
		// B, C] gives [C, B, A].
		if (oldPosition > 0) {
			NAttackHistory tmp = (NAttackHistory) attackHistorys[0];
			attackHistorys[0] = nah;
			attackHistorys[oldPosition] = tmp;
		}
	}

	#endregion
}
