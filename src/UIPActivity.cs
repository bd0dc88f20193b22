/*
 * Activity panel. initSelfView lists StorageStruct.my.activitys on the left, preselecting the
 * first entry, and builds the right side for the selected cell. The right side shows either the
 * default text-and-reward area or a dedicated sub-view (turntable, invite code, level reward, orc
 * attack, lost caravan) placed under boxWrapObj and cached in fields. right_view_state hides all
 * of them before each switch. Claiming a reward either sends an activation code and waits for
 * onActivationCode in handleNetwork, or reports completion directly. Both paths end in
 * changeActivityState, which marks the activity complete and grants the resource.
 */
using System;
using UnityEngine;
using Database;
using CocService;

public class UIPActivity : UIPBase {
	#region singleton
	public static UIPActivity self;
	#endregion singleton
	public GameObject tableObj;
	public GameObject prefableActivityObj;
	public GameObject btnRewardObj;
	public GameObject prefableExpRes;
	public GameObject defaultRightObj;
	public UILabel titLab;
	public UILabel btnRewardLab;
	public UILabel rtTitLab ;
	public UILabel rtConteLab;
	public UIInput atInp;//激活码输入框
	
	/// <summary>
	/// Cell whose activity drives the right side; null before the list is built and until a cell
	/// matching the first activity is set.
	/// </summary>
	private CellActivity curChooseActivity;
	public GameObject OrcaPrefab;
	public GameObject TurntablePrefab;
	public GameObject LevelRewardPrefab;
	public GameObject InviteCodePrefab; 
	
	/// <summary>
	/// Sub-views kept for reuse; each stays null until its activity type is first opened.
	/// </summary>
	private GameObject orcaObj;
	private GameObject _turntableObj;
	private GameObject _levelReward;
	private GameObject inviteCode;
	private GameObject lostCaravan;
	public UIPActivity() {
		self = this;
	}
	public override void handleNetwork(NAbsPanel.OnNetWorkData netData) {
		base.handleNetwork(netData);
		switch(netData.interfaceName) {
		case "onActivationCode":
			UIPRequestLoading.self.closeRLoadView();
			// Codes 0 and 1 both count as accepted and grant the reward; any other code only
			// closes the loading view, after -2 and -3 show their notices.
			switch(netData.succ) {
			case 0:
			case 1:
				changeActivityState();
				break;
			case -2:
				UIDataUtil.noticeInfo("TID_jihuowuxiao",Color.red); //激活码无效
				break;
			case -3:
				UIDataUtil.noticeInfo("TID_jihuomayiyong",Color.red); //激活码被使用过
				break;
			}
			break;
		case "onTurntable":
			if (netData.succ >= 0) {
				// On success obj carries the winning slot index, which is passed on only if the
				// turntable view exists.
				int giftIndex = (int)netData.obj;
				if(_turntableObj != null) {
					_turntableObj.GetComponent<UICActiveTurntable>().onTurntable(giftIndex);
				}
			} else if(netData.succ == -2){
			}
			break;
		case "onBeginEvpAttack":
			UIPRequestLoading.self.closeRLoadView();
			if(lostCaravan != null) { //损失的商队
				// Reloads the caravan's army data once the server answers the attack start.
				UICLostCaravan yy = lostCaravan.GetComponent<UICLostCaravan>();
				yy.initLostArmyData();
			}
			break;
		}
	}
	public override void initSelfView() {
		base.initSelfView();
		titLab.text = data.DTexts.getStrByTid("TID_huodong");
		// Cleared first so cellActivityView can point it at the cell holding the first activity
		// while the list is rebuilt.
		curChooseActivity = null;
		initLeftView();
		initRightView();
	}
	private void initLeftView() {
		UITable uiTable = tableObj.GetComponent<UITable>();
		// cellActivityView is passed as the per-cell callback that binds each activity and sets
		// the initial selection.
		UIScrollList.reListForTable(uiTable,prefableActivityObj,StorageStruct.my.activitys,typeof(CellActivity),new InitCellCallDelegate(cellActivityView));
	}
	private void cellActivityView(GameObject obj,object o) {
		CellActivity cell = obj.GetComponent<CellActivity>();
		cell.activity = (StActivity)o;
		// Reference comparison with element 0 makes the first activity the initial selection.
		StActivity firstData = (StActivity)StorageStruct.my.activitys[0];
		if(cell.activity == firstData) {
			curChooseActivity = cell;
			cell.isChoosed = true;
		} else {
			cell.isChoosed = false;
		}
		cell.initCellView(clickChooseActivity);
	}
	/// <summary>
	/// Selects the clicked cell. The right side is rebuilt only if a different cell was selected
	/// before, so clicking the current cell, or clicking while nothing was selected, leaves it as
	/// is.
	/// </summary>
	private void clickChooseActivity(System.Object o) {
		bool isRight = false;
		CellActivity cellAct = (CellActivity)o;
		// Toggles only an unselected cell, so a repeated click never deselects it.
		if(!cellAct.isChoosed) {
			cellAct.changeChooseState();
		}
		if(curChooseActivity != null && curChooseActivity != cellAct) {
			curChooseActivity.changeChooseState();
			isRight = true;
		}
		curChooseActivity = cellAct;
		if(isRight) {
			initRightView();
		}
	}
	private void initRightView() {
		// Every sub-view is hidden and the default area shown before the view for the selected
		// type is turned on.
		right_view_state();
		// With no selection only the default area is shown, and it is left unfilled.
		if(curChooseActivity != null) {
			int type = curChooseActivity.activity.getHD().Type;
			switch(type) {
			case Huodong.TP_11_TURNTABLE: //转盘
				right_turn_view();
				break;
			case Huodong.TP_12_INVITE_CODE: //激活码
				right_invite_view();
				break;
			case Huodong.TP_13_LEVEL_REWARD: //升级
				right_level_view();
				break;
			case Huodong.TP_14_CREATE_ORC: //兽人攻击
				right_orca_view();
				break;
			case Huodong.TP_21_LOST_CARAVAN:
				right_lostcaravan_view();
				break;
			default:
				right_default_view();
				break;
			}
		}
	}
	private void right_view_state() {
		defaultRightObj.SetActive(true);
		if(_turntableObj != null) {
			_turntableObj.SetActive(false);
		}
		if(orcaObj != null) {
			orcaObj.SetActive(false);
		}
		if(lostCaravan != null) {
			lostCaravan.SetActive(false);
		}
		if(_levelReward != null) {
			_levelReward.SetActive(false);
		}
		if(inviteCode != null) {
			inviteCode.SetActive(false);
		}
	}
	private void right_default_view() {
		btnRewardLab.text = data.DTexts.getStrByTid("TID_lingqujiangli");
		// Button and code input start hidden and are turned on below only when the activity needs
		// them.
		btnRewardObj.SetActive(false);
		atInp.gameObject.SetActive(false);
		Huodong curHd = curChooseActivity.activity.getHD();
		rtTitLab.text = data.DTexts.getStrByTid(curHd.TID);
		
		string contStr = data.DTexts.getStrByTid(curHd.Texts);
		// The placeholders begin_time, end_time, COST and CURR in the activity text are filled
		// from the schedule and the activity's day and sub values.
		Toolkit.NewMap map = new Toolkit.NewMap();
		map.Add("begin_time",curHd.Starttime);
		map.Add("end_time",curHd.Closettime);
		map.Add("COST",curChooseActivity.activity.day);
		map.Add("CURR",curChooseActivity.activity.sub);
		contStr = Toolkit.PStr.begin(string.Empty).a(contStr,map).end(string.Empty);
		// remainCount is appended only for activity ID_2, and only when it is zero or more.
		if(curChooseActivity.activity.remainCount >= 0 && curChooseActivity.activity.activityId == Huodong.ID_2) {
			contStr += curChooseActivity.activity.remainCount;
		}
		rtConteLab.text = contStr;
		// The button shows for the two invite-code types, or for draw type DRAW_1 once canComplete
		// is set, and never after completion.
		bool isShow = (curHd.Type == Huodong.TP_7_INVITE_CODE_NOT_USED || curHd.Type == Huodong.TP_8_INVITE_CODE_USED || (curHd.Draw == Huodong.DRAW_1 && curChooseActivity.activity.canComplete)) && !curChooseActivity.activity.complete;
		btnRewardObj.SetActive(isShow);
		if(curHd.Type == Huodong.TP_7_INVITE_CODE_NOT_USED || curHd.Type == Huodong.TP_8_INVITE_CODE_USED) {
			atInp.gameObject.SetActive(true);
		}
	}
	private void clickBtnReward() {
		if(curChooseActivity != null && curChooseActivity.activity != null) {
			Huodong curHd = curChooseActivity.activity.getHD();
			switch(curHd.Type) {
			case Huodong.TP_7_INVITE_CODE_NOT_USED:
			case Huodong.TP_8_INVITE_CODE_USED:
				string actStr = atInp.text.Trim();
				// Only a 10-character trimmed code is sent; any other length shows the
				// invalid-code notice without a request.
				if(actStr.Length == 10) { //格式正确
					// The loading view opened here is closed in handleNetwork on onActivationCode.
					UIPRequestLoading.self.initLoadingView();
					Net.Client().activationCode(curChooseActivity.activity.id,actStr);
				} else { //激活码无效
					UIDataUtil.noticeInfo("TID_jihuowuxiao",Color.red);
				}
				break;
			default:
				// Other types are completed locally right after the request, without waiting for a
				// reply.
				Net.Client().completeActivity(curChooseActivity.activity.id);
				changeActivityState();
				break;
			}
		}
	}
	public void changeActivityState() {
		if(curChooseActivity == null) {
			return;
		}
		// Marked complete before granting, so a later render of the default view keeps the button
		// hidden.
		curChooseActivity.activity.complete = true;
		btnRewardObj.SetActive(false);
		Huodong curHd = curChooseActivity.activity.getHD();
		switch(curHd.Type) {
		// The unused-invite-code type fills gold and elixir to their maximums instead of granting
		// Resource and Cost.
		case Huodong.TP_7_INVITE_CODE_NOT_USED:
			UIDataUtil.changeResAndResetAllocation("Gold",StorageStruct.my.getMaxGold());
			UIDataUtil.changeResAndResetAllocation("Elixir",StorageStruct.my.getMaxElixir());
			break;
		default:
			UIDataUtil.changeResAndResetAllocation(curHd.Resource,curHd.Cost);
			// The effect starts 100 units above the reward button, at z -50.
			Vector3 effPos = btnRewardObj.transform.localPosition;
			effPos.y += 100;
			effPos.z = -50;
			UICResExpEffect.preInitView(boxWrapObj,prefableExpRes,effPos,curHd.Resource,curHd.Cost,0);
			break;
		}
		// Diamond rewards report the Cost amount; other resources report a count of 1, with a
		// label naming the activity ID.
		if(curHd.Resource.Equals("Diamonds")) {
			TaklingData.self.OnReward(curHd.Cost,"获得活动id:"+curHd.ID+",的奖励");
		} else {
			TaklingData.self.OnReward(1,"获得活动id:"+curHd.ID);
		}
	}
	
	//右边兽人偷袭
	private void right_orca_view() {
		defaultRightObj.SetActive(false);
		// Created once under boxWrapObj at a fixed position, then reused on later selections.
		if(orcaObj == null) {
			orcaObj = NGUITools.AddChild(boxWrapObj,OrcaPrefab);
			orcaObj.transform.localPosition = new Vector3(150,-30,-5); //固定摆在这个位置
		}
		orcaObj.SetActive(true);
		UIAOrcsAttack orcaSpt = orcaObj.GetComponent<UIAOrcsAttack>();
		orcaSpt.ShowOrcsAttack(curChooseActivity.activity);
	}
	//右边升级
	private void right_level_view() {
		defaultRightObj.SetActive(false);
		Vector3 pos = new Vector3(53,-30,-5);
		// The level-reward view is returned anew on each selection and replaces the cached
		// reference.
		_levelReward = UICLevelReward.preInitActiveLevelReward(boxWrapObj,LevelRewardPrefab,curChooseActivity.activity,pos);
	}
	//右边激活码
	private void right_invite_view() {
		defaultRightObj.SetActive(false);
		if(inviteCode == null) {
			inviteCode = NGUITools.AddChild(boxWrapObj,InviteCodePrefab);
			inviteCode.transform.localPosition = new Vector3(150, 0, -5);
		}
		inviteCode.SetActive(true);
		UIAInviteCode inviteCodeSpt = inviteCode.GetComponent<UIAInviteCode>();
		inviteCodeSpt.ShowInviteCoude(curChooseActivity.activity);
	}
	//右边转盘
	private void right_turn_view() {
		defaultRightObj.SetActive(false);
		Vector3 pos = new Vector3(164,0,-5);
		// The turntable reference is replaced on each selection; handleNetwork forwards spin
		// results to it.
		_turntableObj = UICActiveTurntable.preInitActiveTurntableView(boxWrapObj,TurntablePrefab,curChooseActivity.activity,pos);
	}

	//损失的商队
	private void right_lostcaravan_view() {
		defaultRightObj.SetActive(false);
		Vector3 pos = new Vector3(155,-30,-5);
		// The caravan reference is replaced on each selection; handleNetwork reloads its data on
		// onBeginEvpAttack.
		lostCaravan = UICLostCaravan.preInitHDView(boxWrapObj,curChooseActivity.activity,pos);
	}
}
