/*
 * Drives the in-battle screen for attacking a target, using the shared StorageStruct.attLoot and
 * StorageStruct.targert. initSelfView resets per-battle state and fills the target, loot and
 * resource labels and the grid of army, hero, clan and placeholder cells; isPVE and isRevenge must
 * be set before it runs. In PvP, firstReduceTime starts a one-second tick that counts down to the
 * battle and then runs the battle timer. Each unit drop goes through reduceChooseArmyNum, which
 * starts the battle, sends the begin step once and updates the chosen cell. refreshBotLeftView
 * follows damage and star changes, and attackEnd runs once to send the result and show the end
 * screen or return to the guide.
 */
using UnityEngine;

using System.Collections;
using data;
using Toolkit;


/// <summary>
/// 攻击目标
/// </summary>
public class UIPAttackTarget : UIPBase
{
	/// <summary>
	/// Assigned in the constructor, so it refers to the most recently constructed instance;
	/// clickGoToHome also reaches the panel through it.
	/// </summary>
	public static UIPAttackTarget self; 
	
	/// <summary>
	/// Read by setBotLtRt, setFullBtnView and the begin-attack request, and cleared in
	/// operateWhenCloseView, so it must be set again before each opening.
	/// </summary>
	private bool _isRevenge = false;
	public bool isRevenge
	{
		set{
			_isRevenge = value;
		}
		get{
			return _isRevenge;
		}
	}
	
	/// <summary>
	/// Selects the PvE path: no pre-battle countdown, NPC name lookup, no loot-point box, no medal
	/// tracking and no history entry. Reset on close.
	/// </summary>
	private bool _isPVE = false;
	public bool isPVE
	{
		set{
			_isPVE = value;
		}
		get{
			return _isPVE;
		}
	}
	
	
	/// <summary>
	/// Milliseconds left on the current timer, first the pre-battle countdown and then the battle;
	/// attackTimeChange subtracts 1000 per tick.
	/// </summary>
	private long timeL;
	/// <summary>
	/// Time of the last unit actually used; 0 until the first drop, which reduceChooseArmyNum uses
	/// to report a gap of 0.
	/// </summary>
	private long beginAttackTime;
	public UILabel lvlLab;
	public UILabel nameLab;
	public UILabel topBtnLab;
	public UILabel timeMs;
	public UILabel timeVal;
	public UILabel lootMs;
	public UILabel clanNmLab;
	public UILabel lootGold;
	public UILabel lootExlir;
	public UILabel lootPoint;
	public UILabel lostPoint;
	public UILabel lostPointVal;
	public UILabel botMS;
	public UILabel btnNext;
	public UILabel btnNextVal;
	public UILabel botLeftMS;
	public UILabel botLeftPer;
	public UILabel selfGoldMax;
	public UILabel selfGold;
	public UILabel selfExlirMax;
	public UILabel selfExlir;
	public UILabel selfDam;
	public UILabel botFullLab;
	public UILabel medalLab;
	public GameObject prefableArmy;
	public GameObject armyGrid;
	public GameObject botLeft;
	public GameObject botRight;
	public GameObject botRightFullObj;
	public GameObject botLtStar;
	public GameObject botMoveStar;
	public GameObject pointBoxObj;
	public GameObject clanInfoObj;
	public GameObject botObj;
	public GameObject topObj;
	public GameObject botLtObj;
	public GameObject botRtObj;
	public GameObject TopLtObj;
	public GameObject TopRtObj;
	
	public UISlider goldBar;
	public UISlider exlirBar;
	public UISprite cost_Spr;
	public UISprite clan_icon_Spr;
	/// <summary>
	/// Sprite names swapped onto the star slots: star_light for earned stars, star_black for the
	/// rest.
	/// </summary>
	private string star_black = "fubeng_xingxing_03";
	private string star_light = "fubeng_xingxing_01";
	/// <summary>
	/// Star count already shown; refreshBotLeftView compares it with attLoot.attStarNum to detect a
	/// newly earned star.
	/// </summary>
	private int starNum;
	//英雄自己产生的星星数量
	private int heroJoinFightedStarNum;
	
	/// <summary>
	/// False during the pre-battle countdown, true once attackingTimeChange has switched to the
	/// battle.
	/// </summary>
	private bool isAttacking;
	/// <summary>
	/// Makes attackEnd run once; clickGoToHome ignores clicks once it is set.
	/// </summary>
	private bool isExceAttackEnd;
	/// <summary>
	/// Set by sendInfoWhenBeginAttacking; decides whether leaving asks for confirmation, whether
	/// attackEnd calls FData.endAttacking, and hides the full-view button.
	/// </summary>
	private bool _isSendRequstToAttack;
	//isHeroJoinFight 是否已有英雄加入战斗
	private bool isHeroJoinFight;
	//是否是一次有去无回的袭击 
	private bool is_lostCaravan;
	/// <summary>
	/// Highlighted grid cell; null when nothing is selected, such as after its count reaches zero
	/// or the clan cell is used.
	/// </summary>
	private CellAttArmy _curChooseArmy;
	public UIPAttackTarget ()
	{
		self = this;
	}
	public bool isSendRequstToAttack
	{
		set{
			_isSendRequstToAttack = value;
		}
		get{
			return _isSendRequstToAttack;
		}
	}
	
	public CellAttArmy curChooseArmy
	{
		set{
			_curChooseArmy = value;
		}
		get{
			return _curChooseArmy;
		}
	}
	#region  重写关闭中按钮按下和抬起函数
	/// <summary>
	/// Clears GLVar.isCanClickScene when the button is pressed; the release handler leaves it
	/// unchanged.
	/// </summary>
	private void btnOnPress()
	{
		GLVar.isCanClickScene = false;
	}
	private void btnOnRelease()
	{
		
	}
	/// <summary>
	/// Cancelling every Invoke stops the timer tick and any pending delayed endAttackFun when the
	/// panel is disabled.
	/// </summary>
	private void OnDisable ( )
	{
		CancelInvoke( );
	}
	#endregion
	
	/// <summary>
	/// Tells the base class not to add a box collider or, below, an opening scale effect to this
	/// panel.
	/// </summary>
	public override bool isAddBoxCollider()
	{
		return false;
	}
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	#region 开启主界面调用函数
	/// <summary>
	/// Does nothing beyond the base when attLoot is null. Otherwise it resets all per-battle
	/// fields, shows the pre-battle layout and fills the views. In PvE, a guide run with target id
	/// above 10 or a lost-caravan raid hides the top and bottom bars.
	/// </summary>
	public override void initSelfView ( )
	{
		base.initSelfView();
		if(StorageStruct.attLoot != null)
		{
			topObj.SetActive( true );
			botLtObj.SetActive( true );
			botRtObj.SetActive( true );
			botObj.SetActive(true);
			setBotLtRt(true);
			
			starNum = 0;
			heroJoinFightedStarNum = 0;
			timeL = 0;
			isAttacking = false;
			isExceAttackEnd = false;
			isSendRequstToAttack = false;
			isHeroJoinFight = false;
			// A lost-caravan raid is PvE against the player's own id; it skips the begin step,
			// ends at the first star and reports through endEvpAttack.
			is_lostCaravan = isPVE && StorageStruct.targert.id == StorageStruct.my.id;
			beginAttackTime = 0;
			curChooseArmy = null;
			botMoveStar.SetActive( false );
			TopLtObj.SetActive( true);
			TopRtObj.SetActive( true);
			initViewPlayer();
			
			if(isPVE)
			{
				bool forNewGuid = false;
				// During the guide, PvE targets with id above 10 hide the bottom-left bar and,
				// except at three guide steps, advance the guide at once.
				if(UIDataUtil.isInNewGuid() && StorageStruct.targert.id>10)
				{
					forNewGuid = true;
					botLtObj.SetActive( false );
					if(StorageStruct.my.newbie != 105 && StorageStruct.my.newbie != 110 &&
						StorageStruct.my.newbie != 114)
					{
						UIPGuide.self.nextClick();
					}
				}
				
				// Caravan raids rebuild the fight armies and switch straight to the in-battle left
				// panel, skipping the countdown layout.
				if(is_lostCaravan)
				{
					forNewGuid = true;
					UIDataUtil.initFightArmysForCaravan(true);
					curChooseArmy = null;
					initBotLeft();
				}
				
				if(forNewGuid)
				{
					topObj.SetActive( false );
					TopLtObj.SetActive( false);
					botObj.SetActive( false );
					botRtObj.SetActive( false );
					TopRtObj.SetActive( false);
				}
			}
		}
	}

	#endregion

	#region 关闭主界面调用函数

	/// <summary>
	/// Stops battle music and the timer and clears the shared target, loot and both mode flags, so
	/// initSelfView skips setup until attLoot is set again.
	/// </summary>
	public override void operateWhenCloseView ()
	{
		base.operateWhenCloseView();
		SCfg.self.battle.end(); //先关音乐
		CancelInvoke("attackTimeChange");
		StorageStruct.attLoot = null;
		StorageStruct.targert = null;
		isRevenge = false;
		isPVE = false;
	} 
	#endregion
	
	/// <summary>
	/// Only PvP gets the countdown tick; PvE starts its battle at the first unit drop.
	/// </summary>
	public void firstReduceTime()
	{
        if (!isPVE)
        {
            InvokeRepeating("attackTimeChange", 1.0f, 1.0f);
        }
		UIPGuide.self.setNextArrow();
	}
	
	/// <summary>
	/// After attackEnd this does nothing. Once the begin step has run, it asks for confirmation and
	/// ends the attack through clickSureEnd; before that it stops music, unlocks the client and
	/// returns home at once.
	/// </summary>
	public void clickGoToHome ()
	{
		if(isExceAttackEnd)
		{
			return ;
		}
		if(isSendRequstToAttack)
		{
			UIPAlert.self.initView("TID_END_BATTLE_POPUP_TITLE","TID_END_BATTLE_POPUP_TEXT",
				new CallbackWithParam(clickSureEnd),null,0);
		}
		else
		{
			SCfg.self.battle.end();
			Net.Client().unlock();
			UIDataUtil.goToSelfView(new CallbackNoneParam(self.clickCloseView),true);
		}
	}
	
	private void clickSureEnd(object o)
	{
		attackEnd();
	}
	
	
	#region 选择兵种攻击操作和初始化兵种队列
	public CellAttArmy getChooseArmy()
	{
		if(curChooseArmy != null)
		{
			return curChooseArmy;
		}
		return null;
	}
	
	/// <summary>
	/// true shows the pre-battle layout: the right panel only in ordinary PvP (not revenge, not
	/// PvE) and the left panel hidden. false hides the right panel and shows the left progress
	/// panel. The loot-point box shows in PvP either way.
	/// </summary>
	private void setBotLtRt(bool bo)
	{
		if(!isRevenge && !isPVE)
		{
			botRight.SetActive( bo );
		}
		else
		{
			botRight.SetActive( false );
		}
		
		pointBoxObj.SetActive(!isPVE);
		
		botLeft.SetActive(!bo);
		setFullBtnView(bo);
	}
	
	/// <summary>
	/// Later checks win: forced on while the right panel is active, then forced off during revenge,
	/// after the begin step, or while the guide runs.
	/// </summary>
	private void setFullBtnView(bool isShow = true)
	{
		if(botRight.activeSelf)
		{
			isShow = true;
		}
		
		if(isRevenge)
		{
			isShow = false;
		}
		
		if(isSendRequstToAttack)
		{
			isShow = false;
		}
		
		if(UIDataUtil.isInNewGuid())
		{
			isShow = false;
		}
		botRightFullObj.SetActive(isShow);
	}

	/// <summary>
	/// Needs attLoot and targert set. PvE shows the NPC table name, falling back to the target
	/// name, and no time; PvP loads the pre-battle countdown into timeL. The next-match cost shows
	/// diamonds for special search and gold otherwise. Ends by building the grid and resource view.
	/// </summary>
	private void initViewPlayer()
	{
		
		lootMs.text = DTexts.getStrByTid("TID_AVAILABLE_LOOT");
		lvlLab.text = string.Empty;
		
		lootPoint.text = StorageStruct.attLoot.lootPoint + string.Empty;
		lostPoint.text = DTexts.getStrByTid("TID_IF_LOST");
		lostPointVal.text = StorageStruct.attLoot.lostPoint + string.Empty;
		
		// A clan counts only with a non-null alliance whose id is above 0; otherwise the clan
		// block is hidden.
		bool hasClan = StorageStruct.targert.alliance != null && StorageStruct.targert.alliance.id > 0;
		if(hasClan)
		{
			clanNmLab.text = StorageStruct.targert.alliance.name;
			string clanIconStr = UIOwnerAC.getClanIconImgStr(StorageStruct.targert.alliance.icon);
			UIDataUtil.setUIImgAutoScale(clan_icon_Spr,clanIconStr,0,0);
		}
		clanInfoObj.SetActive( hasClan );
		
		topBtnLab.text = DTexts.getStrByTid("TID_END_BATTLE_BUTTON");

		string nameStr = string.Empty;
		if(isPVE)
		{
			timeMs.text = string.Empty;
			timeVal.text = string.Empty;
			Database.Npc npcDB = DNpcs.getById(StorageStruct.targert.id);
			if(npcDB != null)
			{
				nameStr = DTexts.getStrByTid(npcDB.TID);
			}
			else
			{
				nameStr =  StorageStruct.targert.name;
			}
		}
		else
		{
			timeMs.text = DTexts.getStrByTid("TID_BATTLE_START_TIME");
			timeL = UIDataUtil.getBefAttackTime();
			timeVal.text = UIDataUtil.getTimeStrMS(timeL);
			nameStr = StorageStruct.targert.name;
		}
		nameLab.text = nameStr;

		selfDam.text = StorageStruct.attLoot.diam + string.Empty;
		string maxStr = DTexts.getStrByTid("TID_CONTAINER_MAX");
		selfGoldMax.text =  maxStr + StorageStruct.attLoot.maxGold;
		selfExlirMax.text = maxStr + StorageStruct.attLoot.maxElixir;
		medalLab.text = StorageStruct.attLoot.medal + string.Empty;
		
		botMS.gameObject.SetActive(true);
		
		
		btnNext.text = DTexts.getStrByTid("TID_NEXT_MATCH");
		string costVal = string.Empty;
		string spriteName = string.Empty;
		if(GLVar.isSpecialSearchPlayer)
		{
			spriteName =UIDataUtil.getResUIImgString("Diamonds");
			costVal = UIDataUtil.getSpecialMatchCost() + string.Empty;
		}
		else
		{
			costVal = UIDataUtil.getMatchCost() + string.Empty;
			spriteName =UIDataUtil.getResUIImgString("Gold");
		}
		btnNextVal.text = costVal;
		UIDataUtil.setUIImgLessenBy(cost_Spr,spriteName,35,35);

		botMS.text = DTexts.getStrByTid("TID_PLACEMENT_HINT");
		botFullLab.text = DTexts.getStrByTid("TID_yuanjing");

		init_bot_attack_army();
		resouseView();
	}
	
	/// <summary>
	/// Grid order: own armies, then heroes, then one clan slot if isHasClan, then placeholders.
	/// arLen is the running index used as the append offset. E.g. 3 armies, 1 hero and a clan put
	/// heroes at 3, the clan at 4 and placeholders from 5. With no armies the heroes reset the grid
	/// instead of appending.
	/// </summary>
	private void init_bot_attack_army()
	{
		UIGrid grid = armyGrid.GetComponent<UIGrid>();
		int arLen = StorageStruct.attLoot.ownArmys.Count;
		if(arLen > 0)
		{
			resetList(grid,prefableArmy,StorageStruct.attLoot.ownArmys,
				typeof(CellAttArmy),attArmyView);
		}
		
		int heroLen = StorageStruct.attLoot.heroList.Count;
		if(heroLen > 0)
		{
			if(arLen>0)
			{
				appendList(grid,prefableArmy,StorageStruct.attLoot.heroList,
					typeof(CellAttArmy),arLen,cellAttHeroView);
			}
			else
			{
				resetList(grid,prefableArmy,StorageStruct.attLoot.heroList,
					typeof(CellAttArmy),cellAttHeroView);
			}
			arLen += heroLen;
		}
		
		if(StorageStruct.attLoot.isHasClan)
		{
			appendList(grid,prefableArmy,UIDataUtil.getNoneLstBy(1,0),
					typeof(CellAttArmy),arLen,cellAttClanArmyView);
			arLen++;
		}

		System.Collections.ArrayList noneLst = UIDataUtil.getNoneLstBy(StorageStruct.attLoot.allArmySpellKind,arLen);
		appendList(grid,prefableArmy,noneLst,
					typeof(CellAttArmy),arLen,noneArmySpellView);
	}
	
	/// <summary>
	/// 资源的刷新视图
	/// </summary>
	public void resouseView()
	{
		// Own stock shown is base plus what the attack has taken, capped at capacity; remaining
		// loot is the lootable amount minus what was taken. E.g. gold 900, taken 300, max 1000:
		// shows 1000 with a full bar, and loot 500 shows 200.
		int goldV = StorageStruct.attLoot.gold + StorageStruct.attLoot.attGetGold;
		int lootGoldV = StorageStruct.attLoot.lootGold - StorageStruct.attLoot.attGetGold;
		int exlirV = StorageStruct.attLoot.elixir + StorageStruct.attLoot.attGetElixir;
		int lootExlirV = StorageStruct.attLoot.lootElixir -  StorageStruct.attLoot.attGetElixir;
		
		lootExlir.text = lootExlirV +  string.Empty;
		lootGold.text = lootGoldV +  string.Empty;
		
		goldV = goldV <=  StorageStruct.attLoot.maxGold ? goldV : StorageStruct.attLoot.maxGold;
		exlirV = exlirV <=  StorageStruct.attLoot.maxElixir ? exlirV : StorageStruct.attLoot.maxElixir;
		
		selfGold.text =  goldV + string.Empty;
		selfExlir.text = exlirV + string.Empty;

		goldBar.sliderValue = goldV*1.0f/StorageStruct.attLoot.maxGold;
		exlirBar.sliderValue = exlirV*1.0f/StorageStruct.attLoot.maxElixir;
	}
	
	
	/// <summary>
	/// Binds an army entry and selects it by default when it is the same entry as ownArmys[0].
	/// </summary>
	private void attArmyView(GameObject obj,object o)
	{
		CellAttArmy cell = obj.GetComponent<CellAttArmy>();
		cell.uade.StAttA = (StAttackArmy)o;
		
		bool preChoose = cell.uade.StAttA == (StAttackArmy)StorageStruct.attLoot.ownArmys[0];
		
		cell.initView(1,new CallbackWithParam(clickAttArmy));
		
		if(preChoose)
		{
			setChooseBoxView(cell);
		}
	}
	/// <summary>
	/// Selects the tapped cell and, if the guide waits on this cell, moves the guide arrow on.
	/// </summary>
	private void clickAttArmy(object o)
	{
		CellAttArmy cell = (CellAttArmy)o;
		setChooseBoxView(cell);
		
		if(UIPGuide.self.isOnClick(cell.gameObject))
		{
			UIPGuide.self.setNextArrow();
		}
	}
	
	/// <summary>
	/// Only when nothing is selected, picks the first type-1 cell with units left; heroes must also
	/// pass isHeroCanFight. A type-1 cell that is neither army nor hero stops the search, and cells
	/// of other types are skipped.
	/// </summary>
	private void setDefaultChooseBox()
	{
		if(curChooseArmy != null)
		{
			return;
		}
		
		int cnt = armyGrid.transform.childCount;
		for(int i=0;i<cnt; i++)
		{	
			Transform child = armyGrid.transform.GetChild(i);
			CellAttArmy cell = child.GetComponent<CellAttArmy>();
			if(cell.vwType == 1)
			{
				if(cell.uade.StAttA.dataType == UIDataUtil.DataType.Army)
				{
					if(cell.uade.StAttA.num>0)
					{
						setChooseBoxView(cell);
						break;
					}
				}
				else if(cell.uade.StAttA.dataType == UIDataUtil.DataType.Hero)
				{
					bool canChoose = UIDataUtil.isHeroCanFight(cell.uade.StAttA.sthero);
					if(canChoose && cell.uade.StAttA.num > 0)
					{
						setChooseBoxView(cell);
						break;
					}
				}
				else
				{
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Hides the old highlight only when a different cell is chosen, then stores and highlights the
	/// new one.
	/// </summary>
	private void setChooseBoxView(CellAttArmy choseCell)
	{
		if( curChooseArmy != null && choseCell != null && curChooseArmy != choseCell)
		{
			curChooseArmy.chooseArmyBox.SetActive(false);
		}
		curChooseArmy = choseCell;
		curChooseArmy.chooseArmyBox.SetActive(true);
		
	}
	
	/// <summary>
	/// View type 2 marks the clan cell, which reduceChooseArmyNum handles separately.
	/// </summary>
	private void cellAttClanArmyView(GameObject obj,object o)
	{
		CellAttArmy cell = obj.GetComponent<CellAttArmy>();
		
		
		cell.initView(2,new CallbackWithParam(clickAttArmy));
	}
	
	/// <summary>
	/// Each hero cell tries a default selection, so a hero gets chosen when no army was
	/// preselected.
	/// </summary>
	private void cellAttHeroView(GameObject obj,object o)
	{
		CellAttArmy cell = obj.GetComponent<CellAttArmy>();
		cell.uade.StAttA = (StAttackArmy)o;
		cell.initView(1,new CallbackWithParam(clickAttArmy));
		
		setDefaultChooseBox();
	}
	
	/// <summary>
	/// Placeholder cells use view type 5 and get no click callback.
	/// </summary>
	private void noneArmySpellView(GameObject obj,object o)
	{
		CellAttArmy cell = obj.GetComponent<CellAttArmy>();
		cell.initView(5);
	}
	#endregion
	
	#region 进行匹配
	/// <summary>
	/// 下一个人挑战
	/// </summary>
	private void clickNextPlayer ()
	{
		// Special search charges diamonds, otherwise gold. With enough funds it deducts locally,
		// clears the target, stops all invokes and asks for a new match; otherwise it shows the
		// matching shortfall prompt. E.g. 500 gold at cost 120 leaves 380.
		int cost =0;
		int result = 0;
		//如果全金币 要用金币判断 同理 全钻
		if (GLVar.isSpecialSearchPlayer)
		{
			cost = UIDataUtil.getSpecialMatchCost ();
			result = StorageStruct.my.diamond - cost;
			
			if (result >= 0)
			{
				StorageStruct.targert = null;
				CancelInvoke();
				StorageStruct.my.diamond = result;
				UIDataUtil.goToFightView (false,string.Empty,0,false,null);
			}
			else
			{
				UIDataUtil.costMoneyBuyDiaAlertView();
			}
		}
		else
		{
			cost = UIDataUtil.getMatchCost ();
			result = StorageStruct.my.gold - cost;
			
			if (result >= 0)
			{
				StorageStruct.targert = null;
				CancelInvoke();
				StorageStruct.my.gold = result;
				UIDataUtil.goToFightView (false,string.Empty,0,false,null);
			}
			else
			{
				UIDataUtil.noteNotEnoughGold();
			}
		}
	}
	// 放大 总界面
	private void clickToSeeFullView()
	{
		MyUIDragObject.self.fullScreem();
	}
	/// <summary>
	/// 改变进攻时间
	/// </summary>
	private void attackTimeChange()
	{
		// While at least a second remains, only the label updates; below that the tick stops and
		// attackingTimeChange starts the next phase. E.g. 1500 becomes 500, so the phase changes.
		timeL = timeL-1000;
		if(timeL >= 1000)
		{
			timeVal.text = UIDataUtil.getTimeStrMS(timeL);
		}
		else
		{
			CancelInvoke("attackTimeChange");
			attackingTimeChange();
		}
	}
	public void sendInfoWhenBeginAttacking()
	{
		// Caravan raids never run the begin step.
		if(is_lostCaravan)
		{
			return;
		}
		
		// The body runs once; later drops skip it. The server request goes only when newbie is
		// below 100, with lastAttackReportId raised first, but the flag, medal cost, music and
		// history entry happen regardless.
		if(!isSendRequstToAttack)
		{
			bool isMedalAttack = StorageStruct.attLoot.isMedalAttack;
			if(StorageStruct.my.newbie < 100)
			{
				++StorageStruct.my.lastAttackReportId;
				Net.Client().beginAttack4(isMedalAttack,StorageStruct.my.lastAttackReportId,StorageStruct.targert.id,StorageStruct.attLoot.lostPoint, 
				StorageStruct.attLoot.lootPoint,!isRevenge );
			}
			
			if(isMedalAttack)
			{
				StorageStruct.attLoot.medal-=UIDataUtil.getGlobalNumValById(125);
				medalLab.text = StorageStruct.attLoot.medal + string.Empty;
			}
			
			botMS.gameObject.SetActive( false );
			isSendRequstToAttack = true;
			
			string NmSP = "PVP";
			if(isPVE)
			{
				NmSP = "PVE";
			}
			Utl.playBackSound(NmSP,true);
			
			addTargetToHistory();
		}
	}
	
	/// <summary>
	/// 计算 攻击计算数据
	/// </summary>
	private void attackingTimeChange()
	{
		// The first call starts the battle: it shows the left panel and, in PvP, restarts the tick
		// with the battle length. Any later call, from the battle timer running out, ends the
		// attack.
		if(!isAttacking)
		{
			initBotLeft();
			if(!isPVE)
			{
				timeL = UIDataUtil.getBeginAttackTime();
				timeVal.text = UIDataUtil.getTimeStrMS(timeL);
				CancelInvoke("attackTimeChange");
				InvokeRepeating("attackTimeChange",1.0f,1.0f);
			}
			isAttacking =true;
		}
		else
		{
			attackEnd();
		}
	}
	
	
	/// <summary>
	/// 进攻中界面下部 左边的界面
	/// </summary>
	private void initBotLeft()
	{
		setBotLtRt(false);
		
		botLeftMS.text= DTexts.getStrByTid("TID_OVERALL_DAMAGE");
		
		setLeftStarViewByNum();
		refreshBotLeftView();
	}
	
	private void setLeftStarViewByNum()
	{
		// Slots are lit by child index below starNum, skipping the floating-star child, so child
		// order in the hierarchy sets which slots light.
		int cot = botLtStar.transform.GetChildCount();
		string lstName = "Sprite_MoveStar";
		for(int i=0; i<cot; i++)
		{
			Transform child = botLtStar.transform.GetChild(i);
			UISprite childSp = child.GetComponent<UISprite>();
			
			if(lstName.Equals(child.name))
			{
				continue;
			}
			
			if(i< starNum)
			{
				childSp.spriteName = star_light;
			}
			else
			{
				childSp.spriteName = star_black;
			}
		}
		
		// A caravan raid ends as soon as one star is earned.
		if(is_lostCaravan && starNum > 0)
		{
			attackEnd();
		}
	}
	
	/// <summary>
	/// 攻击中进度视图的刷新
	/// </summary>
	public void refreshBotLeftView()
	{
		// A rise in attStarNum plays the flying-star animation, whose end redraws the slots. In
		// PvP after a hero has joined, medals shown are base plus attMedal.
		botLeftPer.text = (StorageStruct.attLoot.attRate) +"%";
		bool isChange = starNum < StorageStruct.attLoot.attStarNum;
		starNum = StorageStruct.attLoot.attStarNum;
		if(isChange)
		{
			moveStar();
		}
		
		if(!isPVE && isHeroJoinFight)
		{
			refeshFightGetMedal();
			medalLab.text = (StorageStruct.attLoot.attMedal+StorageStruct.attLoot.medal) + string.Empty;
		}
	}
	
	private void refeshFightGetMedal()
	{
		if(isPVE || !isHeroJoinFight)
		{
			return ;
		}
		// Medals count stars earned since the first hero drop, plus a clan bonus once any star
		// exists. E.g. hero joined at 1 star, now 3, bonus 2: 3 - 1 + 2 = 4.
		StorageStruct.attLoot.attMedal = StorageStruct.attLoot.attStarNum - heroJoinFightedStarNum;
		
		int medalPerGod = UIDataUtil.getClanGodEffectVal(2);
		if(StorageStruct.attLoot.attStarNum>0 && medalPerGod > 0)
		{
			StorageStruct.attLoot.attMedal += medalPerGod;
		}
	}
	
	#region 增加星星的效果
	private void moveStar()
	{
		// Scales the floating star, then calls finishScaleWhenMoveStar by name on this object.
		UIDataUtil.addScaleEffect(botMoveStar,gameObject,"finishScaleWhenMoveStar");
		botMoveStar.SetActive(true);
	}
	
	private void finishScaleWhenMoveStar()
	{
		// Tweens the floating star to the slot named Sprite_ plus starNum, or resets at once if
		// there is none. The tween is created once and reused with its finish callback.
		string spName = "Sprite_"+starNum;
		GameObject spObj = null;
		int cnt = botLtStar.transform.GetChildCount();
		for(int i=0; i<cnt; i++)
		{
			Transform child = botLtStar.transform.GetChild(i);
			if(spName.Equals(child.name))
			{
				spObj = child.gameObject;
				break;
			}
		}
		
		if(spObj == null)
		{
			finishPosWhenMoveStar();
		}
		else
		{	
			TweenPosition compo = botMoveStar.GetComponent<TweenPosition>();
			if(compo == null)
			{
				compo = botMoveStar.AddComponent<TweenPosition>();
				compo.eventReceiver = gameObject;
				compo.callWhenFinished = "finishPosWhenMoveStar";
			}
			
			compo.from = botMoveStar.transform.localPosition;
			compo.to = spObj.transform.localPosition;
			compo.Reset();
			compo.Play(true);
		}
	}
	
	private void finishPosWhenMoveStar()
	{
		// Puts the floating star back at its start position and scale, hides it and redraws the
		// slots, which can end a caravan raid.
		botMoveStar.transform.localPosition = new Vector3(350,255,0);
		botMoveStar.transform.localScale = new Vector3(66,66,1);
		botMoveStar.SetActive(false);
		
		setLeftStarViewByNum();
	}
	#endregion
	
	/// <summary>
	/// 消耗掉一个兵
	/// </summary>
	public void reduceChooseArmyNum()
	{
		// Called for each unit drop. Before the battle starts, the countdown stops even when
		// nothing is selected.
		if(!isAttacking)
		{
			CancelInvoke("attackTimeChange");
		}
		
		if(curChooseArmy != null)
		{
			if(!isAttacking)
			{
				attackingTimeChange();
			}
			sendInfoWhenBeginAttacking();
			
			long now = Toolkit.DateEx.newDateLong();
			if(beginAttackTime == 0)
			{
				beginAttackTime = now;
			}
			// Time since the last used unit, 0 on the first drop; beginAttackTime moves on only
			// when a unit is actually used.
			int attackTime = (int)(now - beginAttackTime);
			
			//刷新界面
			switch(curChooseArmy.vwType)
			{
				case 1:
					// The star count at the first hero drop is the baseline for medal counting.
					if(!isHeroJoinFight && curChooseArmy.uade.StAttA.dataType == UIDataUtil.DataType.Hero)
					{
						heroJoinFightedStarNum = StorageStruct.attLoot.attStarNum;
						isHeroJoinFight = true;
					}
					
					if(curChooseArmy.uade.StAttA.num > 0 )
					{
						beginAttackTime = now;
						curChooseArmy.uade.StAttA.num = curChooseArmy.uade.StAttA.num-1;
						// Hero cells keep their count label unchanged.
						if(curChooseArmy.uade.StAttA.dataType != UIDataUtil.DataType.Hero)
						{
							curChooseArmy.numLab.text = curChooseArmy.uade.StAttA.num+string.Empty;
						}
						UIDataUtil.addLostArmyForAttack(curChooseArmy.uade.StAttA,attackTime);
					}
					
					// An emptied cell is greyed and deselected, and the guide arrow returns.
					if(curChooseArmy.uade.StAttA.num==0)
					{
						curChooseArmy.setGrayView();
						curChooseArmy = null;
						UIPGuide.self.returnArrow();
					}
					break;
				case 2:
					// The clan cell works once: it sends the reinforcement at the stored clanX and
					// clanY, then is greyed and deselected.
					if(!StorageStruct.attLoot.isUsedClan)
					{
						FData.sendClanCharacter(attackTime,StorageStruct.attLoot.clanX,StorageStruct.attLoot.clanY);
						curChooseArmy.setGrayView();
						curChooseArmy = null;
						StorageStruct.attLoot.isUsedClan = true;
					}
					break;
			}
		}
		
		setFullBtnView();
	}
	
	
	/// <summary>
	/// 攻击完成
	/// </summary>
	public void attackEnd()
	{
		// Sends FData.endAttacking once the begin step has run, or the caravan result otherwise.
		// At 100 percent damage the result waits 2.1 seconds through Invoke, which OnDisable would
		// cancel.
		if(isExceAttackEnd)
		{
			return;
		}
		
		isExceAttackEnd = true;
		Net.Client().unlock();
		if(isSendRequstToAttack)
		{
			FData.endAttacking();
			
		}
		else if(is_lostCaravan)
		{
			Net.Client().endEvpAttack(GLVar.lost_hard_lvl,StorageStruct.attLoot.attStarNum);
		}
		
		CancelInvoke("attackTimeChange");
		if(StorageStruct.attLoot.attRate >= 100)
		{
			Invoke("endAttackFun",2.1f);
		}
		else
		{
			endAttackFun();
		}
	}
	
	
	private void endAttackFun()
	{
		SCfg.self.battle.end();
		
		botObj.SetActive( false );
		topObj.SetActive( false );
		
		// Guide states above 100 skip the result screen: state 114 advances the guide, others go
		// home with the flag depending on state 110. Otherwise it passes the mode and hero flags,
		// finalises medals and shows UIPAttackEnd.
		if(StorageStruct.my.newbie > 100)
		{
			if(StorageStruct.my.newbie == 114)
			{
				UIPGuide.self.nextClick();
			}
			else
			{	
				bool toTowS = StorageStruct.my.newbie == 110;
				UIDataUtil.goToSelfView(null,!toTowS);
			}
		}
		else
		{	
			UIPAttackEnd.self.isFightPVE = isPVE;
			UIPAttackEnd.self.isHeroJoinFight = isHeroJoinFight;
			refeshFightGetMedal();
			
			UIPAttackEnd.isPlayedSound = false;
			NPanelManager.showTopPanel(UIPAttackEnd.self,true,true);
		}
	}
	#endregion
	
	/// <summary>
	/// Ensures a default selection, then returns its object, or null when no usable cell exists.
	/// </summary>
	public GameObject getArmyObject()
	{
		setDefaultChooseBox();
		GameObject obj = null;
		if(curChooseArmy != null)
		{
			obj =  curChooseArmy.gameObject;
		}
		return obj;
	}
	
	/// <summary>
	/// PvP only; icon stays -1 and the clan name empty when the target has no clan.
	/// </summary>
	private void addTargetToHistory()
	{
		if(isPVE)
		{
			return;
		}
		string nm = StorageStruct.targert.name;
		int pts = StorageStruct.targert.points;
		int icon = -1;
		string allyName = string.Empty;
		if(StorageStruct.targert.alliance != null && StorageStruct.targert.alliance.id > 0)
		{
			allyName = StorageStruct.targert.alliance.name;
			icon = StorageStruct.targert.alliance.icon;
		}
		
		StorageStruct.my.recordAttackHistorys(nm,pts,icon,allyName);
	}
	
	#region 新手引导的相应操作
	/// <summary>
	/// Guide view: clears the placement hint and shows only the bottom bar, without its left and
	/// right parts.
	/// </summary>
	public void guid_bot_none_view()
	{
		botMS.text = string.Empty;
		botObj.SetActive(true);
		botRtObj.SetActive(false);
		botLtObj.SetActive(false);
	}
	
	/// <summary>
	/// Loads the guide's hero data into attLoot, then rebuilds the grid from it.
	/// </summary>
	public void guid_bot_hero_view(ArrayList herolist)
	{
		UIDataUtil.initAttackHeroData(herolist);
		init_bot_attack_army();
	}
	
	/// <summary>
	/// True when any army has units, or any hero has units and passes isHeroCanFight; false when
	/// attLoot is null.
	/// </summary>
	public bool guid_bot_has_army()
	{
		bool has = false;
		if(StorageStruct.attLoot != null)
		{
			foreach(StAttackArmy eachArm in StorageStruct.attLoot.ownArmys)
			{
				if(eachArm.num > 0)
				{
					has = true;
					break;
				}
			}
			
			if(!has)
			{	
				foreach(StAttackArmy eachArm in StorageStruct.attLoot.heroList)
				{
					if(eachArm.num > 0)
					{
						bool canFight = UIDataUtil.isHeroCanFight(eachArm.sthero);
						if(canFight)
						{
							has = canFight;
							break;
						}
					}
					
				}
			}
		}
		return has;
	}
	#endregion
}
