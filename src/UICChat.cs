/*
 * Runs a chat panel that shows public, private and clan messages in one table and sends new ones.
 * preInitOneClanView reuses or creates the panel, and initChatView resets its labels and send
 * state. refreshChatView then slides the parent in or out with a tween, and when the tween ends
 * the panel is hidden or shown and exceFunWhenFinishEffect runs. The tab callbacks set CType and
 * rebuild the list through initChatContentView. clickSendChat checks the mute window, sends by
 * CType, stores a local copy and blocks further sends for 6.5 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using CocService;
using Toolkit;

public class UICChat : UIPBase {
	/// <summary>
	/// Chat kinds. createNewChat writes the same values into NChat.topic, and exceFunWhenClickChat
	/// compares received topics against them.
	/// </summary>
	public const int PubChat = 1;
	public const int PriChat = 2;
	public const int ClanChat = 3;
	public GameObject chatTableObj;
	public GameObject chatPreable;
	public GameObject chatTagWrapObj;
	public UIInput chatInput;
	public UIInput chatPlayerName;
	public UILabel btnSendChatLab;
	public UILabel tag1Lab;
	public UILabel tag2Lab;
	public UILabel tag3Lab;
	private GameObject chatWrapObj;
	private int _CType=PubChat;
	private bool _isOpenChat;
	/// <summary>
	/// Send cooldown flag. It is set after a successful send and cleared by changeSendChatState 6.5
	/// seconds later. initChatView also clears it.
	/// </summary>
	private bool isSendChat;
	public CallbackNoneParam exceFunWhenFinishEffect;
	/// <summary>
	/// Private-chat target name, filled by the visit popup callbacks and written into
	/// chatPlayerName when the private tab activates.
	/// </summary>
	private string prcUserName=string.Empty;
	
	private void OnClick(){}
	
	/// <summary>
	/// Any press on the panel clears GLVar.isCanClickScene, whatever isPressed is.
	/// </summary>
	private void OnPress (bool isPressed)
	{
		GLVar.isCanClickScene = false;	
	}
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	public override bool isAddBoxCollider ()
	{
		return false;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
	}
	
	public int CType {
		get {
			return _CType;
		}
		set {
			_CType=value;
		}
	}
	
	public bool isOpenChat {
		get {
			return _isOpenChat;
		}
		set {
			_isOpenChat=value;
		}
	}
	
	public static GameObject preInitOneClanView(GameObject parent,GameObject selfPre,Vector3 pos,bool isOpen,CallbackNoneParam finishExceFun)
	{		
		Transform tra=parent.transform.FindChild("Panel_Chat");	
		UICChat initView=null;
		if(tra!=null){		
			initView=tra.GetComponent<UICChat>();
		}
		if(initView==null){
			tra=NGUITools.AddChild(parent,selfPre).transform;	
			initView=tra.GetComponent<UICChat>();
		}
		
		// isOpenChat is set before initChatView because that call chooses the tab and the tween
		// direction from it.
		initView.isOpenChat=isOpen;
		initView.initChatView();
		tra.localPosition=pos;
		tra.name="Panel_Chat";		
		// The callback is assigned after initChatView has started the tween; it is read only when
		// the tween ends.
		initView.exceFunWhenFinishEffect=finishExceFun;
		return tra.gameObject;
	}
	
	public void initChatView ()
	{
		curInp=chatInput;
		chatInput.label.text=string.Empty;
		chatPlayerName.label.text=data.DTexts.getStrByTid("TID_siliaoduixiang");
		chatPlayerName.gameObject.SetActive(CType==PriChat);
		btnSendChatLab.text=data.DTexts.getStrByTid("TID_BUTTON_SEND");
		
		tag1Lab.text=data.DTexts.getStrByTid("TID_gongliao");
		tag2Lab.text=data.DTexts.getStrByTid("TID_siliao");
		tag3Lab.text=data.DTexts.getStrByTid("TID_ALLIANCE_MAIN_BUTTON");	
		
		isSendChat=false;
		// Since isSendChat was just reset, a cooldown still pending from an earlier open is
		// cancelled with it.
		CancelInvoke("changeSendChatState");
		if(isOpenChat){
			CType=PubChat;
			clickChatTag(PubChat);
			// pubChatOnActivate is also called directly, so the public list is rebuilt here
			// regardless of what clickThisTagBox triggers.
			pubChatOnActivate(true);
		}
		
		refreshChatView();
	}
	
	public void refreshChatView ()
	{
		gameObject.SetActive(true);
		addOffsetPositionEffect();
	}
	
	/// <summary>
	/// The tween is created once on the parent and then reused. It goes from x -398 to x 400 and
	/// keeps the parent's y and z from the first call. Play(true) slides to 400 to open;
	/// Play(false) runs back to -398 to close.
	/// </summary>
	void addOffsetPositionEffect()
	{
		TweenPosition tp;
		GameObject bgObj=this.gameObject.transform.parent.gameObject;
		tp=bgObj.GetComponent<TweenPosition>();
		if (tp == null) {
			tp=bgObj.AddComponent<TweenPosition>();
			Vector3 tmp_Pos=bgObj.transform.localPosition;
			tp.eventReceiver=this.gameObject;//当动画完成时回调的对象
			tp.callWhenFinished="EffectExceFunWhenEnd";//回调的方法名

			tmp_Pos.x=-398;
			tp.from=tmp_Pos;

			tmp_Pos.x=400;
			tp.to=tmp_Pos;

			tp.duration=0.3f;
		}	
		tp.Play(isOpenChat);
	}
	
	void EffectExceFunWhenEnd()
	{
		// Because the active state follows isOpenChat only here, a closing panel stays visible
		// until it has finished sliding out.
		this.gameObject.SetActive(isOpenChat);
		if(exceFunWhenFinishEffect!=null){
			exceFunWhenFinishEffect.Invoke();
		}
	}
	
	public void clickToPriChat (object o)
	{
		// o must be a string; any other type throws on the cast.
		prcUserName=(string)o;
		clickChatTag(PriChat);
	}
	
	public void initPriChatWhenInPri (object o)
	{
		prcUserName=(string)o;
		// Used when the current tab is already private, so only the target name is updated.
		chatPlayerName.text=prcUserName;
	}
	
	public void clickChatTag(int ct)
	{
		string tagName=string.Empty;
		// An unknown ct leaves tagName empty; if no box is found by that name, nothing is clicked.
		switch (ct) {
			case PubChat:
				tagName="Checkbox_00";
				break;
			case PriChat:
					tagName="Checkbox_01";
				break;
			case ClanChat:
					tagName="Checkbox_02";
				break;
		}
		UITagBox tb=UITagBox.getTagByName(chatTagWrapObj, tagName);
		if(tb!=null){
			// Unchecking first means clickThisTagBox starts from an unchecked box even when that
			// tab is already selected.
			if(tb.isChecked){
				tb.isChecked=false;
			}
			tb.clickThisTagBox();	
		}
		
	}
	
	void pubChatOnActivate (bool isChecked)
	{
		if(isChecked){
			CType=PubChat;		
			chatPlayerName.gameObject.SetActive(false);
			initChatContentView();
		}
	}
	
	void priChatOnActivate (bool isChecked)
	{
		if(isChecked){
			CType=PriChat;
			chatPlayerName.gameObject.SetActive(true);
			// prcUserName starts as an empty string, not null, so with no target chosen the name
			// field is overwritten with an empty string.
			if(prcUserName!=null){
				chatPlayerName.text=prcUserName;
			}
			initChatContentView();
		}
	}
	
	void clanChatOnActivate (bool isChecked)
	{
		if(isChecked){
			CType=ClanChat;
			chatPlayerName.gameObject.SetActive(false);
			initChatContentView();
		}		
	}
	
	void priPlayerNameChange ()
	{
		
	}
	
	//初始化聊天消息列表
	public void initChatContentView ()
	{
		ArrayList lst=null;
		UITable table=chatTableObj.GetComponent<UITable>();
		// Clan chat uses a mixed list dispatched by cellClanChatView. The other kinds use the list
		// for CType, whose items must be NChat.
		if(CType==ClanChat){
			lst=StorageStruct.my.getClanChatLst();
			UIScrollList.reListForTable(table, chatPreable, lst, typeof(CellChat), cellClanChatView);
		}else{
			lst=StorageStruct.my.getKindChatLst(CType);
			UIScrollList.reListForTable(table, chatPreable, lst, typeof(CellChat), cellChatView);
		}
	}
	
	//初始化聊天框 聊天框属于多类型不同消息子框集合
	void cellClanChatView (GameObject obj,object o)
	{
		// An item matching none of these types leaves its cell uninitialised.
		if(o is StJoinClanRequst){
			cellClanReView(obj,o);
		}else if(o is StClanEvent)
		{
			cellChatEventView(obj,o);
		}else if(o is StClanRequestTroop){
			cellChatRequestTroopView(obj,o);
		}else if(o is NChat){
			cellChatView(obj,o);
		}
	}
	
	//聊天框的请求加入联盟框
	void cellClanReView (GameObject obj,object o)
	{
		CellChat cell=obj.GetComponent<CellChat>();	
		cell.joinRequest=(StJoinClanRequst)o;
		// View type 1. Both operate callbacks re-lay out the table when the cell changes.
		cell.initCellChatView(1,exceFunWhenClickChat,exceFunOperate,exceFunOperate);
	}
	
	//聊天框根据菜单显示内容的刷新调用方法 参数o无用
	void exceFunOperate (object o)
	{
		UITable table=chatTableObj.GetComponent<UITable>();
		// The argument is ignored; the table is re-laid out after a cell changes size.
		table.Reposition();
	}
	
	//聊天框的联盟事件框
	void cellChatEventView (GameObject obj,object o)
	{
		CellChat cell=obj.GetComponent<CellChat>();	
		cell.stCE=(StClanEvent)o;
		// View type 3. Event cells get no click or operate callbacks.
		cell.initCellChatView(3,null,null,null);
	}
	
	//聊天框的联盟相应部队框
	void cellChatRequestTroopView (GameObject obj,object o)
	{
		CellChat cell=obj.GetComponent<CellChat>();	
		cell.stRT=(StClanRequestTroop)o;
		cell.initCellChatView(2,exceFunWhenClickChat,exceFunOperate,null);	
	}
	
	//点击进入其他玩家UI的访问
	void clickVisitPep (object o)
	{
		// o must be a boxed int user id.
		int visitUserId=(int)o;
		UIDataUtil.goToVisitTargetView(visitUserId,null);
	}
	
	//聊天框的玩家间聊天框
	void cellChatView (GameObject obj,object o)
	{
		CellChat cell=obj.GetComponent<CellChat>();	
		cell.curCN=(NChat)o;
		cell.initCellChatView(0,exceFunWhenClickChat,null,null);
	}
	
	///当点击其中一个聊天框触发的方法
	void exceFunWhenClickChat (object parm)
	{
		CellChat cellView=(CellChat)parm;
		string userName=string.Empty;
		string opText1=data.DTexts.getStrByTid("TID_siliao");
		string opText2=data.DTexts.getStrByTid("TID_VISIT_BUTTON");
		int selPlayerId=0;
		// The source fields depend on viewType. Type 3 (clan events) and any other value do
		// nothing.
		switch (cellView.viewType) {
			case 0:
				userName=cellView.curCN.fromUserName;
				selPlayerId=cellView.curCN.fromUser;
				// Own messages and non-positive sender ids open no popup.
				if(selPlayerId!=StorageStruct.my.id && selPlayerId>0){
					switch (cellView.curCN.topic) {
						case PubChat:
						case ClanChat:
								UIPVisit.self.initVisitView(userName,opText1,opText2,clickToPriChat,userName,clickVisitPep,selPlayerId,false);
							break;
						case PriChat:
								// For a message already in the private topic, choosing chat only
								// fills in the name through initPriChatWhenInPri instead of
								// switching tabs.
								UIPVisit.self.initVisitView(userName,opText1,opText2,initPriChatWhenInPri,userName,clickVisitPep,selPlayerId,false);
							break;
					}
				}
					
				break;
			case 1:
				userName=cellView.joinRequest.userName;
				selPlayerId=cellView.joinRequest.userId;
				UIPVisit.self.initVisitView(userName,opText1,opText2,clickToPriChat,userName,clickVisitPep,selPlayerId,false);
				break;
			case 2:
				userName=cellView.stRT.userName;
				selPlayerId=cellView.stRT.userId;
				if(selPlayerId!=StorageStruct.my.id){
					UIPVisit.self.initVisitView(userName,opText1,opText2,clickToPriChat,userName,clickVisitPep,selPlayerId,false);	
				}
				break;
		}
	}
	
	///点击发送聊天消息
	void clickSendChat (){
		// The mute check runs before the empty and cooldown checks, so a muted player sees the
		// notice even with an empty input.
		if(isGag()){
			UIDataUtil.noticeInfo("TID_jinyantishi", Color.red);
			return;
		}
		string cont=chatInput.text;
		if(string.Empty.Equals(cont.Trim()) || isSendChat){
			return;
		}
		switch (CType) {
			case PubChat:
				Net.Client().sendGlobal(cont);
				isSendChat=true;
				break;
			case PriChat:
				string userName=chatPlayerName.text.Trim();
				// With no recipient name the method returns before setting the cooldown, so
				// nothing is sent or stored.
				if(string.Empty.Equals(userName)){
					return;
				}
				Net.Client().sendPrivate2(userName,cont);
				isSendChat=true;
				break;
			case ClanChat:
				// Outside an alliance, or with an alliance id of 0 or less, isSendChat stays false
				// and the message is dropped silently.
				if(StorageStruct.my.alliance!=null && StorageStruct.my.alliance.id>0){
					Net.Client().sendAllianceChats(cont);
					isSendChat=true;
				}
				break;
		}
		if(isSendChat){
			// The local copy is added and the list rebuilt immediately, before any server reply.
			createNewChat(cont);
			initChatContentView ();
			chatInput.text=string.Empty;
			Invoke("changeSendChatState",6.5f);
		}
	}
	///是否被禁言
	bool isGag ()
	{		
		bool isgag=false;
		// Compares the current time with the mute end time for the current kind. For example,
		// gagEndDatePub later than now means public chat is muted. An unknown kind returns false.
		long curDate=DateEx.newDateLong(false);
		switch (CType) {		
		case PubChat:
			isgag=curDate<StorageStruct.my.gagEndDatePub;
			break;
		case PriChat:
			isgag=curDate<StorageStruct.my.gagEndDatePri;
			break;
		case ClanChat:
			isgag=curDate<StorageStruct.my.gagEndDateClan;
			break;
		}
		return isgag;
	}
	
	///组装客户端本地消息
	void createNewChat (string cont)
	{
		// The word filter applies only to the stored local copy; the network call already received
		// the unfiltered cont.
		cont=UIDataUtil.filterWord(cont);
		NChat newChat=new NChat();
		newChat.id=0;//这个id由服务器发回来的消息为准
		newChat.topic=CType;
		newChat.createDate=DateEx.newDateLong(false);
		newChat.content=cont;
		newChat.fromUser=StorageStruct.my.id;
		newChat.fromUserLvl=StorageStruct.my.lvl;
		newChat.fromUserName=StorageStruct.my.name;
		StorageStruct.my.addNewChat(newChat);
	}
	
	void changeSendChatState ()
	{
		isSendChat=false;
	}
}
