
/// <summary>
/// Runs the laboratory research screen. initSelfView takes the SLaboratory from uide, or closes the
/// screen if there is none, registers refreshAllView as its UI callback, then resets state and
/// builds the top panel and the grid of troops and spells. The top panel shows either an idle
/// prompt or the research in progress, with its remaining time and diamond cost. isChangeOnce marks
/// when the static parts (icon, title, labels) need redrawing and is cleared after each redraw.
/// Picking a grid cell opens a troop or spell info panel whose upgrade button starts research and
/// triggers a redraw, while finish-now charges the cost computed by the last top-panel refresh.
/// </summary>
public class UITrHResearch : UIPBase
{
	public static UITrHResearch self;
	public UnityEngine.GameObject backBtnObj;
	public UnityEngine.GameObject finishBtnObj;
	public UnityEngine.GameObject prefableTroop;
	public UnityEngine.GameObject researchGrid;
	public UILabel title;
	public UILabel lab_1;
	public UILabel lab_2;
	public UILabel lab_3;
	public UILabel lab_4;
	public UILabel lab_5;
	public UILabel finishLab;
	public UISprite topWtSpr;
	private SLaboratory _slaboratory;
	/// <summary>
	/// Diamond price computed by initTopView; the finish button charges exactly this value, so it
	/// is only as current as the last refresh.
	/// </summary>
	private int finishNowCostDia;
	public UITrHResearch()
	{
		self = this;
	}

	public override void initSelfView()
	{
		base.initSelfView();
		if (uide == null || uide.sfObject == null) {
			clickCloseView();
			return;
		}
		_slaboratory = (SLaboratory)uide.sfObject;
		// isShowUI is cleared again in operateWhenCloseView.
		_slaboratory.isShowUI = true;
		_slaboratory.exceUIFun = refreshAllView;
		initSetStateView();
		initTopStateView();
		initTopView();
		initBotView();
	}

	public override void operateWhenCloseView()
	{
		base.operateWhenCloseView();
		_slaboratory.isShowUI = false;
	}

	/// <summary>
	/// Starts true so that the first initTopView writes the title and icon.
	/// </summary>
	private bool _isChangeOnce = true;
	public bool isChangeOnce {
		get {
			return _isChangeOnce;
		}
		set {
			_isChangeOnce = value;
		}
	}
	
	public UnityEngine.GameObject prefableUIC;
	private UnityEngine.GameObject armyInfoObj;
	public UnityEngine.GameObject prefableUICSpell;
	private UnityEngine.GameObject spellInfoObj;
	
	private void initSetStateView()
	{
		if (armyInfoObj != null) {
			armyInfoObj.SetActive(false);
		}
		if (spellInfoObj != null) {
			spellInfoObj.SetActive(false);
		}
		backBtnObj.SetActive(false);
		finishNowCostDia = 0;
	}
	
	private void initTopStateView()
	{
		isChangeOnce = true;
		lab_1.text = string.Empty;
		lab_2.text = string.Empty;
		lab_3.text = string.Empty;
		lab_4.text = string.Empty;
		lab_5.text = string.Empty;
		finishBtnObj.SetActive(false);
	}
	
	private void refreshAllView(object o = null)
	{
		// When the lab has no timer, one is started through initLaboratoryInvoke, with this method
		// passed in as its callback.
		if (!_slaboratory.isHasTimer) {
			_slaboratory.initLaboratoryInvoke(refreshAllView, o);
		}
		// A research that has just ended frees the lab: the grid is drawn again for it.
		if (isChangeOnce || UIDataUtil.isEnoughOrderForLab()) {
			// The grid must be rebuilt before initTopView, because initTopView clears
			// isChangeOnce.
			initBotView();
		}
		initTopView();
	}
	
	private void initTopView()
	{
		bool isOrder = UIDataUtil.isEnoughOrderForLab();
		string titStr = string.Empty;
		string iocnStr = string.Empty;
		string contStr = string.Empty;
		string timeStr = string.Empty;
		// When the lab is free, the idle prompt is shown and the lab timer is cancelled.
		if (isOrder) {
			initTopStateView();
			titStr = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TROOP_TITLE");
			iocnStr = "icon_head";
			contStr = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_1");
			timeStr = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_2");
			_slaboratory.cancelLaboratoryInvoke();
		} else {
			// Only on the first pass after a change: any open info panel is closed and the
			// in-progress labels and icon are written.
			if (isChangeOnce) {
				clickBackTo();
				finishBtnObj.SetActive(true);
				titStr = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_ALREADY_IN_PROGRESS");
				// objectType 1 reads the researched item as a spell; any other value is read as a
				// troop.
				if (StorageStruct.my.laboratoryfactory.objectType == 1) {
					iocnStr = StorageStruct.my.laboratoryfactory.getResearchSpell().Name;
				} else {
					iocnStr = StorageStruct.my.laboratoryfactory.getResearchCharacter().Name;
				}
				iocnStr = UIDataUtil.getArmyImgStr(iocnStr);
				lab_1.text = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_3");
				lab_3.text = data.DTexts.getStrByTid("TID_TOTAL_TRAINING_TIME");
				lab_5.text = data.DTexts.getStrByTid("TID_UPGRADE_FINISH_NOW");
			}
			long curTicks = Toolkit.DateEx.newDateLong(false);
			long upStartTicks = _slaboratory._uade.StLF.upgradeDate;
			long allTimeBet = curTicks - upStartTicks;
			long nrLeftTime = 0;
			long needTime = 0;
			contStr = data.DTexts.getStrByTid("TID_ITEM_LEVEL");
			switch(_slaboratory._uade.curDT) {
			case UIDataUtil.DataType.Army:
				// Upgrade time in hours is converted to ms: 2 h is 7,200,000 ms. With 1,800,000 ms
				// elapsed since upgradeDate, 5,400,000 ms remain, and that value sets the diamond
				// cost and the time text.
				nrLeftTime = _slaboratory._uade.Army.UpgradeTimeH * 3600000L;
				contStr = UIDataUtil.getRepleaseStr(contStr, data.DTexts.getStrByTid(_slaboratory._uade.Army.TID));
				contStr = UIDataUtil.getRepleaseStr(contStr, (_slaboratory._uade.Army.Lvl + 1));
				break;

			case UIDataUtil.DataType.Magic:
				nrLeftTime = _slaboratory._uade.SpellOne.UpgradeTimeH * 3600000L;
				contStr = UIDataUtil.getRepleaseStr(contStr, data.DTexts.getStrByTid(_slaboratory._uade.SpellOne.TID));
				contStr = UIDataUtil.getRepleaseStr(contStr, (_slaboratory._uade.SpellOne.Lvl + 1));
				break;
			}
			needTime = nrLeftTime - allTimeBet;
			finishNowCostDia = (int)(UIDataUtil.getDiamondsCostByTime(needTime));
			timeStr = UIDataUtil.getTimeStrMS(needTime, true);
			finishLab.text = finishNowCostDia + string.Empty;
		}
		// The icon and title change only when flagged, while the level text and the time are
		// rewritten on every call.
		if (isChangeOnce) {
			UIDataUtil.setUIImgAutoScale(topWtSpr, iocnStr, 0, 0);
			title.text = titStr;
			isChangeOnce = false;
		}
		lab_2.text = contStr;
		lab_4.text = timeStr;
	}
	
	private void clickTopBtnToFinishResearch()
	{
		bool isEnough = UIDataUtil.isEnoughResourse("Diamonds", finishNowCostDia);
		if (isEnough) {
			// Diamonds are deducted and the server is told only if the local finish succeeds.
			bool isFinish = _slaboratory._uade.fastFinishUpgradeArmy();
			if (isFinish) {
				UIDataUtil.getResAfterReCount("Diamonds", -finishNowCostDia);
				Net.Client().upgradeLvlFinishNow(finishNowCostDia);
				isChangeOnce = true;
				refreshAllView();
				TaklingData.self.OnPurchase("花费宝石立即完成研究", 1, finishNowCostDia);
			}
		} else {
			// Without enough diamonds, the screen closes with isReShowMainBot cleared and the
			// buy-diamonds alert opens.
			isReShowMainBot = false;
			clickCloseView();
			UIDataUtil.costMoneyBuyDiaAlertView(uide);
		}
	}
	
	private void initBotView()
	{
		UIGrid grid = researchGrid.GetComponent<UIGrid>();
		int sumLvlBid = StorageStruct.my.getBarrackMaxLvlBid();
		System.Collections.ArrayList canMake = StorageStruct.my.getBarrckCanTrain(sumLvlBid);
		System.Collections.ArrayList canNotMake = StorageStruct.my.getBarrckCanNotTrain(sumLvlBid);
		// readyLong is the running index where each appended group starts: trainable troops,
		// untrainable troops, makeable spells, then unmakeable spells, all in one grid.
		int readyLong = 0;

		resetList(grid, prefableTroop, canMake, typeof(CellTroopResearch), researchArmy);
		readyLong = canMake.Count;
		appendList(grid, prefableTroop, canNotMake, typeof(CellTroopResearch), readyLong, researchArmy);
		readyLong += canNotMake.Count;
		
		System.Collections.ArrayList canMakeSpell = StorageStruct.my.getCanMakeSpell();
		System.Collections.ArrayList canNotMakeSpell = StorageStruct.my.getCanNotMakeSpell();
		appendList(grid, prefableTroop, canMakeSpell, typeof(CellTroopResearch), readyLong, researchSpell);
		readyLong += canMakeSpell.Count;
		appendList(grid, prefableTroop, canNotMakeSpell, typeof(CellTroopResearch), readyLong, researchSpell);
	}
	
	private void researchArmy(UnityEngine.GameObject obj, object o)
	{
		CellTroopResearch ctr = obj.GetComponent<CellTroopResearch>();
		ctr.uade.Army = (Database.Character)o;
		// isMakingNotUp is set false for every cell in this grid.
		ctr.uade.isMakingNotUp = false;
		ctr.initView(clickArmyToUpView);
	}
	
	private void clickArmyToUpView(object o)
	{
		// The clicked cell's entity becomes the screen's uade, which the info panel and
		// exceFunClickBtnUp then use.
		uade = (UIArmsDataEntity)o;
		charateInfoView();
	}
	
	private void clickBackTo()
	{
		setArmyInfoState(false);
		setSpellInfoState(false);
	}
	
	private void researchSpell(UnityEngine.GameObject obj, object o)
	{
		CellTroopResearch ctr = obj.GetComponent<CellTroopResearch>();
		ctr.uade.SpellOne = (Database.Spell)o;
		ctr.uade.isMakingNotUp = false;
		ctr.initView(clickSpellToUpView);
	}
	
	private void clickSpellToUpView(object o)
	{
		uade = (UIArmsDataEntity)o;
		spellInfo(o);
	}
	
	private void setArmyInfoState(bool bo)
	{
		title.gameObject.SetActive(!bo);
		backBtnObj.SetActive(bo);
		if (armyInfoObj != null) {
			armyInfoObj.SetActive(bo);
		}
	}
	
	private void charateInfoView()
	{
		// The panel opens only when a next level exists to show.
		if (uade != null && uade.Army != null && uade.nextArmy != null) {
			setArmyInfoState(true);
			UnityEngine.Vector3 V1 = new UnityEngine.Vector3(0, -35, -30);
			armyInfoObj = UICCharacter.preInitOneClanView(boxWrapObj, prefableUIC, uade, V1, true, exceFunClickBtnUp);
		}
	}
	
	private void setSpellInfoState(bool bo)
	{
		title.gameObject.SetActive(!bo);
		backBtnObj.SetActive(bo);
		if (spellInfoObj != null) {
			spellInfoObj.SetActive(bo);
		}
	}
	
	private void spellInfo(object o)
	{
		if (uade != null && uade.SpellOne != null && uade.nextSpell != null) {
			setSpellInfoState(true);
			UnityEngine.Vector3 V1 = new UnityEngine.Vector3(0, -35, -30);
			spellInfoObj = UICSpellInfo.preInitOneClanView(boxWrapObj, prefableUICSpell, uade, V1, true, exceFunClickBtnUp);
		}
	}
	
	private void exceFunClickBtnUp(object o)
	{
		bool isCanLevelUp = true;
		// When the upgrade cannot start, a busy lab gets a red notice; otherwise costDiaBuyResView
		// is shown with upgradingArmyOk as its continuation.
		isCanLevelUp = uade.isCanUpgrade();
		if (!isCanLevelUp) {
			if (!UIDataUtil.isEnoughOrderForLab()) {
				UIDataUtil.noticeInfo("TID_POPUP_UPGRADE_4", UnityEngine.Color.red);
			} else {
				uade.costDiaBuyResView(upgradingArmyOk);
			}
		} else {
			upgradingArmyOk(null);
		}
	}
	
	private void upgradingArmyOk(object o)
	{
		// Forcing isChangeOnce makes the refresh redraw the grid and the static top view.
		isChangeOnce = true;
		refreshAllView(o);
	}
}
