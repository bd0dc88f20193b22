/*
 * Holds the town object the player has selected, plus its storage record and database definition,
 * and derives from them what the bottom bar and building panels show and do. Assigning sfObject
 * starts a cascade. setSFUnitValue picks the storage setter that matches the unit's flags, and
 * that setter fills the definition, the cost map, the state (Normal, Construction, Upgrade,
 * Remove) and the speed-up type. Each definition setter overwrites curDT, so the kind reported is
 * that of the last one assigned; the billing, resource-pack and shield setters reset it to None.
 * The action methods (sell, cancel, finish now, boost) read these cached fields, so the matching
 * setter has to run first. They then update StorageStruct.my, notify the server through
 * Net.Client() and refresh the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Database;
using UnityEngine;

public class UISubstanceDataEntity
{
	private UIDataUtil.DataType curdt ;
	private UIDataUtil.DataState curds ;
	private UIDataUtil.SpeedUpType _speedUT ;
	
	/// <summary>
	/// Cost map from UIDataUtil.getNeedMap for upgrading, clearing or placing; getDiamondsByRes
	/// reads its needType and remain keys.
	/// </summary>
	private Hashtable nedMap;
	private bool _isSelectedWall;
	
	//sobject
	private SFUnit sobject ;
	private StBuilding stbent;
	private StDeco stdent;
	private StTrap sttent;
	private StObstacle stoent;
	
	//entity
	private Database.Building bentity ;
	private Database.Building _nextLvlbent ;
	private Database.Deco dentity ;
	private Database.Trap tentity ;
	private Database.Obstacle oentity ;
	private BillingPackage _billingEntity;
	private ResourcePack _resPackEntity;
	private Shield _sentity;
	
	/// <summary>
	/// Built on first use by getStrResPackTit and shared by all instances; maps a resource name to
	/// the index its switch uses.
	/// </summary>
	private static Dictionary<string,int> strToIntDicZiyuan;
	
	public UISubstanceDataEntity ()
	{
	}
	/// <summary>
	/// Returns the isNew flag of the storage record that matches curDT (obstacles always give
	/// false), but forces false in STown.State.normal, so true can only come in other town states.
	/// </summary>
	public bool isAddNewSFUnit()
	{
		bool isNew = false;
		
		switch (curDT)
		{
		case UIDataUtil.DataType.Building:
			if( stbEnt != null ) {
				isNew = stbEnt.isNew;	
			}
			break;
		case UIDataUtil.DataType.Deco:
			if( stdEnt != null ) {
				isNew = stdEnt.isNew;	
			}
			break;
		case UIDataUtil.DataType.Trap:
			if( sttEnt != null ) {
				isNew = sttEnt.isNew;	
			}
			break;
		}
		if( GLVar.state == STown.State.normal ) {
			isNew = false;
		}
		return isNew;
	}
	/// <summary>
	/// Compares references, so a held copy that is not the globally selected unit counts as not
	/// chosen, and getAllowOperateByObject then offers nothing.
	/// </summary>
	public bool isChoosing()
	{
		return (sfObject != null && sfObject == GLVar.selectedUnit);
	}
	
	public UIDataUtil.DataType curDT {
		get {
			return curdt;
		}
		set {
			curdt = value;
		}
	}
	public UIDataUtil.DataState curDS {
		get {
			return curds;
		}
		set {
			curds = value;
		}
	}
	public UIDataUtil.SpeedUpType speedUT {
		get {
			return _speedUT;
		}
		set {
			_speedUT = value;
		}
	}
	public Hashtable needMap {
		get {
			return nedMap;
		}
		set {
			nedMap = value;
		}
	}
	public bool isSelectedWall {
		get {
			return _isSelectedWall;
		}
		set {
			_isSelectedWall = value;
		}
	}
	
	public SFUnit sfObject {
		get {
			return sobject;
		}
		// Assigning null skips setSFUnitValue's work, so the previous storage records, definitions
		// and curDT stay as they were.
		set {
			sobject = value;
			setSFUnitValue ();
		}
	}
	public StBuilding stbEnt {
		get {
			return stbent;
		}
		set {
			stbent = value;
			
			// The state is reset even when null is assigned; bEntity, needMap and speedUT keep
			// their previous values in that case.
			curDS = UIDataUtil.DataState.Normal;
			if( stbent != null ) {
				// The bEntity setter also sets curDT to Building and looks up the next-level
				// definition.
				bEntity = stbEnt.building();
				needMap = getNeedMap(stbent);
				
				// A positive cooldown or a reservation means work is under way: Construction for a
				// new record, Upgrade for an existing one.
				if( stbent.cooldown > 0 || stbent.isReservation ) {
					if( stbent.isNew ) {
						curDS = UIDataUtil.DataState.Construction;
					}
					else  {
						curDS = UIDataUtil.DataState.Upgrade;
					}
				}
				
				// Ids 21, 7, and 3 or 5 get the Magic, Army and Resource boost types;
				// getEndTimeForSpeed and clickBoost switch on the same ids, and every other id
				// gets None, which makes clickBoost return at once.
				switch(stbent.buildingId)
				{
				case 21:
					speedUT = UIDataUtil.SpeedUpType.Magic;
					break;
				case 7:
					speedUT = UIDataUtil.SpeedUpType.Army;
					break;
				case 3:
				case 5:
					speedUT = UIDataUtil.SpeedUpType.Resource;
					break;
				default:
					speedUT = UIDataUtil.SpeedUpType.None;
					break;
				}
			}
		}
	}
	public StDeco stdEnt {
		get {
			return stdent;
		}
		// Unlike stbEnt and stoEnt, this setter leaves curDS unchanged.
		set {
			stdent = value;
			if( stdent != null ) {
				needMap = getNeedMap(stdent);
				dEntity = stdent.deco();
			}
		}
	}
	public StTrap sttEnt {
		get {
			return sttent;
		}
		set {
			sttent = value;
			if( sttent != null ) {
				needMap = getNeedMap(sttent);
				tEntity = sttent.trap();
			}
		}
	}
	public StObstacle stoEnt {
		get {
			return stoent;
		}
		set {
			stoent = value;
			
			curDS = UIDataUtil.DataState.Normal;
			if( stoent != null ) {
				oEntity = stoent.obstacle();
				needMap = getNeedMap(stoent);
				// Remove is the state cancelSure refunds with the obstacle's clear cost.
				if( stoent.cooldown > 0 ) {
					curDS = UIDataUtil.DataState.Remove;
				}
			}
		}
	}
	public Database.Building bEntity {
		get {
			return bentity;
		}
		set {
			bentity = value;
			// curDT is set to Building even when the assigned definition is null.
			curDT = UIDataUtil.DataType.Building;
			if( bentity != null ) {
				nextLvlBent = data.DBuildings.nextLvl(bentity);
				// Level 1 of GID 16 has BuildCost overwritten on the definition object itself,
				// priced by UIDataUtil.getWorkerHousePrice from the current user's builder data.
				if( bentity.GID == 16 && bentity.Lvl == 1 ) {//如果建造工人则重新计算价格
					bentity.BuildCost = UIDataUtil.getWorkerHousePrice(UIDataUtil.currStUser.builder());
				}
			}
		}
	}
	public Database.Building nextLvlBent {
		get {
			return _nextLvlbent;
		}
		set {
			_nextLvlbent = value;
		}
	}
	public Database.Deco dEntity {
		get {
			return dentity;
		}
		set {
			dentity = value;
			curDT = UIDataUtil.DataType.Deco;
		}
	}
	public Database.Trap tEntity {
		get {
			return tentity;
		}
		set {
			tentity = value;
			curDT = UIDataUtil.DataType.Trap;
		}
	}
	public Database.Obstacle oEntity {
		get {
			return oentity;
		}
		set {
			oentity = value;
			curDT = UIDataUtil.DataType.Obstacle;
		}
	}
	/// <summary>
	/// The flags are tested without else, so if several were true the last matching branch would
	/// win. The explicit curDT assignment keeps the kind right even when the storage record is null
	/// and its setter derives nothing.
	/// </summary>
	private void setSFUnitValue()
	{
		if( sobject != null )
		{
			if( sobject.isBuilding ) {
				curDT = UIDataUtil.DataType.Building;
				stbEnt = ((SBuilding)sobject).stBuilding;
			}
			if( sobject.isDeco ) {
				curDT = UIDataUtil.DataType.Deco;
				stdEnt = ((SDeco)sobject).stDeco;
			}
			if( sobject.isObstacle ) {
				curDT = UIDataUtil.DataType.Obstacle;
				stoEnt = ((SObstacle)sobject).stObstacle;
			}
			if( sobject.isTrap ) {
				curDT = UIDataUtil.DataType.Trap;
				sttEnt = ((STrap)sobject).stTrap;
			}
		}
	}
	
	public string getStopTitleStr()
	{
		return UIDataUtil.getStopTitleStr(curDS);
	}
	/// <summary>
	/// Fills the first placeholder with the name (for buildings and obstacles only; empty
	/// otherwise). For Construction or Upgrade, the next placeholder gets the cancel refund rate. A
	/// Building or Obstacle curDT expects a non-null stbEnt or stoEnt.
	/// </summary>
	public string getStopConStr()
	{
		string r = UIDataUtil.getStopConStr(curDS);
		string name = string.Empty;
		switch(curDT )
		{
		case UIDataUtil.DataType.Building:
			name = stbEnt.name();
			break;
		case UIDataUtil.DataType.Obstacle:
			name = stoEnt.name();
			break;
		}
		r = UIDataUtil.getRepleaseStr(r,name);
		
		switch(curDS)
		{
		case UIDataUtil.DataState.Construction:
		case UIDataUtil.DataState.Upgrade:
			int rate = UIDataUtil.getRateByCancel(curDT);
			r = UIDataUtil.getRepleaseStr(r,rate);
			break;
		}
		
		return r;
	}
	public float getFinishNowNeedVal()
	{
		return UIDataUtil.getFinishNowNeedVal(stbEnt);
	}
	public float getDiamondsByRes()
	{
		return getDiamondsByRes(needMap);
	}
	/// <summary>
	/// Only needType 0 is priced, using the absolute value of remain. For example, needType 0 with
	/// remain -500 is priced as 500 diamonds' worth. A null map or any other type gives 0.
	/// </summary>
	public float getDiamondsByRes( Hashtable map )
	{
		float valdia = 0;
		if( map != null )
		{
			int t = (int)map["needType"];
			float val = Mathf.Abs( (int) map["remain"] );
			if( t == 0 ) {
				valdia = UIDataUtil.getDiamondsCostByRes(val);
			}
		}
		return valdia;
	}
	
	/// <summary>
	/// Overloads that take a scene unit unwrap it to its storage record and return null when it has
	/// none. The storage-record overloads price the next level for buildings, the clear cost for
	/// obstacles, and the current definition for decos and traps.
	/// </summary>
	public Hashtable getNeedMap(SBuilding sb)
	{
		Hashtable t = null;
		StBuilding stb = sb.stBuilding;
		if( stb != null )
		{
			t = getNeedMap(stb);	
		}
		return t;
	}
	public Hashtable getNeedMap(StBuilding stb)
	{
		Hashtable map = null;
		// A null next level (nothing further to upgrade to) leaves the map null.
		Database.Building b = stb.nextLvlBuilding();
		if( b != null) {
			map = UIDataUtil.getNeedMap(b.BuildResource,b.BuildCost);
		}
		return map;
	}
	public Hashtable getNeedMap(SObstacle so)
	{
		Hashtable t = null;
		StObstacle sto = so.stObstacle;
		if( sto != null )
		{
			t = getNeedMap(sto);	
		}
		return t;
	}
	public Hashtable getNeedMap(StObstacle sto)
	{
		Hashtable map = null;
		Database.Obstacle b = sto.obstacle();
		if( b != null) {
			map = UIDataUtil.getNeedMap(b.ClearResource,b.ClearCost);
		}
		return map;
	}
	public Hashtable getNeedMap(SDeco sd)
	{
		Hashtable t = null;
		StDeco deco = sd.stDeco;
		if( deco != null )
		{
			t = getNeedMap(deco);	
		}
		return t;
	}
	public Hashtable getNeedMap(StDeco std)
	{
		Hashtable map = null;
		Database.Deco b = std.deco();
		if( b != null) {
			map = UIDataUtil.getNeedMap(b.BuildResource,b.BuildCost);
		}
		return map;
	}
	public Hashtable getNeedMap(STrap st)
	{
		Hashtable t = null;
		StTrap trap = st.stTrap;
		if( trap != null )
		{
			t = getNeedMap(trap);	
		}
		return t;
	}
	public Hashtable getNeedMap(StTrap stt)
	{
		Hashtable map = null;
		Database.Trap b = stt.trap();
		if( b != null) {
			map = UIDataUtil.getNeedMap(b.BuildResource,b.BuildCost);
		}
		return map;
	}
	/// <summary>
	/// Starts from the feature codes data.DBuildings.buildingFeatures gives for the record, then
	/// adjusts them for special buildings.
	/// </summary>
	public ArrayList getAllowOperateByObject()
	{
		ArrayList ions = new ArrayList();
		if( !isChoosing() ) {
			return ions;
		}
		
		switch(curDT)
		{
		case UIDataUtil.DataType.Building:
			if( stbEnt != null )
			{
				ions = data.DBuildings.buildingFeatures(stbEnt,UIDataUtil.currStUser);
				// For existing buildings, code 2 is removed while a boost is still running, that
				// is, while its end time is later than now.
				if( !stbEnt.isNew ) {
					long imStr = getEndTimeForSpeed();
					if( imStr > Toolkit.DateEx.newDateLong() ) {
						ions.Remove(2);
					}
				}
				
				switch(stbEnt.buildingId)
				{
				// Without an alliance (null, or id <= 0), code 9 is removed. With one, normal mode
				// adds 16, and also 14 when the player's own member post is 1. Level 0 also loses
				// code 10.
				case 15://联盟主堡的特殊处理
					if( StorageStruct.my.alliance == null || StorageStruct.my.alliance.id <= 0 ) {
						ions.Remove(9);
					}
					else if( GLVar.currMode == GLVar.Mode.normal )  {
						ions.Add(16);//宣战
						StAllianceMember sam = StorageStruct.my.alliance.getMemberForSelf();
						if( sam != null && sam.post == 1 ) {
							ions.Add(14);
						}
					}
					if( stbEnt.lvl == 0 ) {
						ions.Remove(10);
					}
					break;
				case 11:
					if( GLVar.currMode == GLVar.Mode.normal )
					{
						// When a wall is selected, the whole list is replaced by code 13 alone;
						// otherwise 12 is added only if STown reports a neighbouring wall.
						if( isSelectedWall )
						{
							ions = new ArrayList();
							ions.Add(13);
						}
						else {
							bool b = STown.self.isNeighborWall(sfObject as SBuilding);
							if( b ) {
								ions.Add(12);
							}
						}
					}
					break;
				}
			}
			break;
			
		case UIDataUtil.DataType.Deco:
			if( stdEnt != null )
			{
				ions = data.DBuildings.buildingFeatures(stdEnt,UIDataUtil.currStUser);
			}
			break;
		case UIDataUtil.DataType.Obstacle:
			if( stoEnt != null )
			{
				ions = data.DBuildings.buildingFeatures(stoEnt,UIDataUtil.currStUser);
			}
			break;
		case UIDataUtil.DataType.Trap:
			if( sttEnt != null )
			{
				ions = data.DBuildings.buildingFeatures(sttEnt,UIDataUtil.currStUser);
			}
			break;
		default:
			break;
		}
		
		return ions;
	}
	
	public string getBuildingTimeStr()
	{
		string tstr = string.Empty;
		if( bEntity != null )
		{
			tstr = UIDataUtil.getTimeStrDHM(bEntity.BuildTimeD,bEntity.BuildTimeH,bEntity.BuildTimeM);
		}
		return tstr;
	}
	
	#region more
	public string getNameByObject()
	{
		string name = string.Empty;
		switch(curDT )
		{
		case UIDataUtil.DataType.Building:
			if( stbEnt != null ) {
				name = stbEnt.name();
			}
			break;
		case UIDataUtil.DataType.Deco:
			if( stdEnt != null ) {
				name = stdEnt.name();
			}
			break;
		case UIDataUtil.DataType.Obstacle:
			if( stoEnt != null ) {
				name = stoEnt.name();
			}
			break;
		case UIDataUtil.DataType.Trap:
			if( sttEnt != null ) {
				name = sttEnt.name();
			}
			break;
		default:
			break;
		}
		return name;
	}
	/// <summary>
	/// True when the definition's SWF string is empty, and also by default for obstacles, None and
	/// null definitions.
	/// </summary>
	public bool isSprNotSWFForObject()
	{
		bool t = true;
		switch(curDT )
		{
		case UIDataUtil.DataType.Building:
			if( bEntity != null ) {
				t = string.Empty.Equals(bEntity.SWF);
			}
			break;
		case UIDataUtil.DataType.Deco:
			if( dEntity != null ) {
				t = string.Empty.Equals(dEntity.SWF);
			}
			break;
		case UIDataUtil.DataType.Trap:
			if( tEntity != null ) {
				t = string.Empty.Equals(tEntity.SWF);
			}
			break;
		default:
			break;
		}
		return t;
	}
	public int getLocalIdByObject()
	{
		int lid = 0;
		switch(curDT )
		{
		case UIDataUtil.DataType.Building:
			if( bEntity != null ) {
				lid = bEntity.ID;
			}
			break;
		case UIDataUtil.DataType.Deco:
			if( dEntity != null ) {
				lid = dEntity.ID;
			}
			break;
		case UIDataUtil.DataType.Obstacle:
			if( oEntity != null ) {
				lid = oEntity.ID;
			}
			break;
		case UIDataUtil.DataType.Trap:
			if( tEntity != null ) {
				lid = tEntity.ID;
			}
			break;
		// The three checks run in order without else, so a resource pack wins over a billing
		// package, which wins over a shield.
		default:
			if( sEntity != null ) {
				lid = sEntity.ID;
			}
			if( billingEntity != null ) {
				lid = billingEntity.ID;
			}
			if( resPackEntity != null ) {
				lid = resPackEntity.ID;
			}
			break;
		}
		return lid;
	}
	public bool isCanUpgrade()
	{
		return UIDataUtil.isCanUpgrade(this);
	}
	public bool isCanRemove()
	{
		return UIDataUtil.isCanRemove(this);
	}
	/// <summary>
	/// A rate below 100 means a partial refund, so a confirmation alert is shown; otherwise the
	/// item is sold straight away. Assumes dEntity or tEntity is set for the current kind.
	/// </summary>
	public void clickSellDecoOrTrap()
	{
		if( curDT != UIDataUtil.DataType.Deco && curDT != UIDataUtil.DataType.Trap ) {
			return ;
		}
		int rate = UIDataUtil.getRateByCancel(curDT);
		if( rate < 100 )
		{
			int costVal = (curDT == UIDataUtil.DataType.Deco) ? dEntity.BuildCost : tEntity.BuildCost;
			string resNeed = (curDT == UIDataUtil.DataType.Deco) ? dEntity.BuildResource : tEntity.BuildResource;
			
			string strTit = data.DTexts.getStrByTid("TID_POPUP_HEADER_ABOUT_TO_CANCEL_SPELL");
			string strCon = data.DTexts.getStrByTid("TID_POPUP_TEXT_ABOUT_TO_SELL");
			strCon = UIDataUtil.getRepleaseStr(strCon,getNameByObject());
			
			//比例返利
			costVal = (int)(costVal * rate / 100.0);
			
			//仓库可以存放的量
			int maxVal = 0;
			// Any resource other than Gold is measured against elixir storage.
			if( "Gold".Equals( resNeed ) ) {
				maxVal = StorageStruct.my.getMaxGold() - StorageStruct.my.gold;
			}
			else
			{
				maxVal = StorageStruct.my.getMaxElixir() - StorageStruct.my.elixir;
			}
			
			//返还的数据
			costVal = maxVal >= costVal ? costVal : maxVal;
			
			strCon = UIDataUtil.getRepleaseStr(strCon,costVal);
			strCon = UIDataUtil.getRepleaseStr(strCon,UIDataUtil.getResName(resNeed));
			
			UIPAlert.self.viewType =  UIPAlert.AlertViewType.Alert;
			UIPAlert.self.initView(strTit,strCon,clickSureSellDecoOrTrap,this);
		}
		else
		{
			UIDataUtil.sellDecoAndTrap(this);
		}
	}
	/// <summary>
	/// Alert callback; o is the entity passed to initView. It clears isReShowMainBot before selling
	/// and hides the bottom panel afterwards.
	/// </summary>
	private void clickSureSellDecoOrTrap(object o )
	{
		UIPAlert.self.isReShowMainBot = false;
		UIDataUtil.sellDecoAndTrap( o as UISubstanceDataEntity );
		UIMainBotAnchor.self.hideBottomObj();
	}
	public void cancelSure()
	{
		// The refund is cost × rate, truncated to int. For example, a BuildCost of 1000 with a
		// rate of 0.5 credits 500. The resource is credited locally before the cancel command is
		// sent. Normal state only refreshes the view.
		float rate = UIDataUtil.getPercentageByCancel(curDT);
		
		//返还资源
		float val = 0;
		string res = string.Empty;
		switch(curDS )
		{
		case UIDataUtil.DataState.Construction:
			// A new building refunds its own definition's cost; an upgrade refunds nextLvlBent,
			// the level being paid for.
			val = bEntity.BuildCost * rate;
			res = bEntity.BuildResource;
			UIDataUtil.changeResAndResetAllocation(res,(int)val);
			Net.Client().cancelBuilding(stbEnt.id,res, 0, 0); //发送cancelBuilding命令
			((SBuilding)sfObject).cancel();
			// The setter does nothing on null, so stbEnt and the definitions still describe the
			// cancelled building.
			sfObject = null;
			STown.stUser.setLoadCurBuilder(-1);//还原建造状态
			break;
		case UIDataUtil.DataState.Upgrade:
			val = nextLvlBent.BuildCost * rate;
			res = nextLvlBent.BuildResource;
			UIDataUtil.changeResAndResetAllocation(res,(int)val);
			Net.Client().cancelBuilding(stbEnt.id, res, 0, 0); //发送cancelBuilding命令

			((SBuilding)sfObject).cancel();
			STown.stUser.setLoadCurBuilder(-1);//还原建造状态
			break;
		case UIDataUtil.DataState.Remove:
			val = oEntity.ClearCost * rate;
			res = oEntity.ClearResource;
			UIDataUtil.changeResAndResetAllocation(res, (int)val);
			Net.Client().cancelRemoveObstacle(stoEnt.id);
			((SObstacle)sfObject).cancel();
			STown.stUser.setLoadCurBuilder(-1);
			break;
		default:
			break;
		}
		
		UIPMyAnchor.self.initVisitSelfView();
	}
	public void infoView()
	{
		infoAndUpgrade(0);
	}
	public void upgradeView()
	{
		infoAndUpgrade(1);
	}
	/// <summary>
	/// Re-adds the unit only when its required town hall level is at most the player's; otherwise a
	/// red floating text shows the required level.
	/// </summary>
	public void repairAC()
	{
		int tHLvl = bEntity.TownHallLevel;
		if( tHLvl <= StorageStruct.my.getTownHallLvl() ) {
			UIDataUtil.addNewSFUnit(sfObject);
		}
		else {
			//飘字
			string text = UIDataUtil.getNeedTownHallStr( tHLvl );
			SCfg.self.hudtxt.Add(text, Color.red, 1f);
		}
	}
	/// <summary>
	/// Routes by building id to that building's panel singleton, hands it this entity and the view
	/// type (0 info, 1 upgrade), then shows it. Id 16 gets no view type; unknown ids and a null
	/// stbEnt do nothing.
	/// </summary>
	private void infoAndUpgrade(int type)
	{
		if( stbEnt != null )
		{
			switch(stbEnt.buildingId)
			{
			case 2:
				UITownHall.self.uide = this;
				UITownHall.self.curViewType = type;
				NPanelManager.showTopPanel(UITownHall.self);
				break;
			case 5:
				UIGoldMine.self.uide = this;
				UIGoldMine.self.curViewType = type;
				NPanelManager.showTopPanel(UIGoldMine.self);
				break;
			case 6:
				UIGoldStorage.self.uide = this;
				UIGoldStorage.self.curViewType = type;
				NPanelManager.showTopPanel(UIGoldStorage.self);
				break;
			case 7:
				UIBarrack.self.uide = this;
				UIBarrack.self.curViewType = type;
				NPanelManager.showTopPanel(UIBarrack.self);
				break;
			case 16:
				UIWorkBuilder.self.uide = this;
				NPanelManager.showTopPanel(UIWorkBuilder.self);
				break;
			case 1:
				UITroopHourse.self.uide = this;
				UITroopHourse.self.curViewType = type;
				NPanelManager.showTopPanel(UITroopHourse.self);
				break;
			case 8:
				UILaboratory.self.uide = this;
				UILaboratory.self.curViewType = type;
				NPanelManager.showTopPanel(UILaboratory.self);
				break;
			case 3:
				UIElixirPump.self.uide = this;
				UIElixirPump.self.curViewType = type;
				NPanelManager.showTopPanel(UIElixirPump.self);
				break;
			case 4:
				UIElixirStorage.self.uide = this;
				UIElixirStorage.self.curViewType = type;
				NPanelManager.showTopPanel(UIElixirStorage.self);
				break;
			case 15:
				UIAllianceCastle.self.uide = this;
				UIAllianceCastle.self.curViewType = type;
				NPanelManager.showTopPanel(UIAllianceCastle.self);
				break;
			case 21:
				UISpellForge.self.uide = this;
				UISpellForge.self.curViewType = type;
				NPanelManager.showTopPanel(UISpellForge.self);
				break;
			case 11://墙
				UIWall.self.uide = this;
				UIWall.self.curViewType = type;
				NPanelManager.showTopPanel(UIWall.self);
				break;
			case 9:
				UICannon.self.uide = this;
				UICannon.self.curViewType = type;
				NPanelManager.showTopPanel(UICannon.self);
				break;
			case 10:
				UIArcherTower.self.uide = this;
				UIArcherTower.self.curViewType = type;
				NPanelManager.showTopPanel(UIArcherTower.self);
				break;
			case 12:
				UIWizardTower.self.uide = this;
				UIWizardTower.self.curViewType = type;
				NPanelManager.showTopPanel(UIWizardTower.self);
				break;
			case 14:
				UIMortar.self.uide = this;
				UIMortar.self.curViewType = type;
				NPanelManager.showTopPanel(UIMortar.self);
				break;
			case 13:
				UIAirDefense.self.uide = this;
				UIAirDefense.self.curViewType = type;
				NPanelManager.showTopPanel(UIAirDefense.self);
				break;
			case 20:
				UITeslaTower.self.uide = this;
				UITeslaTower.self.curViewType = type;
				NPanelManager.showTopPanel(UITeslaTower.self);
				break;
			case 22:
				UIBow.self.uide = this;
				UIBow.self.curViewType = type;
				NPanelManager.showTopPanel(UIBow.self);
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs only while the cooldown is positive. The cost is truncated to int and tval is the
	/// balance that would remain: 120 diamonds with a cost of 45 gives 75, which passes; a negative
	/// tval opens the not-enough-diamonds alert instead.
	/// </summary>
	public void clickFinishNow()
	{
		if( sfObject != null && stbEnt != null )
		{
			long endtime = stbEnt.cooldown;
			if( endtime > 0 )
			{
				int val = (int)getFinishNowNeedVal();
				int tval = StorageStruct.my.diamond - val;
				
				if( tval >= 0 )
				{
					UIDataUtil.clanGodEffectForDFBReduce(endtime);//氏族神
					UIDataUtil.requestFinishNow(stbEnt.id, endtime, val,tval);
					SBuilding sb = (SBuilding)sfObject;
					sb.fastBuilding();
					// Re-assigning runs setSFUnitValue again, so the state and cost map reflect
					// the finished building.
					sfObject = sb;
					
					StorageStruct.my.diamond = tval;
					UIPMyAnchor.self.initVisitSelfView();
					TaklingData.self.OnPurchase("花费宝立即完成建筑", 1, val);
					
					if( UIDataUtil.isInNewGuid() ) {
						UIPGuide.self.returnArrow(true);
						UIMainBotAnchor.self.hideBottomObj();
					}
					else {
						UIMainBotAnchor.self.preShowBotView(this,true);
					}
				}
				else {
					UIMainBotAnchor.self.hideBottomObj();
					UIPAlert.self.viewType =  UIPAlert.AlertViewType.DiaNotEnough;
					UIPAlert.self.uide = this;
					UIPAlert.self.initView(string.Empty,string.Empty,null,null,null,null);
				}
				
			}
		}
	}
	public void costDiaBuyBuilderView()
	{
		UIDataUtil.costDiaBuyBuilderView(this);
	}
	public void costDiaBuyResView()
	{
		UIDataUtil.costDiaBuyResView(this);
	}
	
	public Huodong getSpeedHD(int atid)
	{
		StActivity sta = StorageStruct.my.getActivityBy(atid);
		if( sta != null )
		{
			return sta.getHD();
		}
		return null;
	}
	/// <summary>
	/// Only activity 23 with a Huodong of Type 20 counts; its content is decoded as a JSON array of
	/// objects. Otherwise the list is empty.
	/// </summary>
	public ArrayList get3DiaSpeedHD()
	{
		ArrayList list = new ArrayList();
		Huodong hd = getSpeedHD(23);
		if( hd != null && hd.Type == 20 )
		{
			list = (ArrayList)Toolkit.JSON.JsonDecode(hd.content);	
		}
		return  list;
	}
	/// <summary>
	/// Qualifies only for a single-entry list whose type is "Resource", and only when the speed
	/// type is Resource (ids 3 and 5).
	/// </summary>
	public bool isCanSpeedBy3HD()
	{
		bool b = false;
		ArrayList list = get3DiaSpeedHD();
		if( list != null && list.Count == 1 )
		{
			Hashtable map = (Hashtable)list[0];
			string t = map["type"].ToString();
			switch(t)
			{
			case "Resource":
				if(speedUT == UIDataUtil.SpeedUpType.Resource )
				{
					b = true;
				}
				break;
			}
		}
		return b;
	}
	
	/// <summary>
	/// Outside normal mode the cost is 0. The activity's Diamonds value replaces bEntity.BoostCost
	/// when the activity applies.
	/// </summary>
	public int getSpeedCostDia()
	{
		int dVal = 0;
		if( GLVar.currMode == GLVar.Mode.normal )
		{
			bool b = isCanSpeedBy3HD();
			if(b)
			{
				ArrayList list = get3DiaSpeedHD();
				Hashtable map = (Hashtable)list[0];
				string t = map["Diamonds"].ToString();
				dVal = int.Parse(t);
			}
			else
			{
				dVal = bEntity.BoostCost;
			}
		}
		return dVal;
	}
	public long getSpeedUTime()
	{
		long l = 0;
		bool b = isCanSpeedBy3HD();
		if(b)
		{
			ArrayList list = get3DiaSpeedHD();
			Hashtable map = (Hashtable)list[0];
			string t = map["time"].ToString() ;
			// The activity time is in hours and is converted to milliseconds: a time of 2 gives
			// 7,200,000.
			l = int.Parse( t ) * 3600000L;
		}
		else
		{
			l = UIDataUtil.getSpeedUpTimeL(speedUT);
		}
		return l;
	}
	
	/// <summary>
	/// Returns the end of the current boost on the clock that Toolkit.DateEx.newDateLong uses, or 0
	/// outside normal mode and for other ids. Needs stbEnt in normal mode.
	/// </summary>
	public long getEndTimeForSpeed()
	{
		long endTime = 0;
		
		if( GLVar.currMode == GLVar.Mode.normal )
		{
			switch(stbEnt.buildingId)
			{
			case 3:
			case 5:
				StResourceFactory srFactory = StorageStruct.my.getresourceFactorys(stbEnt.id);
				if( srFactory != null ) {
					endTime = srFactory.speedEnd;
				}
				break;
			case 7:
				SBarrack sb = (SBarrack)sfObject;
				// Initialises the barrack's local data on first use so that StCF can be read.
				if( sb._uade == null ) {
					sb.initLocalData();
				}
				StCharacterFactory scfactory = sb._uade.StCF;
				if( scfactory != null ) {
					endTime = scfactory.speedEnd;
				}
				break;
			case 21:
				endTime = StorageStruct.my.speedEnd;
				break;
			default:
				break;
			}
		}
		return endTime;
	}
	
	/// <summary>
	/// 1 unless the boost end is now or later; an end time of 0 therefore always gives 1.
	/// </summary>
	public int getSpeedMultiple()
	{
		int mul = 1;
		long endtime = getEndTimeForSpeed();
		if(endtime >= Toolkit.DateEx.newDateLong() )
		{
			mul = UIDataUtil.getSpeedUpMultiple(speedUT);	
		}
		return mul;
	}
	/// <summary>
	/// Aborts without a speed type, an object, or enough diamonds. The boost window runs from now
	/// to now plus getSpeedUTime and is written into the local factory record after the server
	/// call. Diamonds are then taken through a negative changeResAndResetAllocation.
	/// </summary>
	public void clickBoost()
	{
		int val = getSpeedCostDia();
		if( speedUT == UIDataUtil.SpeedUpType.None || sfObject == null 
			|| StorageStruct.my.diamond < val ) {
			return ;
		}
		long starttime = Toolkit.DateEx.newDateLong();//开始时间
		long endtime = starttime + getSpeedUTime();//结束时间
		
		switch(stbEnt.buildingId)
		{
		case 3://圣水
		case 5:
			if(  stbEnt.buildingId == 5 )
			{
				//保存服务器最新的数据
				Net.Client().quickenResource(stbEnt.id);
				SGold_Mine smine = (SGold_Mine)sfObject;
				StResourceFactory srFactory = StorageStruct.my.getresourceFactorys(stbEnt.id);
				srFactory.speedBegin = starttime;
				srFactory.speedEnd = endtime;
				smine.isAccelerationEffects();
			}
			else if( stbEnt.buildingId == 3 )
			{
				//保存服务器最新的数据
				Net.Client().quickenResource(stbEnt.id);
				SElixir_Pump spump = (SElixir_Pump)sfObject;
				StResourceFactory srFactory = StorageStruct.my.getresourceFactorys(stbEnt.id);
				srFactory.speedBegin = starttime;
				srFactory.speedEnd = endtime;
				spump.isAccelerationEffects();
			}
			TaklingData.self.OnPurchase("花费宝石加速生产资源", 1, val);
			break;
		case 7:
			SBarrack sbarrack = (SBarrack)sfObject;
			Net.Client().quickenCharacter(stbEnt.id);
			StCharacterFactory scfactory = sbarrack._uade.StCF;
			scfactory.speedBegin = starttime;
			scfactory.speedEnd = endtime;
			sbarrack.isAccelerationEffects();
			TaklingData.self.OnPurchase("花费宝石加速生产兵", 1, val);
			break;
		case 21:
			Net.Client().quickenSpell(stbEnt.id);
			StorageStruct.my.speedBegin = starttime;
			StorageStruct.my.speedEnd = endtime;
			SSpell_Forge ssforge = (SSpell_Forge)sfObject;
			ssforge.isAccelerationEffects();
			TaklingData.self.OnPurchase("花费宝石加速生产药水", 1, val);
			break;
		}
		UIDataUtil.changeResAndResetAllocation("Diamonds",-val);
		UIPMyAnchor.self.initVisitSelfView();
		UIMainBotAnchor.self.preShowBotView(this,true);
	}
	
	public BillingPackage billingEntity {
		get {
			return _billingEntity;
		}
		set {
			_billingEntity = value;
			// Resetting curDT to None sends getLocalIdByObject to its default branch.
			curDT = UIDataUtil.DataType.None;
		}
	}
	public ResourcePack resPackEntity {
		get {
			return _resPackEntity;
		}
		set {
			_resPackEntity = value;
			curDT = UIDataUtil.DataType.None;
		}
	}
	/// <summary>
	/// The resource picks a text set and CapacityPercentage picks 10, 50 or FULL. DarkElixir,
	/// unknown resources, a null resource, or any other percentage give an empty string.
	/// </summary>
	public string getStrResPackTit()
	{
		if( resPackEntity == null ) {
			return string.Empty;
		}
		string tit = string.Empty;
		string strt10 = string.Empty;
		string strt50 = string.Empty;
		string strt100 = string.Empty;
		string rStr = resPackEntity.Resource;
		if( rStr != null )
		{
			if( strToIntDicZiyuan==null )
			{
				strToIntDicZiyuan=new Dictionary<string,int>(3)
				{
					{"Gold",0},
					{"Elixir",1},
					{"DarkElixir",2}
				
				};
			}
			int valT;
			if( strToIntDicZiyuan.TryGetValue(rStr, out valT) )
			{
				switch ( valT )
				{
				case 0:
					strt10 = data.DTexts.getStrByTid("TID_RESOURCE_PACK_GOLD_10");
					strt50 = data.DTexts.getStrByTid("TID_RESOURCE_PACK_GOLD_50");
					strt100 = data.DTexts.getStrByTid("TID_RESOURCE_PACK_GOLD_FULL");
					break;
				case 1:
					strt10 = data.DTexts.getStrByTid("TID_RESOURCE_PACK_ELIXIR_10");
					strt50 = data.DTexts.getStrByTid("TID_RESOURCE_PACK_ELIXIR_50");
					strt100 = data.DTexts.getStrByTid("TID_RESOURCE_PACK_ELIXIR_FULL");
					break;
				case 2:
					break;
				}
			}
		}
		int percent = resPackEntity.CapacityPercentage;
		switch( percent )
		{
			case 10:
				tit = strt10;
				break;
			case 50:
				tit = strt50;
				break;
			case 100:
				tit = strt100;
				break;
		}
		return tit;
		
	}
	/// <summary>
	/// The amount is max storage × percent / 100 in integer arithmetic, capped by free space: max
	/// gold 10000 at 50% gives 5000, and with 3000 free it gives 3000. DarkElixir and an amount of
	/// 0 leave every value 0 and every string empty.
	/// </summary>
	public Hashtable getMapResPackBuyVal()
	{
		Hashtable map = new Hashtable();
		string sval = string.Empty;
		string sorigin=string.Empty;
		int val=0;
		int get=0;
		int origin=0;
		int cost=0;
		if( resPackEntity != null )
		{
			string resStr = UIDataUtil.getResName(resPackEntity.Resource);
			switch( resPackEntity.Resource )
			{
			case "Gold":
				val=StorageStruct.my.getMaxGold()*resPackEntity.CapacityPercentage/100;
				get=StorageStruct.my.getRemainGoldSpace();
				val= val>=get?get:val;
				break;
			case "Elixir":
				val=StorageStruct.my.getMaxElixir()*resPackEntity.CapacityPercentage/100;
				get=StorageStruct.my.getRemainElixirSpace();
				val= val>=get?get:val;
				break;
			case "DarkElixir":
				break;
			}
			if( val >0 )
			{
				origin=(int)UIDataUtil.getDiamondsCostByRes(val);
				cost=origin;
				{
					StActivity sta = StorageStruct.my.getActivityBy(7);
					if( sta!=null )
					{
						// When activity 7 is active and global value 111 is positive, cost =
						// ceil(origin × value / 100): origin 20 with value 80 gives 16, and the
						// original price text is filled in.
						double temp=UIDataUtil.getGlobalNumValById(111);
						if( temp>0 )
						{
							temp=origin*temp/100;
							cost=(int)Math.Ceiling(temp);
							sorigin=data.DTexts.getStrByTid("TID_yuanjia")+origin;
						}
					}
				}
				sval=val+" "+resStr;
			}
			
		}
		
		// Callers read these keys, including the spellings orignStr and originalVal, so renaming
		// them breaks lookups.
		map.Add("valStr",sval);
		map.Add("valGet",val);
		map.Add("cost",cost);
		map.Add("originalVal",origin);
		map.Add("orignStr",sorigin);
		return map;
		
	}
	public Database.Shield sEntity {
		get {
			return _sentity;
		}
		set {
			_sentity = value;
			curDT = UIDataUtil.DataType.None;
		}
	}
	#endregion
}
