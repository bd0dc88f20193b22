/*
 * Builds one clan feed cell in one of two layouts. Type 1 is a join request with accept and reject
 * buttons; any other type is a troop donation request with a fill bar and a donate button.
 * initCellChatView must run after joinRequest or stRT is set, because initView reads them. It
 * measures the content label's offset, places the bottom bar under the text, stretches the
 * background to the total height and refits the click collider. Button handlers confirm through
 * shared popups, call the network client, update local storage and then notify the caller through
 * the stored callbacks.
 */
using CocService;
using System;

public class CellClanNews : UIEventListener
{
	public UILabel lvlLab;
	public UILabel nameLab;
	public UILabel chatContLab;
	public UILabel sendTimeLab;
	public UILabel btn1Lab;
	public UILabel btn2Lab;
	public UILabel requestTroopLab;
	public UISlicedSprite bgSSpr;
	public UnityEngine.GameObject botObj;
	public UnityEngine.GameObject btn1Obj;
	public UnityEngine.GameObject btn2Obj;
	public UnityEngine.GameObject djBoxObj;
	public UISlider troopSSpr;
	public NChat curCN;
	public StJoinClanRequst joinRequest;
	public StClanEvent stCE;
	public StClanRequestTroop stRT;
	private long _creatTime = 0;
	private CallbackWithParam exceFunOnClick;
	private CallbackWithParam exceFunClickBtn1;
	private CallbackWithParam exceFunClickBtn2;
	/// <summary>
	/// Absolute vertical offset of the content label, captured in initCellChatView; both layouts
	/// start their height sum from it.
	/// </summary>
	private float localH = 0;
	private string rejectStr = string.Empty;
	private string acceptStr = string.Empty;
	private string donateStr = string.Empty;
	/// <summary>
	/// -1 until initCellChatView runs. resetBgBox and clickBtn1 test for 0, but initView sends 0 to
	/// the troop layout through default.
	/// </summary>
	private int _viewType = -1;
	public CellClanNews()
	{
	}
	
	/// <summary>
	/// Refits the background colour and collider each time the cell is shown again.
	/// </summary>
	private void OnEnable()
	{
		resetBgBox();
	}
	
	private void OnClick()
	{
		if (exceFunOnClick != null) {
			exceFunOnClick(this);
		}
	}
	
	public long createTime {
		get {
			return _creatTime;
		}
		set {
			_creatTime = value;
		}
	}
	
	public int viewType {
		get {
			return _viewType;
		}
		set {
			_viewType = value;
		}
	}

	public void initCellChatView(int type, CallbackWithParam exceFunWhenClick, CallbackWithParam exceFunWhenClickBtn1 = null, CallbackWithParam exceFunWhenClickBtn2 = null)
	{
		viewType = type;
		rejectStr = data.DTexts.getStrByTid("TID_BUTTON_REJECT");
		acceptStr = data.DTexts.getStrByTid("TID_BUTTON_ACCEPT");
		donateStr = data.DTexts.getStrByTid("TID_STREAM_DONATE_BUTTON");
		btn2Lab.text = rejectStr;
		// Measured before initView because both layouts add the label height to this base.
		localH = System.Math.Abs(chatContLab.transform.localPosition.y);

		initView();

		exceFunOnClick = exceFunWhenClick;
		exceFunClickBtn2 = exceFunWhenClickBtn2;
		exceFunClickBtn1 = exceFunWhenClickBtn1;
	}
	
	private void initView()
	{
		// Button 1's position and visibility are restored first, because the troop layout can hide
		// it and the same cell may be initialised again.
		btn1Obj.transform.localPosition = new UnityEngine.Vector3(200, -40, 0);
		btn1Obj.SetActive(true);
		switch(viewType) {
		case 1: // Clan join request 
			initClanJoinReView();
			break;

		case 2: // Clan request troops
		default:
			btn1Lab.text = donateStr;
			initClanRequestTroopView();
			break;
		}
	}
	
	private void initTopView(int lvl, string uname, long cdate)
	{
		lvlLab.text = string.Empty;
		bool isHasDj = (lvl > 0);
		isHasDj = false;
		djBoxObj.SetActive(isHasDj);
		nameLab.text = uname;
		
		string sendTime = string.Empty;
		// A creation time of zero or less leaves the age label empty; otherwise the time elapsed
		// since cdate is put into the age text.
		if (cdate > 0) {
			createTime = cdate;
			sendTime = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
			long ticks = Toolkit.DateEx.newDateLong() - cdate;
			string tiStr = UIDataUtil.getTimeStrMS(ticks);
			sendTime = UIDataUtil.getRepleaseStr(sendTime, tiStr);
		}
		sendTimeLab.text = sendTime;
	}
	
	private void resetBGScale(double d)
	{
		// The background height is applied as the y scale, rounded up: a height of 143.2 becomes
		// 144.
		if (d <= 0) {
			return;
		}
		int cd = (int)(System.Math.Ceiling(d));
		UnityEngine.Vector3 V1 = bgSSpr.transform.localScale;
		V1.y = cd;
		bgSSpr.transform.localScale = V1;
	}
	
	private void initClanJoinReView()
	{
		if (joinRequest == null) {
			return;
		}
		initTopView(joinRequest.userLvl, joinRequest.userName, joinRequest.createDate);
		float allDy = localH;
		chatContLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_DEFAULT_JOIN_REQUEST_MESSAGE");
		chatContLab.gameObject.SetActive(true);
		// Text height in local units is the label's relative height times its y scale, followed by
		// a gap of 10 before the bottom bar.
		allDy += chatContLab.relativeSize.y * chatContLab.transform.localScale.y;
		allDy += 10;
		requestTroopLab.gameObject.SetActive(false);
		troopSSpr.gameObject.SetActive(false);
		
		btn2Obj.SetActive(true);
		btn1Lab.text = acceptStr;
		UnityEngine.Vector3 V1 = new UnityEngine.Vector3(0, -allDy, -1);
		botObj.transform.localPosition = V1;
		botObj.SetActive(true);
		
		// 90 more covers the bottom bar. For example, an offset of 40 and text of 30 put the bar
		// at y -80 and size the background to 170.
		allDy += 90;
		resetBGScale(allDy);
		resetBgBox();
	}
	
	private void initClanRequestTroopView()
	{
		if (stRT == null) {
			return;
		}
		initTopView(stRT.lvl, stRT.userName, stRT.createDate);
		float allDy = localH;
		chatContLab.text = data.DTexts.getStrByTid("TID_STREAM_DONATE_TEXT");
		chatContLab.gameObject.SetActive(true);
		allDy += chatContLab.relativeSize.y * chatContLab.transform.localScale.y;
		allDy += 10;
		
		// Fill ratio of donated space: 6 of 20 gives 0.3 and the label "6 / 20".
		troopSSpr.sliderValue = (float)(stRT.usedSpace) / (float)(stRT.maxSpace);
		troopSSpr.gameObject.SetActive(true);
		requestTroopLab.text = stRT.usedSpace + " / " + stRT.maxSpace;
		requestTroopLab.gameObject.SetActive(true);
		// The donate button is hidden on one's own request and once the request is full.
		if (stRT.userId == StorageStruct.my.id || stRT.usedSpace == stRT.maxSpace) {
			btn1Obj.SetActive(false);
		}
		
		btn2Obj.SetActive(false);
		btn1Lab.text = donateStr;
		UnityEngine.Vector3 V1 = new UnityEngine.Vector3(0, -allDy, -1);
		botObj.transform.localPosition = V1;
		botObj.SetActive(true);
		
		allDy += 90;
		resetBGScale(allDy);
		resetBgBox();
	}
	
	private void resetBgBox()
	{
		bgSSpr.color = Utl.newColor(255, 255, 255);
		// Chat entries of type 0 sent by the local user get a darker background.
		if (viewType == 0 && curCN != null && curCN.fromUser == StorageStruct.my.id) {
			bgSSpr.color = Utl.newColor(121, 121, 121);
		}
				
		// The collider is rebuilt after each layout so it matches the new background size; its
		// centre z is then set to -2.
		UnityEngine.BoxCollider bb = NGUITools.AddWidgetCollider(gameObject);
		UnityEngine.Vector3 V1 = bb.center;
		V1.z = -2;
		bb.center = V1;
	}
	
	private void clickBtn1()
	{
		switch(viewType) {
		case 0:
			if (curCN != null && curCN.topic_target_id > 0) {
				UIPRequestLoading.self.initLoadingView();
				Net.Client().viewAlliance(curCN.topic_target_id);
			}
			break;
			
		case 1:
			string tit1_1 = acceptStr;
			string cont1_1 = data.DTexts.getStrByTid("TID_ALLIANCE_ACCEPTED_BY");
			cont1_1 = UIDataUtil.getRepleaseStr(cont1_1, joinRequest.userName);
			UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
			UIPAlert.self.initView(tit1_1, cont1_1, sureAccept, joinRequest);
			break;
			
		case 2:
			UIPVisit.self.initVisitView2(clickTroopArmyToClanRe);
			break;
		}
	}
	
	private void clickTroopArmyToClanRe(object o)
	{
		if (stRT == null) {
			return;
		}
		CellOwnArmy coa = (CellOwnArmy)o;
		// A troop is donated only when at least one of the chosen kind is owned and
		// clanCurTroopMap is null; every other case just notifies the caller.
		if (coa.uade.StCh != null && coa.uade.StCh.num > 0 && StorageStruct.my.clanCurTroopMap == null) {
			// Free space with max 20 and used 14 is 6: a troop needing 5 is sent as one unit and
			// recorded locally, while one needing 8 only triggers the callback.
			int allCp = stRT.maxSpace - stRT.usedSpace;
			if (allCp >= coa.uade.StCh.character().HousingSpace) {
				Net.Client().reinforceAlliance(stRT.id, coa.uade.Army.GID, 1);
				StorageStruct.my.addTroopCharater(stRT.id, coa.uade.Army.GID, 1);
			} else {
				if (exceFunClickBtn1 != null) {
					exceFunClickBtn1(this);
				}
			}
		} else {
			if (exceFunClickBtn1 != null) {
				exceFunClickBtn1(this);
			}
		}
	}

	private void sureAccept(object o)
	{
		// The alert hands back the joinRequest that clickBtn1 passed to it.
		StJoinClanRequst STR = (StJoinClanRequst)o;
		Net.Client().agreeJoinAlliance(STR.id);
		// The cell hides itself and the request leaves local storage before button 1's callback
		// runs.
		gameObject.SetActive(false);
		StorageStruct.my.removeJoinClanRequest(STR.id);
		if (exceFunClickBtn1 != null) {
			exceFunClickBtn1(this);
		}
	}
	
	private void clickBtn2()
	{
		string tit1_2 = rejectStr;
		string cont1_2 = data.DTexts.getStrByTid("TID_ALLIANCE_REJECTED_BY");
		cont1_2 = UIDataUtil.getRepleaseStr(cont1_2, joinRequest.userName);
		UIPAlert.self.initView(tit1_2, cont1_2, sureRejected, joinRequest, 0);
	}
	
	private void sureRejected(object o)
	{
		StJoinClanRequst STR = (StJoinClanRequst)o;
		Net.Client().rejectJoinAlliance(STR.id);
		gameObject.SetActive(false);
		StorageStruct.my.removeJoinClanRequest(STR.id);
		if (exceFunClickBtn2 != null) {
			exceFunClickBtn2(this);
		}
	}
}
