using System.Collections;
using UnityEngine;

/// <summary>
/// Troop training in one barracks (uide), the troop twin of UICreateSpell: the queue on top
/// (CellTrainingArmy), the troops this barracks can train in the middle (CellBarrackArmy), the
/// army camp room at the bottom. The barracks timer refreshes the panel each second while shown.
/// </summary>
public class UIBarrackTrain : UIPBase
{
	public static UIBarrackTrain self;
	public UIBarrackTrain()
	{
		self = this;
	}

	//top
	public GameObject topObj;
	public GameObject finishBtn;
	public GameObject trainTopGrid;
	public GameObject prefableTraining;
	public UILabel totalTime;
	public UILabel totalTimeVal;
	public UILabel finishTrain;
	public UILabel finishBtnLab;
	//mid
	public GameObject createGrid;
	public GameObject prefableCreate;
	public UILabel creatTit;
	public GameObject btnBack;
	public GameObject prefableUIC;
	//bot
	public UILabel botMS;
	public UILabel full1Lbl;
	public UILabel full2Lbl;
	public UISlicedSprite botSSpr;
	public GameObject closeBtnObj;

	private SBarrack _sbarrack;
	private int finishTrainNowInt;
	private CellTrainingArmy firstTrainingArmy;
	private GameObject armyInfo;

	public override void initSelfView()
	{
		base.initSelfView();
		if (uide == null || !(uide.sfObject is SBarrack)) {
			clickCloseView();
			return;
		}
		_sbarrack = (SBarrack)uide.sfObject;
		if (_sbarrack._uade == null) {
			_sbarrack.initLocalData();
		}
		uade = _sbarrack._uade;
		if (uade.StCF == null) {
			clickCloseView();
			return;
		}
		_sbarrack.isShowSBarUI = true;
		_sbarrack.execUIFun = refreshTrainView;
		setArmyInfoState(false);
		finishTrainNowInt = 0;
		midView();
		refreshTrainView();
		setGuideArrow();
	}

	public override void operateWhenCloseView()
	{
		base.operateWhenCloseView();
		setArmyInfoState(false);
		if (_sbarrack != null) {
			_sbarrack.isShowSBarUI = false;
		}
		setGuideArrow();
	}

	public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
	{
		base.handleNetwork(netData);
		switch (netData.interfaceName) {
		case "fastFinishTrainArmy":
			if (_sbarrack != null) {
				refreshTrainView();
			}
			break;
		}
	}

	private void setGuideArrow()
	{
		if (UIPGuide.self.isGuide()) {
			UIPGuide.self.setNextArrow();
		}
	}

	/// <summary>
	/// Each second from the barracks timer, and after every change.
	/// </summary>
	private void refreshTrainView(object o = null)
	{
		if (!_sbarrack.isHasTimer) {
			_sbarrack.initTrainingCharateInvoke(refreshTrainView, o);
		}
		refreshMidView();
		botView();
		topView();
	}

	private int queuedSpace()
	{
		return StorageStruct.my.getTrainingArmySpaceByStcf(uade.StCF);
	}

	//top
	private void topView()
	{
		creatTit.text = data.DTexts.getStrByTid("TID_BUTTON_TRAIN") + " " + queuedSpace() + "/" + uide.bEntity.UnitProduction;
		firstTrainingArmy = null;
		if (uade.StCF.items.Count == 0) {
			topObj.SetActive(false);
			return;
		}
		topObj.SetActive(true);
		finishTrain.text = data.DTexts.getStrByTid("TID_FINISH_TRAINING");
		totalTime.text = data.DTexts.getStrByTid("TID_TOTAL_TRAINING_TIME");
		// Every queued unit's time, less what the head has already run.
		long trainTimes = 0;
		foreach (StCharacterFactoryItem item in uade.StCF.items) {
			Database.Character c = StorageStruct.my.getChaByGid(item.characterGid);
			trainTimes += uade.productArmyEffectByGod(c.TrainingTime * 1000L / uide.getSpeedMultiple()) * item.num;
		}
		trainTimes -= Toolkit.DateEx.newDateLong(false) - uade.StCF.cooldown;
		totalTimeVal.text = UIDataUtil.getTimeStrMS(trainTimes, false);
		finishTrainNowInt = (int)UIDataUtil.getDiamondsCostByTime(trainTimes);
		finishBtnLab.text = finishTrainNowInt + string.Empty;
		resetList(trainTopGrid.GetComponent<UIGrid>(), prefableTraining, uade.StCF.items, typeof(CellTrainingArmy), trainingArmyView);
		if (firstTrainingArmy != null) {
			firstTrainingArmy.changeTime();
		}
	}

	/// <summary>
	/// Only the head shows its time, and only while the army camps have room for it.
	/// </summary>
	private void trainingArmyView(GameObject obj, object o)
	{
		CellTrainingArmy ct = obj.GetComponent<CellTrainingArmy>();
		StCharacterFactoryItem item = (StCharacterFactoryItem)o;
		ct.uide = uide;
		ct.uade.StCF = uade.StCF;
		ct.uade.curStCFItem = item;
		ct.begTime = uade.StCF.cooldown;
		bool isHead = item == (StCharacterFactoryItem)uade.StCF.items[0];
		if (isHead) {
			firstTrainingArmy = ct;
			isHead = StorageStruct.my.getTroopHouseAllSpace() >= StorageStruct.my.getOwnCharacetersSpace() + ct.uade.Army.HousingSpace;
		}
		ct.initView(isHead, clickCancelTrainingArmy);
	}

	private void clickCancelTrainingArmy(object o)
	{
		((UIArmsDataEntity)o).clickReduceArmy(refreshTrainView);
	}

	/// <summary>
	/// Finishes the whole queue for gems; the troops go to the army camps as they finish.
	/// </summary>
	private void clickTrainTopFinishBtn()
	{
		if (UIDataUtil.isEnoughResourse("Diamonds", finishTrainNowInt)) {
			if (uade.fastTrainArmys(_sbarrack.finishedTrainCharate)) {
				int left = UIDataUtil.getResAfterReCount("Diamonds", -finishTrainNowInt);
				Net.Client().fastBuildCharacter(uade.StCF.userBuildingId, finishTrainNowInt, left);
				refreshTrainView();
			}
			setGuideArrow();
		} else {
			isReShowMainBot = false;
			clickCloseView();
			UIDataUtil.costMoneyBuyDiaAlertView(uide);
		}
	}

	//mid
	/// <summary>
	/// The cell of the troop with this Character ID (the guide points at it), or null.
	/// </summary>
	public GameObject getChildObjectInMid(int id)
	{
		foreach (Transform tran in createGrid.transform) {
			CellBarrackArmy ca = tran.GetComponent<CellBarrackArmy>();
			if (tran.gameObject.activeSelf && ca != null && ca.uade.Army != null && ca.uade.Army.ID == id) {
				return tran.gameObject;
			}
		}
		return null;
	}

	private void midView()
	{
		int bid = uide.stbEnt.id;
		ArrayList canLst = StorageStruct.my.getBarrckCanTrain(bid);
		ArrayList notLst = StorageStruct.my.getBarrckCanNotTrain(bid);
		UIGrid grid = createGrid.GetComponent<UIGrid>();
		resetList(grid, prefableCreate, canLst, typeof(CellBarrackArmy), canTrainView);
		appendList(grid, prefableCreate, notLst, typeof(CellBarrackArmy), canLst.Count, notTrainView);
	}

	/// <summary>
	/// Redraws only the cells whose state changed: 2 when the troop fits the queue and can be paid.
	/// </summary>
	private void refreshMidView()
	{
		int free = uide.bEntity.UnitProduction - queuedSpace();
		foreach (Transform tran in createGrid.transform) {
			CellBarrackArmy cell = tran.GetComponent<CellBarrackArmy>();
			if (cell == null || cell.curViewType == 1 || cell.uade.Army == null) {
				continue;
			}
			bool isOk = cell.uade.Army.HousingSpace <= free && UIDataUtil.isEnoughResourse(cell.uade.Army.TrainingResource, cell.uade.Army.TrainingCost);
			if (cell.isEnough != isOk) {
				cell.curViewType = isOk ? 2 : 3;
				cell.refreshView();
				cell.isEnough = isOk;
			}
		}
	}

	private void canTrainView(GameObject obj, object o)
	{
		CellBarrackArmy cb = obj.GetComponent<CellBarrackArmy>();
		cb.uade.Army = (Database.Character)o;
		cb.uade.StCF = uade.StCF;
		cb.initView(uide.bEntity.UnitProduction > queuedSpace() ? 2 : 3, clickTrainArmy, armyInfoView);
	}

	private void notTrainView(GameObject obj, object o)
	{
		CellBarrackArmy cb = obj.GetComponent<CellBarrackArmy>();
		cb.uade.Army = (Database.Character)o;
		cb.initView(1, clickNotTrainArmy, armyInfoView);
	}

	/// <summary>
	/// Adds one troop to the queue; short of resources, the gem dialog pays the rest.
	/// </summary>
	private void clickTrainArmy(object o)
	{
		CellBarrackArmy cb = (CellBarrackArmy)o;
		if (queuedSpace() + cb.uade.Army.HousingSpace > uide.bEntity.UnitProduction) {
			UIDataUtil.noticeInfo("TID_TRAIN_ALL_HOUSINGS_FULL", Color.red);
			return;
		}
		if (UIDataUtil.isEnoughResourse(cb.uade.Army.TrainingResource, cb.uade.Army.TrainingCost)) {
			// The request carries the queue start, so it goes after the local change sets it.
			if (cb.uade.trainingNewArmyChangeLocal(1)) {
				cb.uade.sendRequstWhenTrainingNewArmys(1, false);
				refreshTrainView();
			}
		} else {
			UIDataUtil.costDiaBuyResView(cb.uade, refreshTrainView);
		}
		setGuideArrow();
	}

	private void clickNotTrainArmy(object o)
	{
		CellBarrackArmy cb = (CellBarrackArmy)o;
		string msg = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_REQUIRED_BARRACK_LEVEL"), cb.uade.Army.BarrackLevel);
		SCfg.self.hudtxt.Add(msg, Color.red, 1f);
	}

	//bot
	private void botView()
	{
		int own = StorageStruct.my.getOwnCharacetersSpace();
		int all = StorageStruct.my.getTroopHouseAllSpace();
		bool isFull = own >= all;
		botMS.gameObject.SetActive(!isFull);
		full1Lbl.gameObject.SetActive(isFull);
		full2Lbl.gameObject.SetActive(isFull);
		if (isFull) {
			full1Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL");
			full2Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL_INFO");
			botSSpr.color = Color.red;
		} else {
			botMS.text = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_UNIT_STORAGE_CAPACITY_ALL"), own + "/" + all);
			botSSpr.color = Utl.newColor(150, 195, 214);
		}
	}

	//info
	private void setArmyInfoState(bool bo)
	{
		creatTit.gameObject.SetActive(!bo);
		btnBack.SetActive(bo);
		if (armyInfo != null) {
			armyInfo.SetActive(bo);
		}
	}

	private void armyInfoView(object o)
	{
		setArmyInfoState(true);
		armyInfo = UICCharacter.preInitOneClanView(boxWrapObj, prefableUIC, (UIArmsDataEntity)o, new Vector3(0, -35, -30), false);
	}

	private void clickBackTo()
	{
		setArmyInfoState(false);
	}
}
