/*
 * Holds the unit an army UI panel is showing, which is a troop (Character), a spell, a hero or a
 * hero skill, and derives its next-level and max-level records, cost maps and text from it.
 * Setting a storage record (StCh, curStCFItem, StSp, StSFItem, stHero, stHSkill) looks up the
 * matching static record, and that record's setter changes curDT. Most public methods then switch
 * on curDT to choose troop or spell logic. Troop (StCF) and spell (StSF) training queues are
 * changed locally and reported through Net.Client(), and local resources and the visit view are
 * refreshed after each change. Hero actions mostly show a loading view and send a request, while
 * the hero HP and skill-count methods recompute time-based values locally.
 */
using UnityEngine;
using System.Collections;
using Database;

public class UIArmsDataEntity
{
	#region --------------------loading
	/// <summary>
	/// Callback saved by clickReduceArmy so that clickSureReduceArmy can still reach it after the
	/// confirmation dialog closes.
	/// </summary>
	CallbackWithParam		_exceParamFun;
	public CallbackWithParam		exceParamFun
	{
		get{return _exceParamFun;}
		set{_exceParamFun = value;}
    }
    #endregion
	
	#region -----------------节点数据
	//=============== 基础
	UIDataUtil.DataType _curDT;
	public UIDataUtil.DataType curDT 
	{
		get{return _curDT;}
		set{_curDT = value;}
	}
	//------------
	UIDataUtil.DataState _curDS;
	public UIDataUtil.DataState curDS 
	{
		get{return _curDS;}
		set{_curDS = value;}
	}
	//------------传兵闭包变量
	bool _isMakingNotUp = true;
	public bool isMakingNotUp 
	{
		get{return _isMakingNotUp;}
		set{_isMakingNotUp = value;}
	}
	#region ----------兵种
	//--------------- DATA
	Character 			army,_nextArmy;
	public Character	Army 
	{
		get{return army;}
		// Always switches curDT to Army, even for null. The next-level lookup only runs for a
		// non-null value, so assigning null leaves _nextArmy and the need maps as they were.
		set
		{
			army = value;
			curDT = UIDataUtil.DataType.Army;
			if(army!=null)
			{
				// Record one level above in the same GID, e.g. a level 3 troop looks up level 4.
				// isEnoughLabLvl reads it for the upgrade requirement.
				_nextArmy = data.DCharacters.getByGidAndLvl(army.GID,army.Lvl+1);
			}
			refrehNeedMap();
		}
	}
	public Character		nextArmy
	{
		get{return _nextArmy;}
	}
	
	//---------------ST
	StCharacterFactoryItem		_curStCFItem;
	public StCharacterFactoryItem		curStCFItem
	{
		get{return _curStCFItem;}
		// Resolves the troop at the player's stored level for that gid, not at a level held on the
		// queue entry. Setting null only clears the entry and leaves Army unchanged.
		set
		{
			_curStCFItem = value;
			if(_curStCFItem != null)
			{
				int lvl = StorageStruct.my.getStCharacterLvlByCharacterGid(_curStCFItem.characterGid);
				Army = data.DCharacters.getByGidAndLvl(_curStCFItem.characterGid,lvl);
			}			
        }
    }
	StCharacterFactory 			_StCF;
	public StCharacterFactory	StCF
	{
		get{return _StCF;}
		set{_StCF = value;}
	}
	StCharacter _StCh;
	public StCharacter	StCh
	{
		get{return _StCh;}
		set
		{
			_StCh = value;
			// Army is filled from the stored character, which also sets curDT and refreshes the
			// need maps.
			if(_StCh != null)
			{
				Army = _StCh.character();
			}
		}
	}
	//兵种的最高等级数据，没有兵种时为空
	public Character MaxArmy
	{
		get
		{
			if(Army!=null)
			{
				return data.DCharacters.getMaxByGid(Army.GID);
			}
			return null;
		}
	}
	
	#endregion
	
	#region -----------魔法
	//--------------- DATA
	Spell 										_SpellOne,_nextSpell;
	public Spell								SpellOne
	{
		get{return _SpellOne;}
		set
		{
			// Mirrors the Army setter: curDT becomes Magic even for null, and nextSpell is only
			// refreshed for a non-null spell.
			_SpellOne = value;
			curDT = UIDataUtil.DataType.Magic;
			if(_SpellOne != null)
			{
				_nextSpell = data.DSpells.getByGidAndLvl(_SpellOne.GID, _SpellOne.Lvl+1);
			}
			refrehNeedMap();
		}
	}
	public Spell								nextSpell
	{
		get{return _nextSpell;}
	}
	
	//---------------ST
	StSpell _StSp;
	public StSpell	StSp
	{
		get{return _StSp;}
		set
		{
			_StSp = value;
			if(_StSp != null)
			{
				SpellOne = _StSp.spell();
			}
		}
	}
    public Spell MaxSpell
    {
        get
        {
            if (SpellOne != null)
            {
                return data.DSpells.getMaxByGid(SpellOne.GID);
            }

            return null;
        }
    }
	SpellForgeFactory 			_StSF;
	public SpellForgeFactory			StSF
	{
		get{return _StSF;}
		set{_StSF = value;}
	}
	StSpellFactory 			_StSFItem;
	public StSpellFactory			StSFItem
	{
		get{return _StSFItem;}
		set
		{
			// Like curStCFItem, the spell is resolved at the player's stored spell level for that
			// id.
			_StSFItem = value;
			if(_StSFItem != null)
			{
				int lvl = StorageStruct.my.getStSpellLvlBySpellGid(_StSFItem.spellId);
				SpellOne = data.DSpells.getByGidAndLvl(_StSFItem.spellId,lvl);
			}
		}
	}
	/// <summary>
	/// Linear scan of StSF.items that returns the first entry with a matching spellId, or null when
	/// none matches. StSF must be set.
	/// </summary>
	StSpellFactory getStSFItemByGid(int gid)
	{
		StSpellFactory item = null;
		foreach (StSpellFactory it in StSF.items)
		{
			if (it.spellId == gid)
			{
				item = it;
				break;
			}
		}
		return item;
	}
	/// <summary>
	/// Queues addNum spells locally and always returns true. The server request goes out first,
	/// with diamond payment chosen when resources fall short. Example: 2 spells at TrainingCost 150
	/// give reduceRes 300.
	/// </summary>
	bool makingNewSpellsChangeLock(int addNum = 1)
	{
		int reduceRes = addNum*SpellOne.TrainingCost;
		int cost = 0;
		int dia = 0;
		//资源足够
		bool isEnoughRes = UIDataUtil.isEnoughResourse(SpellOne.TrainingResource,reduceRes);
		//
		makingNewSpellsSendRequest(addNum,!isEnoughRes);
		//是否第一个
		if(StSF.items.Count == 0)
		{
			StSF.cooldown = Toolkit.DateEx.newDateLong(false);
		}
		StSpellFactory item = getStSFItemByGid(SpellOne.GID);
		if(item == null)
		{
			item = new StSpellFactory();
			item.spellId = SpellOne.GID;
			item.num = addNum;
			StSF.items.Add(item);
		}
		else
		{
			item.num += addNum;
		}
		// When short, only the resource amount returned by getResAfterReCount is spent, and the
		// rest is priced in diamonds. Example: 300 needed and 120 returned means diamonds for 180
		// and a deduction of 120 resource.
		if(!isEnoughRes)
		{
			cost = UIDataUtil.getResAfterReCount(SpellOne.TrainingResource);
			dia = (int)UIDataUtil.getDiamondsCostByRes(reduceRes-cost);
			//
			UIDataUtil.getResAfterReCount("Diamonds",-dia);
			//
			reduceRes = cost;
		}
		//本地资源
		UIDataUtil.changeResAndResetAllocation(SpellOne.TrainingResource,-reduceRes);
		//
		UIPMyAnchor.self.initVisitSelfView();
		return true;
	}
	void makingNewSpellsSendRequest(int addNum = 1,bool isCostDia = false)
	{
		// With diamond payment the reported spend is the same getResAfterReCount value that the
		// local path deducts, not the full cost.
		int reduceRes = addNum*SpellOne.TrainingCost;
		if(isCostDia)
		{
			reduceRes = UIDataUtil.getResAfterReCount(SpellOne.TrainingResource);
		}
		Net.Client().buildSpell(SpellOne.GID,isCostDia,addNum,SpellOne.TrainingResource,reduceRes);
	}
	//
	bool finishedMakeAnNewSpell(CallbackWithParam exceFunAfterFinished = null)
	{
		bool re = false;
		if(StSF != null && StSFItem != null)
		{
			//
			StorageStruct.my.addStSpellByGid(StSFItem.spellId);
			StSFItem.num--;
			StSF.cooldown = Toolkit.DateEx.newDateLong(false);
			Net.Client().buildSpellFinish(StSFItem.spellId);
			if(StSFItem.num <= 0)
			{
				// The entry is removed only once its count reaches zero, and the StSFItem
				// reference is kept.
				StSF.items.Remove(StSFItem);
			}
			//
			if(exceFunAfterFinished!=null)
			{
				exceFunAfterFinished(SpellOne);
			}
			//
			re = true;
		}
		return re;
	}
	/// <summary>
	/// Completes queued spells in queue order for as long as the spell forge has room. Example: 5
	/// free space, HousingSpace 2 and 3 queued adds two (space 5 to 3 to 1), and one remains.
	/// Returns true if at least one spell was added.
	/// </summary>
	bool fastMakeSpells(CallbackWithParam exceFunAfterFinished = null)
	{
		bool re = false;
		ArrayList removeList = new ArrayList();
		if(StSF != null)
		{
			// The count is captured before the loop, and entries are indexed by position, so
			// removals wait until after the loop.
			int num = StSF.items.Count;
			int spaceNum	= StorageStruct.my.getSpellForgeRemainSpace();
			if(num > 0 && spaceNum > 0)
			{
				for(int i=0;i<num;i++)
				{
					int doNum = 0;
					StSpellFactory item = (StSpellFactory)StSF.items[i];
					int lvl = StorageStruct.my.getStSpellLvlBySpellGid(item.spellId);
					Spell spell = data.DSpells.getByGidAndLvl(item.spellId,lvl);
					//第一条
					if(spell.HousingSpace > spaceNum)
					{
						//空间不足
						break;
					}
					//------------------添加军队
					for(int n=0;n<item.num;n++)
					{
						if(spell.HousingSpace > spaceNum)
						{
							//空间不足
							break;
						}
						StorageStruct.my.addStSpellByGid(item.spellId);
						spaceNum -= spell.HousingSpace;
						doNum++;
						re = true;
						//
						if(exceFunAfterFinished!=null)
						{
							exceFunAfterFinished(spell);
						}
					}
					// Once any spell has been added, re stays true, so every later entry visited
					// also goes into removeList. The pass below removes only entries that reach
					// zero.
					if(re)
					{
						item.num -= doNum;
						removeList.Add(item);
					}
				}
			}
		}
		//-------------
		foreach (StSpellFactory item in removeList)
		{
			if(item.num <= 0)
			{
				StSF.items.Remove(item);
			}
		}
		if(re)
		{
			StSF.cooldown = Toolkit.DateEx.newDateLong(false);
		}
		return re;
	}
	#endregion

	//
	bool reduceSpell(int reduceNum = 1)
	{
		bool re = false;
		float rate = 1.0f*UIDataUtil.getPercentageByCancel(UIDataUtil.DataType.Magic);
		if(StSF != null && StSFItem != null && StSFItem.num >= reduceNum)
		{
			string res = SpellOne.TrainingResource;
			int cost = (int)(rate*SpellOne.TrainingCost*reduceNum);
			StSFItem.num -= reduceNum;
			//本地数据
			Net.Client().cancelSpell(StSFItem.spellId,reduceNum,res,cost);
			//
			UIDataUtil.changeResAndResetAllocation(res,cost);
			//
			UIPMyAnchor.self.initVisitSelfView();
			//
			if(StSFItem.num <= 0)
			{
				// Emptying the head of the queue restarts the cooldown, so the next entry's timer
				// starts from now.
				if(StSFItem == (StSpellFactory)StSF.items[0])
				{
					StSF.cooldown = Toolkit.DateEx.newDateLong(false);
				}
                StSF.items.Remove(StSFItem);
                // Clearing through the property stores null and does not touch SpellOne.
                StSFItem = null;
			}
			re = true;
		}
		return re;
	}
	//
	//==================== 兵身需求
	//-----------训练需求
	Hashtable _trainNeedMap;
	public Hashtable trainNeedMap 
	{
		get{return _trainNeedMap;}
		set{_trainNeedMap = value;}
	}
	//-----------升级需求
	Hashtable _upNeedMap;
	public Hashtable upNeedMap 
	{
		get{return _upNeedMap;}
		set{_upNeedMap = value;}
	}
	//计算需求
	public void refrehNeedMap()
	{
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			if(Army != null)
			{
				trainNeedMap = UIDataUtil.getNeedMap(Army.TrainingResource,Army.TrainingCost);
				upNeedMap = UIDataUtil.getNeedMap(Army.UpgradeResource,Army.UpgradeCost);
			}
			break;
		case UIDataUtil.DataType.Magic:
			if(SpellOne != null)
			{
				trainNeedMap = UIDataUtil.getNeedMap(SpellOne.TrainingResource,SpellOne.TrainingCost);
				upNeedMap = UIDataUtil.getNeedMap(SpellOne.UpgradeResource,SpellOne.UpgradeCost);
			}
			break;
		}
	}
	//是否够制造等级
    public bool isEnoughMakeLvl()
    {
        // 兵身等级
        int lvl = 0;
        // 判断的等级
        int needLvl = 1;
        // Compares the highest barracks level or the spell forge level with the unit's required
        // building level. For hero types lvl stays 0 against needLvl 1, so the result is false.
        // Army or SpellOne must be set for its branch.
        switch (curDT)
        {
            case UIDataUtil.DataType.Army:
                lvl = StorageStruct.my.getBarrackMaxLvl();
                needLvl = Army.BarrackLevel;
                break;
            case UIDataUtil.DataType.Magic:
                lvl = StorageStruct.my.getSpellForgeLvl();
                needLvl = SpellOne.SpellForgeLevel;
                break;
            default:
                break;
        }
        return (lvl >= needLvl);
    }
    //是否够实验室等级
    public bool isEnoughLabLvl()
    {
        int lvl = 0;
        int needLvl = 1;
        lvl = StorageStruct.my.getLabLvl();
        // The requirement comes from the next-level record. At max level there is none, needLvl
        // stays 1, and any lab at level 1 or higher passes.
        switch (curDT)
        {
            case UIDataUtil.DataType.Army:
                if (nextArmy != null)
                {
                    needLvl = nextArmy.LaboratoryLevel;
                }
                break;
            case UIDataUtil.DataType.Magic:
                if (nextSpell != null)
                {
                    needLvl = nextSpell.LaboratoryLevel;
                }
                break;
            default:
                break;
        }
        return (lvl >= needLvl);
    }
	
	//获取伤害类型
	public string getDamageHealType()
	{
		string re = string.Empty;
		// The text is derived from the attack radius of the troop or spell. Hero types return an
		// empty string.
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			re = UIDataUtil.getAttackDamageHealType(Army.DamageRadius);
			break;
		case UIDataUtil.DataType.Magic:
			re = UIDataUtil.getAttackDamageHealType(SpellOne.Radius);
			break;
		default:
			break;
		}
		return re;
	}
	//
	public string getTarget()
	{
		string re = string.Empty;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			re = UIDataUtil.getAttackTarget(Army.GroundTargets,Army.AirTargets);
			break;
		case UIDataUtil.DataType.Magic:
			// Spells are always reported as hitting ground targets and not air targets.
			re = UIDataUtil.getAttackTarget(true,false);
			break;
		default:
			break;
		}
		return re;		
	}
	//获取介绍
	public string getInfo()
	{
		string re = string.Empty;
		switch(curDT)
		{
		// Troop text goes through a hint looked up by Name and stays empty when no hint exists.
		// Spell text uses InfoTID directly.
		case UIDataUtil.DataType.Army:
			Hint hint = data.DHints.getByName(Army.Name);
			if(hint != null)
			{
				re = data.DTexts.getStrByTid(hint.TID);
			}
			break;
		case UIDataUtil.DataType.Magic:
			re = data.DTexts.getStrByTid(SpellOne.InfoTID);
			break;
		default:
			break;
		}
		return re;			
	}
	#region ---------------操作按钮
	//====================== 按钮
	//前台计算训练数据
	public bool trainingNewArmyChangeLocal(int addNum = 1)
	{
		bool re = false;
		// Dispatches to the troop or spell queue logic and returns false for any other curDT.
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			re = trainingNewCharactersChangeLocal(addNum);
			break;
		case UIDataUtil.DataType.Magic:
			re = makingNewSpellsChangeLock(addNum);
			break;
		}

		return re;
	}
	//发包计算训练数据
	public void sendRequstWhenTrainingNewArmys(int addNum = 1,bool isCostDia = false)
	{
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			trainingNewCharactersSendRequest(addNum,isCostDia);
			break;
		case UIDataUtil.DataType.Magic:
			makingNewSpellsSendRequest(addNum,false);
			break;
		}
	}
	//兵种完成倒计时
	public bool finishedBuildNewArmy(CallbackWithParam exceFunAfterFinished = null)
	{
		//数据
		bool re = false;
		// Completes one unit from the selected queue entry. The callback receives the finished
		// Character or Spell.
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			re = finishedTrainAnNewCharacter(exceFunAfterFinished);
			break;
		case UIDataUtil.DataType.Magic:
			re = finishedMakeAnNewSpell(exceFunAfterFinished);
			break;
		}

		return re;
	}
	//升级完成
	public void finishedUpgradeArmy(CallbackWithParam exceFun = null)
	{
		// Does nothing when isEnoughOrderForLab returns true or the unit is neither troop nor
		// spell. Both branches use StLF.objectId, so StLF must be set.
		bool finish = UIDataUtil.isEnoughOrderForLab();
        if (finish || curDT != UIDataUtil.DataType.Army && curDT != UIDataUtil.DataType.Magic)
        {
			return;
        }
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			Net.Client().upgradeCharacterFinish(StLF.objectId);
			finish = true;
			StorageStruct.my.setStCharcterLvlWhenUpgradeFinished(StLF.objectId);
			break;
		case UIDataUtil.DataType.Magic:
			Net.Client().upgradeSpellFinish(StLF.objectId);
			finish = true;
			StorageStruct.my.setStSpellLvlWhenUpgradeFinished(StLF.objectId);
			break;
		}
        if (finish)
        {
			// Resetting objectId to 0 ends the lab's current upgrade record. exceFun receives
			// null.
			StLF.objectId = 0;
			//界面操作
			if(exceFun!=null)
			{
				exceFun(null);
			}			
        }
	}
	//升级中快速完成
	public bool fastFinishUpgradeArmy()
	{
        if (curDT != UIDataUtil.DataType.Army && curDT != UIDataUtil.DataType.Magic)
        {
			return false;
        }
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			StorageStruct.my.setStCharcterLvlWhenUpgradeFinished(StLF.objectId);
			break;
		case UIDataUtil.DataType.Magic:
			StorageStruct.my.setStSpellLvlWhenUpgradeFinished(StLF.objectId);
			break;
		}
		StLF.objectId = 0;
		return true;
	}
	//快速训练
	public bool fastTrainArmys(CallbackWithParam exceFunAfterFinished = null)
	{
		bool re = false;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			re = fastTrainCharacters(exceFunAfterFinished);
			break;
		case UIDataUtil.DataType.Magic:
			re = fastMakeSpells(exceFunAfterFinished);
			break;
		}	
		return re;
	}
	//----------取消
	//1.被别人捣毁
	//2.主动取消
	public void clickReduceArmy(CallbackWithParam exceFunAfterReduced = null)
	{
		exceParamFun = exceFunAfterReduced;
		bool re = false;
		// Below a full cancel percentage, the cancellation waits for the confirmation alert. The
		// rate value is inserted into the alert text, and the alert later calls
		// clickSureReduceArmy with this instance.
		float percentage = UIDataUtil.getPercentageByCancel(curDT);
		float value = UIDataUtil.getRateByCancel(curDT);
		if(percentage < 1)
		{
			string title = data.DTexts.getStrByTid("TID_POPUP_HEADER_ABOUT_TO_CANCEL_SPELL");
			string content = data.DTexts.getStrByTid("TID_POPUP_ABOUT_TO_CANCEL_SPELL");
			content = UIDataUtil.getRepleaseStr(content,(int)value);
			UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
			UIPAlert.self.initView(title,content,clickSureReduceArmy,this);
		}
		else
		{
			re = exceReduceArmy();
		}
		// Only the immediate path reaches here with a possible success. The dialog path returns
		// with re still false, and its callback comes later.
		if(re && exceParamFun != null)
		{
			exceParamFun(null);
		}
			
	}
	void clickSureReduceArmy(object o)
	{
		// The instance is taken from the alert's parameter, and the callback receives true where
		// the immediate path passes null.
		UIArmsDataEntity item = (UIArmsDataEntity)o;
		//取消
		bool re = item.exceReduceArmy();
		if(re && item.exceParamFun != null)
		{
			//只取消成功不回调publicView刷新
			item.exceParamFun((object)true);
		}
	}	
	bool exceReduceArmy()
	{
		bool re = false;
		// Troops send the cancel request before changing local data. Spells handle both inside
		// reduceSpell. Both cancel exactly one unit.
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			sendRequestToReduceCharacter(Army.GID,Army.TrainingResource,Army.TrainingCost,1);
			re = reduceLocalCharacter(1);
			break;
		case UIDataUtil.DataType.Magic:
			re = reduceSpell(1);
			break;
		}	
		return re;
	}
	//-------------
	//能否升级
	public bool isCanUpgrade()
	{
		return UIDataUtil.isUpgrateUIArmy(this);
	}
	//消耗钻石购买资源 用于升级支付
	public void costDiaBuyResView(CallbackWithParam exceUIFunAfterOk = null,object paramUIO = null)
	{
		UIDataUtil.costDiaBuyResView(this,exceUIFunAfterOk,paramUIO);
	}
	#endregion

	#region ---------兵种
	//训练所有本地数据的计算
	bool trainingNewCharactersChangeLocal(int addNum)
	{
		int reduceRes = addNum*Army.TrainingCost;
		int cost = 0;
		int dia = 0;
		//资源足够
		bool isEnoughRes = UIDataUtil.isEnoughResourse(Army.TrainingResource,reduceRes);
		//队列初始化
		if (StCF.items == null)
		{
			StCF.items = new ArrayList();
			StCF.cooldown = Toolkit.DateEx.newDateLong(false);
		}
		else if(StCF.items.Count == 0)
		{
			StCF.cooldown = Toolkit.DateEx.newDateLong(false);
		}
		StCharacterFactoryItem factoryItem = StorageStruct.my.getStcFItemByBidGid(StCF.userBuildingId,Army.GID);
		if(factoryItem == null)
		{
			factoryItem = new StCharacterFactoryItem();
			factoryItem.characterGid = Army.GID;
			factoryItem.num = addNum;
			//
			StCF.items.Add(factoryItem);
		}
		else
		{
			factoryItem.num += addNum;
		}
		if(!isEnoughRes)
		{
			cost = UIDataUtil.getResAfterReCount(Army.TrainingResource);
			dia = (int)UIDataUtil.getDiamondsCostByRes(reduceRes-cost);
			//
			UIDataUtil.getResAfterReCount("Diamonds",-dia);
			//
			reduceRes = cost;
		}
		//本地资源
		UIDataUtil.changeResAndResetAllocation(Army.TrainingResource,-reduceRes);
		//
		UIPMyAnchor.self.initVisitSelfView();
		return true;
	}
	//发包
	void trainingNewCharactersSendRequest(int addNum,bool isCostDia)
	{
		int reduceRes = addNum*Army.TrainingCost;
		if(isCostDia)
		{
			reduceRes = UIDataUtil.getResAfterReCount(Army.TrainingResource);
		}
		//请求服务器
		CocService.BuildCharacter bc = new CocService.BuildCharacter();
		bc.beginDate = StCF.cooldown;
		bc.items = new ArrayList();
		CocService.BuildCharacterItem bcItem = new CocService.BuildCharacterItem();
		bcItem.buildNum = addNum;
		bcItem.characterId = Army.GID;
		bcItem.currentNum = 0;
		bcItem.spendCost = reduceRes;
		bcItem.resourceType = Army.TrainingResource;
		bc.items.Add(bcItem);
		Net.Client().buildCharacter(StCF.userBuildingId,isCostDia,bc);
	}
	//完成训练
	bool finishedTrainAnNewCharacter(CallbackWithParam sendArmyToTroop = null)
	{
		bool re = false;
		if(StCF != null && curStCFItem != null)
		{
			//
			StorageStruct.my.addStChaByGid(curStCFItem.characterGid);
			curStCFItem.num--;
			StCF.cooldown = Toolkit.DateEx.newDateLong(false);
			Net.Client().buildCharacterFinish(StCF.userBuildingId);
			if(curStCFItem.num <= 0)
			{
				StCF.items.Remove(curStCFItem);
			}
			//
			if(sendArmyToTroop!=null)
			{
				sendArmyToTroop(Army);
			}
			//
			re = true;
		}
		return re;
	}
	//获取偏好目标
	public string getFaTarget()
	{
		string target = Army.PreferedTargetBuilding;
		return UIDataUtil.getAttackFaTarget(target);
	}
	//快捷训练
	bool fastTrainCharacters(CallbackWithParam exceFunAfterTrained = null)
	{
		bool re = false;
		bool isBreak = false;
		ArrayList removeList = new ArrayList();
		if(StCF != null)
		{
			int num = StCF.items.Count;
			//获取空间
			int spaceNum	= StorageStruct.my.getTroopHouseRemainSpace();
			if(num > 0 && spaceNum > 0)
			{
				for(int i=0;i<num;i++)
				{
					int doNum = 0;
					StCharacterFactoryItem item = (StCharacterFactoryItem)StCF.items[i];
					int lvl = StorageStruct.my.getStCharacterLvlByCharacterGid(item.characterGid);
					Character character = data.DCharacters.getByGidAndLvl(item.characterGid,lvl);
					if(character.HousingSpace > spaceNum || isBreak)
					{
						//空间不足
						break;
					}
					//------------------添加军队
					for(int n=0;n<item.num;n++)
					{
						if(character.HousingSpace > spaceNum)
						{
							//空间不足，停止后续兵种
							isBreak = true;
							break;
						}
						StorageStruct.my.addStChaByGid(item.characterGid);
						spaceNum -= character.HousingSpace;
						doNum++;
						re = true;
						//
						if(exceFunAfterTrained!=null)
						{
							exceFunAfterTrained(character);
						}
					}
					if(re)
					{
						item.num -= doNum;
						removeList.Add(item);
					}
				}
			}
		}
		//-------------
		foreach (StCharacterFactoryItem item in removeList)
		{
			if(item.num <= 0)
			{
				StCF.items.Remove(item);
			}
		}
		if(re)
		{
			StCF.cooldown = Toolkit.DateEx.newDateLong(false);
		}
		return re;
	}
	//-----------------减少兵种 取消
	//减少本地数据
	public bool reduceLocalCharacter(int reduceNum = 1)
	{
		if(StCF == null || curStCFItem == null || curStCFItem.num < reduceNum)
		{
			return false;
		}
		float rate = 1.0f*UIDataUtil.getPercentageByCancel(UIDataUtil.DataType.Army);
		string res = Army.TrainingResource;
		// Refund rate × TrainingCost × reduceNum, truncated. Example: rate 0.75 and cost 50 for 1
		// unit give 37.
		int cost = (int)(rate*Army.TrainingCost*reduceNum);
		//本地
		curStCFItem.num -= reduceNum;
		//
		UIDataUtil.changeResAndResetAllocation(res,cost);
		//
		UIPMyAnchor.self.initVisitSelfView();
		//
		if(curStCFItem.num <= 0)
		{
			// Same head-of-queue cooldown restart as in reduceSpell before the entry is removed
			// and cleared.
			if(curStCFItem == (StCharacterFactoryItem)StCF.items[0])
			{
				StCF.cooldown = Toolkit.DateEx.newDateLong(false);
			}
			//
			StCF.items.Remove(curStCFItem);
			curStCFItem = null;
		}
		return true;
	}
	//发包
	public void sendRequestToReduceCharacter(int gid,string res,int cost,int reduceNum)
	{
		// Skips the request for a zero gid, a zero cost or an empty resource name.
		if(StCF == null || gid == 0 || cost == 0 || string.Empty.Equals(res))
		{
			return;
		}
		float rate = 1.0f*UIDataUtil.getPercentageByCancel(UIDataUtil.DataType.Army);
		// Applies the same cancel rate as reduceLocalCharacter, so the refund sent matches the
		// local refund. Example: cost 100, rate 0.5 and 1 unit give 50.
		cost = (int)(rate*cost*reduceNum);
		//
		CocService.BuildCharacter bc = new CocService.BuildCharacter();
		bc.items = new ArrayList();
		CocService.BuildCharacterItem bcItem = new CocService.BuildCharacterItem();
		bcItem.buildNum = reduceNum;
		bcItem.characterId = gid;
		bcItem.spendCost = cost;
		bcItem.resourceType = res;
		bc.items.Add(bcItem);		
		Net.Client().cancelCharacter(StCF.userBuildingId,bc,res,cost);
	}
    #endregion

    #region 王国弓箭手天赋效果转化
    /// <summary>
    /// 王国弓箭手天赋效果为减少兵种的训练和制作时间；取消工厂建造倒计时，则会导致之前训练的兵种需要重新计算剩余时间。
    /// 当军队为弓箭手是方便计算剩余时间的需求。
    /// </summary>
    public long productArmyEffectByGod(long orignL)
    {
        // Non-positive durations and a non-positive effect value are returned unchanged.
        // Multiplying before dividing keeps long precision: 600 with effect 20 gives 600 × 80 /
        // 100 = 480.
        if (orignL > 0)
        {
            int coutVal = UIDataUtil.getClanGodEffectVal(1);
            if (coutVal > 0)
            {
                orignL = orignL * (100 - coutVal) / 100;
            }
        }

        return orignL;
    }
    #endregion
	
	#region ----------英雄
	StAttackArmy _StAttA;
	public StAttackArmy	StAttA
	{
		get{return _StAttA;}
		set{_StAttA = value;}
	}
	/// <summary>
	/// Lab factory whose objectId names the troop or spell being upgraded. The upgrade-finish
	/// methods reset it to 0.
	/// </summary>
	StLaboratoryfactory			_StLF;
	public StLaboratoryfactory	StLF
	{
		get{return _StLF;}
		set{_StLF = value;}
	}
	StHero 				_stHero;
	public StHero		stHero
	{
		get{return _stHero;}
		set
		{
			// Resets curDS to Normal. The hero lookup runs through the hero setter, which switches
			// curDT to Hero.
			_stHero = value;
			curDS = UIDataUtil.DataState.Normal;
			if(_stHero!=null)
			{
				hero = data.DHeros.getByGidLvl(_stHero.gid,_stHero.lvl);
				//技能相关检测
				if(_stHero.lvl >= 5 && _stHero.skill1 == null)
				{
					_stHero.skill1 = new StHeroSkill();
					int sid = data.DHeros.getByGidLvl(_stHero.gid,5).HeroSkills;
					HeroSkill skill = data.DHeroSkills.getById(sid);
					if(skill!=null)
					{
						_stHero.skill1.gid = skill.GID;
						_stHero.skill1.lvl = skill.LV;
					}
				}
			}

		}
	}
	//英雄数据
	Hero 	_hero,_nextHero;
	public Hero	hero
	{
		get{return _hero;}
		set
		{
			// Unlike Army, curDT and nextHero change only for a non-null hero.
			_hero = value;
			if(_hero!=null)
			{
                curDT = UIDataUtil.DataType.Hero;
				_nextHero = data.DHeros.getByGidLvl(_hero.GID,_hero.LV+1);
			}
		}
	}
	public Hero	nextHero
	{
		get{return _nextHero;}
	}
	public Hero	MaxHero
	{
		get
		{
			if(hero != null)
			{
				return data.DHeros.getMaxByGid(hero.GID);
			}
			return null;
		}
	}
	/// <summary>
	/// Returns a notice only when the next level needs a higher town hall, e.g. 7 required at town
	/// hall 6. At max level or when met it returns an empty string.
	/// </summary>
	public string getStrForUpHeroNeedTownLvl()
	{
		string re = string.Empty;
		int needTownLvl = 1;
		if(nextHero != null)
		{
			needTownLvl = nextHero.RequiredTownHallLevel;
		}
		int curT = StorageStruct.my.getTownHallLvl();
		if(needTownLvl > curT)
		{
			re = UIDataUtil.noticeNeedTwonHallLvlStr(needTownLvl);
		}
		return re;
	}
	//执行发包
	public void sendRequestUpHeroSkill()
	{
		// Chooses between hero and hero-skill upgrade from curDT. Other types send nothing.
		switch(curDT)
		{
		case UIDataUtil.DataType.Hero:
			sendRequestToUpHero();
			break;
		case UIDataUtil.DataType.HeroSkill:
			sendRequestToUpHeroSkill();
			break;
		default:
			break;
		}
	}
	public void sendRequestBuyOneHero()
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().buyHero(hero.GID);
	}
	//使用不使用英雄，需要发包
	public void sendRequestChangeHeroState()
	{
		UIPRequestLoading.self.initLoadingView();
		bool cs = stHero.isDefense;
		Net.Client().defendHero(stHero.gid,!cs);
	}
	public void sendRequestToUpHero()
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().upgradeHero(hero.GID);
	}
	//立刻恢复英雄生命值
	public void sendRequestToAddHeroLife()
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().restoreHeroLife(stHero.gid);
	}
	//英雄技能的升级
	public void sendRequestToUpHeroSkill()
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().upgradeHeroSkill(hero.GID,heroSkill.GID);
	}	
	public void sendRequestToRenewSkillNum(int addNum = 1)
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().restoreHeroSkill(stHero.gid,stHSkill.gid,addNum);
	}
	//英雄经验区钻石购买包
	//uide这个为了连锁刷新UISub
	public void costDiaBuyExpView(UISubstanceDataEntity uide,CallbackWithParam exceFunToGoShop)
	{
		bool can = true;
		string resType = "exp";
		int exp = 0;
		int dia = 0;
		switch(curDT)
		{
		case UIDataUtil.DataType.Hero:
			curDS = UIDataUtil.DataState.UpHeroLvl;
			exp = hero.UpgradeExperience - stHero.exp;
			break;
		case UIDataUtil.DataType.HeroSkill:
			curDS = UIDataUtil.DataState.UpHeroSkillLvl;
			exp = heroSkill.UpgradeExperience - stHSkill.curExp;
			break;
		default:
			can = false;
			break;
		}
		if(can && exp > 0)
		{
			dia = UIDataUtil.getDiamondsCostByExp(exp);
			UIDataUtil.costDiaBuyResView(resType,exp,dia,uide,this,exceFunToGoShop);
		}
	}
	//加速生命
	//uide 为了连锁刷新
	public void costDiaBuyHPView(UISubstanceDataEntity uide = null)
	{
		if(stHero == null || hero == null)
	    {
			return;
	    }
		UIDataUtil.refreshHeroCurHP(stHero);
		int hp = UIDataUtil.getHeroFullHitpoints(stHero);
		// supHHTime is filled in minutes by exceFunRefreshHeroData, and the remaining time is
		// scaled by 60000 to milliseconds for pricing.
		long time = stHero.supHHTime - stHero.diffTime();
		int remainHP = hp - stHero.life;//还需要加速的生命值
		int dia = 0;
		bool canAdd = stHero.supHHTime > 0;
		string resType = "hp";
		//
		if (canAdd && time > 0 && remainHP > 0)
		{
			curDS = UIDataUtil.DataState.AddHeroBlood;
			//
			dia = (int)UIDataUtil.getDiamondsCostByTime(time*1000*60);
			//
			UIDataUtil.costDiaBuyResView(resType,remainHP,dia,uide,this,null);
		}
	}
	//添加技能使用次数
	public void costDiaBuySkillNumView(UISubstanceDataEntity uide = null)
	{
		if(stHSkill == null || heroSkill == null)
		{
			return;
		}
		if(heroSkill.AttackCount < 0)
		{
			//标注不可使用
			return;
		}
		string resType = "skillnum";
		int money = stHSkill.heroSkill.AttackCount;
		int dia = 0;
		bool can = false;
		long time = 0;
		//------
		double hpTime = heroSkill.SkillTimeM;
		hpTime/=UIDataUtil.getHDValForHeroHPSkill(false);
		int dalt = (int)(stHSkill.diffTime()/hpTime);
		if(dalt > stHSkill.useCount)
		{
			dalt = stHSkill.useCount;
		}
		if(dalt > 0)
		{			
			stHSkill.useCount -= dalt;
			if(stHSkill.useCount <= 0)
			{
				stHSkill.useCount = 0;
			}
			can = stHSkill.useCount > 0;
			// begTime and remainTimes advance by whole periods only, so the partial progress
			// toward the next charge is kept. With no used charges left, both reset to 0.
			if(can)
			{
				long reduceTime = (long)(dalt*hpTime);
				stHSkill.begTime += reduceTime;
				stHSkill.remainTimes -= reduceTime;
			}
			else
			{
				stHSkill.begTime = 0;
				stHSkill.remainTimes = 0;
			}
			//
		}
		//
		can = stHSkill.useCount > 0;
		//
		if(can)
		{
			// addCount is capped at the charges still used. Time needed is addCount × period minus
			// diffTime, and nothing is offered when that is not positive.
			if(stHSkill.addCount > stHSkill.useCount)
			{
				stHSkill.addCount = stHSkill.useCount;
			}
			time = (long)(stHSkill.addCount*hpTime) - stHSkill.diffTime();
			if (time > 0)
			{
				curDS = UIDataUtil.DataState.RenewSkillNum;
				//
				dia = (int)UIDataUtil.getDiamondsCostByTime(time*1000*60);
				//
				UIDataUtil.costDiaBuyResView(resType,stHSkill.addCount,dia,uide,this,null);
			}

		}
	}	
	///========英雄技能
	StHeroSkill 						_stHSkill;
	public StHeroSkill					stHSkill
	{
		get{return _stHSkill;}
		set
		{
			// Resets curDS to Normal. The skill lookup runs through the heroSkill setter, which
			// switches curDT to HeroSkill.
			_stHSkill = value;
			curDS = UIDataUtil.DataState.Normal;
			if(_stHSkill != null)
			{
				heroSkill = data.DHeroSkills.getByGidLvl(_stHSkill.gid,_stHSkill.lvl);
			}
		}
	}
	HeroSkill 		_heroSkill,_nextHeroSkill;
	public HeroSkill	heroSkill
	{
		get{return _heroSkill;}
		set
		{
			// curDT and nextHeroSkill change only for a non-null skill.
			_heroSkill = value;
			if(_heroSkill != null)
			{
				curDT = UIDataUtil.DataType.HeroSkill;
				_nextHeroSkill = data.DHeroSkills.getByGidLvl(_heroSkill.GID,_heroSkill.LV+1);
			}
		}
	}
	//换一换钻石消耗
	public int costDiaForGetNewSkill()
	{
		// Diamond price read from a global value by id, replaced by 0 while free skill refreshes
		// remain.
		int dia = UIDataUtil.getGlobalNumValById(114);
		if(StorageStruct.my.freeSkillCount > 0)
		{
			dia = 0;
		}
		return dia;
	}
	public HeroSkill	nextHeroSkill
	{
		get{return _nextHeroSkill;}
	}
	public HeroSkill	MaxHeroSkill
	{
		get
		{
			if(heroSkill != null)
			{
				return data.DHeroSkills.getMaxByGid(heroSkill.GID);
			}
			return null;
		}
	}
	//换一批
	public void sendRequestRefreshNewSkill()
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().refreshHeroSkill(stHero.gid);
	}
	//替换
	public void sendRequestReplaceNewSkill(StHeroSkill re_Skill)
	{
		UIPRequestLoading.self.initLoadingView();
		Net.Client().updateHeroSkill(stHero.gid,re_Skill.id);
	}
	//更新本地时间数据，达到和服务器同步数据效果
	public void exceFunRefreshHeroData()
	{
		if(stHero == null)
		{
			return;
		}
		//英雄满血生命值
		int fhp = UIDataUtil.getHeroFullHitpoints(stHero);
		//增加数据
		double hpTime = stHero.hero.RegenerationTimeMinutes;
		hpTime/=UIDataUtil.getHDValForHeroHPSkill(true);
		double speedPS = fhp/hpTime;
		long ds = stHero.diffTime();
		// Regained HP is rounded up and clamped to full HP.
		int ahp = stHero.life + (int)System.Math.Ceiling(speedPS*ds);
		if(ahp >= fhp)
		{
			ahp = fhp;
		}
		stHero.life = ahp;
		// begTime restarts at the current time in minutes, so the HP just added is not counted
		// again on the next refresh.
		stHero.begTime = Toolkit.DateEx.newDateLong(false)/60000;
		//减少数据
		int delHP = fhp - stHero.life;
		if (delHP > 0)
		{
			double all = 1d*delHP/fhp;
			all *= hpTime;
			stHero.supHHTime = (int)System.Math.Ceiling(all);
		}
		else
		{
			stHero.supHHTime = 0;
		}
	}
	#endregion
	#endregion
}
