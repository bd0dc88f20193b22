/*
 * Shared modal dialog. Callers set viewType, then call an initView overload that stores the title,
 * the content, the diamond cost and the OK/cancel callbacks, and shows the panel; the shorter
 * overloads force the Alert type. Title and content are looked up in DTexts when they start with
 * TID_. initSelfView then lays out the buttons and turns on one of six content areas for the type.
 * Every close path resets viewType to Alert, and setting viewType clears uide and uade, so the
 * type must be set before any building context each time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CocService;
using Toolkit;
using Database;

public class UIPAlert : UIPBase {
	#region singleton
	public static UIPAlert self;
	public UIPAlert() {
		self = this;
	}
	#endregion singleton
	private string viewTit = string.Empty;
	private string viewCont = string.Empty;
	private AlertViewType _viewType;
	public AlertViewType viewType {
		get {
			return _viewType;
		}
		// Assigning a type drops uide and uade, so any building context has to be set after the
		// type.
		set {
			_viewType = value;
			uide = null;
			uade = null;
		}
	}
	private int _costDia;
	public int costDia {
		get {
			return _costDia;
		}
		set {
			_costDia = value;
		}
	}
	private CallbackWithParam _exceUIFun;
	public CallbackWithParam exceUIFun { //绕开uide需要查找的数据源,不需要修改数据或不修改基地数据时直接调用
		get {
			return _exceUIFun;
		}
		set {
			_exceUIFun = value;
		}
	}

	private object _paramUIO;
	public object paramUIO { //参数
		get {
			return _paramUIO;
		}
		set {
			_paramUIO = value;
		}
	}
	private int btn_num_val = 2; //这1表示只显示确定按钮 这2表示完全显示
	public GameObject alertViewObj;
	public GameObject costDiaObj;
	public GameObject diaNotEnoughObj;
	public GameObject alertBtnOkObj;
	public GameObject alertBtnCancelObj;
	public GameObject clanMailObj; //联盟邮件
	public UICamera selfViewInCamera;
	public UILabel titlLab;
	public UILabel conLab;
	public UILabel btnCancelLab;
	public UILabel btnSureLab;
	
	public UILabel costTitLab;
	public UILabel cosConLab;
	public UILabel costDiaValLab;
	
	public UILabel diaTitLab; //钻石不足区域
	public UILabel diaConLab;
	public UILabel diaBtnLab;
	
	public UILabel cmTitLab;
	public UILabel cmBtnLab;
	public UIInput cmContInp;
	
	public GameObject chooseUserObj; //选择用户窗口
	public UIPopupList channelPlist;
	public UIPopupList userPlist;
	
	private CallbackWithParam callBack_OK;
	private CallbackWithParam callBack_Cancel;
	private object obj_OK;
	private object obj_Cancel;
	bool isTwoBtn = true;
	/// <summary>
	/// Random user key made once and reused when no user is picked in the chooser.
	/// </summary>
	private string curUserStr = string.Empty;
	
	public GameObject asaObj; //指定主动攻击窗口
	public UILabel asaTitLab;
	public UILabel asaMSLab;
	public UILabel asaBtnLab;
	public UILabel asaNoneMSLab;
	public UIInput inp_asa_name;
	public GameObject noneTargetObj;
	public GameObject prefableOneTarget;
	public UITable asaTargetTable;
	
	public override void initSelfView() {
		base.initSelfView();
		initViewPos(btn_num_val);
		exceInitView();
	}
	private void OnClick() {}
	private void initViewPos(int btnNumVal = 2) {
		// Blocks scene clicks while the dialog is open.
		GLVar.isCanClickScene = false;
		isReShowMainBot = true;
		Vector3 okBtnVec3 = Vector3.zero;
		okBtnVec3.y = -104;
		okBtnVec3.z = -1;
		alertBtnOkObj.SetActive(true);
		// With two buttons OK moves to x 150 beside Cancel; with one it stays at x 0, and a value
		// of 0 hides both.
		if(btnNumVal == 2) {
			okBtnVec3.x = 150;
		}
		alertBtnOkObj.transform.localPosition = okBtnVec3;
		
		bool isTwo = (btnNumVal >= 2);
		alertBtnCancelObj.SetActive(isTwo);
		
		bool isOne = (btnNumVal >= 1);
		alertBtnOkObj.SetActive(isOne);
	}
	public void initView(string content,CallbackWithParam sureBack = null,object sureObj = null) {
		// Content-only form: no title, and costD -1 gives a single OK button.
		initView(string.Empty,content,sureBack,sureObj,-1);
	}
	public void initView(string title,string content,CallbackWithParam sureBack,object sureObj,int costD = -1) { //costD表示花费几钻
		UIMainBotAnchor.self.hideBottomObj();
		// Forces the plain alert type; this overload never passes a cancel callback.
		viewType = AlertViewType.Alert;
		initView(title,content,sureBack,sureObj,null,null,costD); //下面两个参数去调用方法的时候定义
	}
	/// <summary>
	/// Stores everything initSelfView later reads; it does not set viewType, so callers choose the
	/// type first. Any exception, such as from a null title, is swallowed and the panel is not
	/// shown.
	/// </summary>
	public void initView(string title,string content,CallbackWithParam sureBack,object sureObj,CallbackWithParam cancelBack,object cancelObj = null,int costD = 0) { //costD表示花费几钻
		try {
			viewTit = title;
			// Only a TID_ at the very start marks a text id; other strings are shown as given.
			if(title.IndexOf("TID_") == 0) {
				viewTit = data.DTexts.getStrByTid(title);
			}
			viewCont = content;
			if(content.IndexOf("TID_") == 0) {
				viewCont = data.DTexts.getStrByTid(content);
			}
			costDia = costD;
			callBack_OK = sureBack;
			obj_OK = sureObj;
			callBack_Cancel = cancelBack;
			obj_Cancel = cancelObj;
			// e.g. -6 gives no buttons, -1 an OK-only dialog, and 0 or any diamond price both
			// buttons.
			if(costD < -5) {
				btn_num_val = 0;
			} else if(costD < 0) {
				btn_num_val = 1;
			} else {
				btn_num_val = 2;
			}
			NPanelManager.showPanel(self);
		} catch(Exception) {}
	}
	private void exceInitView() {
		// All content areas are turned off first so only the one for viewType is shown.
		initState();
		switch(viewType) {
		case AlertViewType.DiaNotEnough:
			initDiaNotEnoughView();
			break;
		case AlertViewType.CostDiaBuy:
			initCostDiaBuyResView();
			break;
		case AlertViewType.ClanMail: //发送系统联盟邮件
			initClanMailView();
			break;
		case AlertViewType.ChooseUser: //选择游戏用户
			initChooseUserView();
			break;
		case AlertViewType.AssignSearchArmy:
			AssignSearchArmyView();
			break;
		default:
			initAlertView();
			break;
		}
	}
	/// <summary>
	/// The IMM variants hide the panel directly on self instead of through NPanelManager; the
	/// NotReShowBot variants also skip re-showing the bottom bar.
	/// </summary>
	public void closeUIPAlertViewNotReShowBot() {
		viewType = AlertViewType.Alert;
		isReShowMainBot = false;
		closeUIPAlertView();
	}
	public void closeUIPAlertViewNotReShowBotIMM() {
		viewType = AlertViewType.Alert;
		isReShowMainBot = false;
		closeUIPAlertViewIMM();
	}
	public void closeUIPAlertView() {
		NPanelManager.hidePanel(self);
		// The bottom bar returns for the building in uide only when one is set, isAddNewSFUnit is
		// false, and re-show was not turned off.
		if(uide != null && !uide.isAddNewSFUnit() && isReShowMainBot) {
			UIMainBotAnchor.self.preShowBotView(uide,true);
		}
		// Reset after hiding so the next caller starts from the plain alert type.
		viewType = AlertViewType.Alert;
	}
	public void closeUIPAlertViewIMM() {
		self.hidePanel();
		if(uide != null && !uide.isAddNewSFUnit() && isReShowMainBot) {
			UIMainBotAnchor.self.preShowBotView(uide,true);
		}
		viewType = AlertViewType.Alert;
	}
	private void initState() {
		alertViewObj.SetActive(false);
		costDiaObj.SetActive(false);
		diaNotEnoughObj.SetActive(false);
		clanMailObj.SetActive(false);
		chooseUserObj.SetActive(false);
		asaObj.SetActive(false);
	}
	private void initAlertView() { //一般提示
		btnCancelLab.text = UIDataUtil.getCancelStr();
		btnSureLab.text = UIDataUtil.getOkayStr();
		titlLab.text = viewTit;
		conLab.text = viewCont;
		alertViewObj.SetActive(true);
		// Gives the content label a collider so it receives clicks.
		NGUITools.AddWidgetCollider(conLab.gameObject);
	}
	private void clickSureBtn() {
		if(callBack_OK != null) {
			callBack_OK(obj_OK);
		}
		// The callback runs before closing, because closing resets viewType and with it clears
		// uide.
		closeUIPAlertView();
	}
	// 取消按钮
	private void clickCancelBtn() {
		if(callBack_Cancel != null) {
			callBack_Cancel(obj_Cancel);
		}
		closeUIPAlertView();
	}
	//瞬间建筑速成和解除资源拘押
	private void initCostDiaBuyResView() {
		costTitLab.text = viewTit;
		cosConLab.text = viewCont;
		costDiaValLab.text = costDia + string.Empty;
		costDiaObj.SetActive(true);
	}
	/// <summary>
	/// Unlike the other buttons, this one does not close the dialog itself.
	/// </summary>
	private void clickCostDiaBuyResBtn() {
		if(callBack_OK != null) {
			callBack_OK(obj_OK);
		}
	}
	//钻石不足
	private void initDiaNotEnoughView() {
		diaTitLab.text = data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS_TITLE");
		diaConLab.text = data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS");
		diaBtnLab.text = data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS_BUTTON");
		diaNotEnoughObj.SetActive(true);
	}
	private void clickDiaNotEnoughView() {
		// Turned off so closing does not bring back the bottom bar while the shop opens.
		isReShowMainBot = false;
		if(callBack_OK != null) {
			callBack_OK(obj_OK);
		}
		// uide is saved first because closing resets viewType, whose setter clears uide.
		var curUide = uide;
		closeUIPAlertView();
		UIPShop.self.VW_Type = 2;
		UIPShop.self.uide = curUide;
		NPanelManager.showTopPanel(UIPShop.self,true,true);
	}
	//给游戏玩家发联盟系统邮件
	private void initClanMailView() {
		cmTitLab.text = data.DTexts.getStrByTid("TID_qunfayoujian");
		cmBtnLab.text = data.DTexts.getStrByTid("TID_BUTTON_SEND");
		cmContInp.label.text = string.Empty;
		clanMailObj.SetActive(true);
	}
	private void clickSendClanMailBtn() {
		string clanMailCont = cmContInp.text.Trim();
		// Empty or whitespace-only text sends nothing and keeps the dialog open.
		if(string.Empty.Equals(clanMailCont)) {
			return;
		}
		string title = data.DTexts.getStrByTid("TID_qunfayoujian");
		Net.Client().sendAllianceMail(title,clanMailCont);
		closeUIPAlertView();
	}

	//渠道人员选择
	private void initChooseUserView() {
		if(string.Empty.Equals(curUserStr)) {
			// The random numeric key is made only once and kept for later openings.
			curUserStr = NumEx.NextInt(100000,9999999) + string.Empty;
		}
		List<string> plistArr = new List<string>();
		plistArr.Add("none");
		plistArr.Add("mi");
		plistArr.Add("360");
		plistArr.Add("downjoy");
		plistArr.Add("91and");
		plistArr.Add("91ios");
		plistArr.Add("mumayi");
		channelPlist.items = plistArr;
		plistArr = new List<string>();
		plistArr.Add("0A1B2C3D4E01");
		plistArr.Add("0A1B2C3D4E02");
		plistArr.Add("0A1B2C3D4E03");
		// The empty entry lets the chooser fall back to the generated curUserStr.
		plistArr.Add(string.Empty);
		userPlist.items = plistArr;
		chooseUserObj.SetActive(true);
	}
	private void sureChooseUserBtn() {
		string channel = channelPlist.selection.Trim();
		string userKey = userPlist.selection.Trim();
		if(string.Empty.Equals(userKey)) {
			userKey = curUserStr;
		}
		// The OK callback receives a two-element array: channel, then user key.
		string[] _strs = {channel,userKey};
		if(callBack_OK != null) {
			callBack_OK(_strs);
		}
		closeUIPAlertView();
	}

	//指定进攻
	private void AssignSearchArmyView() {
		asaTitLab.text = data.DTexts.getStrByTid("TID_zhidinggongji");
		asaMSLab.text = data.DTexts.getStrByTid("TID_zhidinggongjishuoming");
		asaBtnLab.text = UIDataUtil.getOkayStr();
		asaNoneMSLab.text = data.DTexts.getStrByTid("TID_weifashengzhandou");
		asaObj.SetActive(true);
		// Registers the name input and this view's camera in the base panel's curInp fields.
		curInp = inp_asa_name;
		curInpInCamera = selfViewInCamera;
		ArrayList arr = StorageStruct.my.attackHistorys;
		// The target list is rebuilt only when attack history exists; otherwise the empty-state
		// object shows instead.
		bool isList = (arr != null && arr.Count > 0);
		if(isList) {
			UIScrollList.reListForTable(asaTargetTable,prefableOneTarget,arr,typeof(CellAssignTarget),new InitCellCallDelegate(cellAssignTargetView));
		}
		noneTargetObj.SetActive(!isList);
	}
	private void clickSureASABtn() {
		string PlayerName = inp_asa_name.text.Trim();
		// A blank name leaves the dialog open and calls nothing.
		if(PlayerName.Length < 1) {
			return;
		}
		if(callBack_OK != null) {
			callBack_OK(PlayerName);
		}
		closeUIPAlertView();
	}
	private void cellAssignTargetView(GameObject obj,object o) {
		CellAssignTarget cell = obj.GetComponent<CellAssignTarget>();
		NAttackHistory nah = (NAttackHistory)o;
		cell.initCellAssignTargetView(nah,clickCellAssignTarget);
	}
	private void clickCellAssignTarget(System.Object o) {
		// The cell hands back the player name as a string, which fills the input for confirmation.
		string targetUser = (string)o;
		inp_asa_name.text = targetUser;
	}
	public enum AlertViewType {
		Alert, 			//a不带按钮提示
		CostDiaBuy, 	//瞬建或解除拘押
		DiaNotEnough, 	//钻石不足
		ClanMail, 		//发送联盟系统邮件
		ChooseUser, //渠道指定的用户
		AssignSearchArmy//指定玩家进攻
	}
}
