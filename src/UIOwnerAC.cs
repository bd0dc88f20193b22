/*
 * Drives the alliance castle panel, where the player creates or edits a clan, searches clans,
 * views one clan, reads contributions, handles join and troop requests, and recruits members.
 * initSelfView reads whether the player has a clan, labels and shows up to five tabs, then selects
 * a tab box, whose OnActivateTag handler picks a ViewType and builds the matching subview. Every
 * tab handler first calls initViewState so only one subview stays visible. Server replies come
 * back through handleNetwork, which updates shared state such as isHasAC and oneClanEntity and
 * redraws or closes the panel. The create form keeps its choices in iconIndex,
 * chooseGodGid/chooseGodLvl, self_choose_god_cell and crNeedMap until they are sent.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIOwnerAC : UIPBase {
    public static UIOwnerAC self;
	
	/// <summary>
	/// Each construction overwrites the static self, so the last instance built is the one other
	/// code reaches.
	/// </summary>
	public UIOwnerAC() { 
		self = this;
	}
	//function start
	public enum ViewType{
		None = 0, //无
		JoinClan = 1, //加入联盟
		CreateClan = 2,//创建联盟
		SearchClan = 3, //搜索联盟
		MyClan = 4, //查看联盟
		InviteJoinClan = 5, //邀请加入联盟
		ClanRequest = 6, //联盟申请
		ClanGod = 7 //联盟功勋
	}
	/// <summary>
	/// Records which subview is active; clickBtnBack, initCreateACView and the onRefreshAlliance
	/// reply all branch on it.
	/// </summary>
	private ViewType _tagViewType = ViewType.None;
	
	public ViewType tagViewType{
		get{
			return _tagViewType;
		}
		set{
			_tagViewType = value;	
		}
	}
	//variable declare module start
	//通用属性
	bool isHasAC = false; //判断自己是否有联盟	
	/// <summary>
	/// Set only in initSelfView, true when the player's post is below 3 (posts 1 and 2), and gates
	/// the invite tab in OnActivateTag4.
	/// </summary>
	bool isCanInvite = false; //判断自己是否可以邀请
	//显示顶部camera的物件
	public GameObject backBtnObj;
	public GameObject crACObj;
	public GameObject tag3Obj;
	public GameObject tag4Obj;
	public GameObject tag5Obj;
	public GameObject chooseIconObj;
	public GameObject joinACViewObj;
	/// <summary>
	/// oneClanObj, searchACObj and clanDevoteObj stay null until their views are first built, which
	/// is why initViewState null-checks them.
	/// </summary>
	private GameObject oneClanObj;
	private GameObject searchACObj; //搜索联盟
	private GameObject clanDevoteObj; //联盟功勋
	//翻译
	public UILabel tag1Lab;
	public UILabel tag2Lab;
	public UILabel tag3Lab;
	public UILabel tag4Lab;
	public UILabel tag5Lab;
	public UILabel viewTitLab;
	//加入联盟
	string searchACStr = string.Empty; //查找联盟
	string creatACStr = string.Empty; //创建联盟
	string clanRequestStr = string.Empty; //联盟请求
	string clanGodStr = string.Empty; //联盟贡献
	string joinInACStr = string.Empty; // 加入联盟
	string myACStr = string.Empty; //我的联盟
	string inviteJoinClanStr = string.Empty; //邀请加入联盟
	//prefable init
	public GameObject prefableACObj;
	public UITable joinTable;
	//创建联盟
	public UILabel createACName;
	public UILabel createACDesc;
	public UILabel createACIcon;
	public UILabel btnChooseIconLab;
	public UILabel btnCreateACLab;
	public UILabel iconMSLab;
	public UISprite crACIconSpr;
	public UISprite crACResSpr;
	public UIInput crACNameInp;
	public UIInput crACDescInp;
	public UITable iconTable;
	public GameObject prefabelIconObj;
	public UnityEngine.GameObject prefableGod;
	public UnityEngine.GameObject lt_Obj;
	public UnityEngine.GameObject rt_Obj;

	private int iconIndex = 0;
	/// <summary>
	/// When this initializer runs, icons is still null, so getACIcons builds the full list rather
	/// than returning the cached one.
	/// </summary>
	public static ArrayList icons = getACIcons();
	public static ArrayList godImgs = getGodImgs();
	/// <summary>
	/// Defaults of god GID 1 at level 0 are restored by initCreateACView each time the create form
	/// opens.
	/// </summary>
	private int chooseGodGid = 1;
	private int chooseGodLvl = 0;
	/// <summary>
	/// Filled by initCreateACView and read by clickBtnCreateAC and the create reply, which use its
	/// keys isEnough, remain, needResource and cost.
	/// </summary>
	private Hashtable crNeedMap = null; //创建联盟的条件
	
	/// <summary>
	/// True for creating a new clan, false for editing the existing one; chosen in initCreateACView
	/// from tagViewType.
	/// </summary>
	private bool isCreateNotEdit = true;
	
	///神祗start
	private CellGod self_choose_god_cell = null;
	private ArrayList god_list = null;
	//prefables
	//联盟功勋
	public GameObject prefableUICDV;
	//搜索联盟
	public GameObject prefableUISAC; 
	//联盟请求
	public GameObject prefableOCRequest;
	public GameObject ocRequestObj;
	public GameObject prefableUICEm;
	public UITable ocRequestTable;
	GameObject empty_Obj; //联盟空白页面
	//自己的联盟
	public GameObject prefableUIOAC;
	/// <summary>
	/// Builds 27 sprite names with a two-digit suffix: i=1 gives "ACastle_lianmeng_001" and i=27
	/// gives "ACastle_lianmeng_027", so valid indices are 0 to 26.
	/// </summary>
	public static ArrayList getACIcons(){
		if(icons != null){
			return icons;
		}
		ArrayList als = new ArrayList();
		String initStr = "ACastle_lianmeng_0";
		String icon = string.Empty;
		for(int i=1;i<28;i++){
			icon = initStr+ (i<10?"0"+i:i+"");
			als.Add(icon);
		}
		
		return als;
	}
	
	/// <summary>
	/// Falls back to the first badge name for index 0, negatives, and any index at or past the list
	/// size (27 or more).
	/// </summary>
	public static string getClanIconImgStr(int index){
		String iconStr = "ACastle_lianmeng_001";
		int max = icons.Count;
		if(index > 0 && index < max){
			iconStr = (String)icons[index];
		}
		return iconStr;
	}
	
	public static ArrayList getGodImgs(){
		if(godImgs != null){
			return godImgs;
		}
		return new ArrayList{"ACastle_god_war","ACastle_god_build","ACastle_god_produce"};
	}
	//联盟宣言start
	StAlliance oneClanEntity = null;
	//自己的联盟 end
	//招人start 
	public GameObject inviteJoinACObj;
	public GameObject topJoinTimeObj;
	public UILabel inviteBtnLab;
	public UILabel recruitBtnLab;
	public UILabel recruitMSLab;
	public UILabel topJoinBtnLab;
	public UILabel topJoinTimeLab; //置顶联盟招人时间文字
	public UIInput inp_inviteName; //邀请玩家
	
	//招人end
	public override void handleNetwork(NAbsPanel.OnNetWorkData netData){
		base.handleNetwork(netData);

		// Dispatches on the reply's interface name, and for most replies on netData.succ as well.
		switch(netData.interfaceName){
		case "onCreateAlliance":
		case "onCreateAlliance2":
			switch(netData.succ){
			case -2:
				UIPRequestLoading.self.closeRLoadView();
				UIDataUtil.noticeInfo("TID_INVALID_NAME", UnityEngine.Color.red);
				break;
			case 14:
				UIPRequestLoading.self.closeRLoadView();
				UIDataUtil.noticeInfo("TID_mingchengbuhefa", UnityEngine.Color.red);
				break;
			// Success codes 0 and 1 close the panel, deduct the cost stored in crNeedMap from its
			// resource, and return to the player's own base view.
			case 0:
			case 1:
				//扣费
				clickCloseView();
				string needResource = (string)crNeedMap["needResource"];
				int cost = (int)crNeedMap["cost"];
				UIDataUtil.changeResAndResetAllocation(needResource, -cost);
				UIPMyAnchor.self.initVisitSelfView();
				break;
			}
			break;
		case "onQuitAlliance":
		case "onDisbandAlliance":
			// isHasAC is cleared only on a non-negative result, but the loading view and the panel
			// close in every case.
			if(netData.succ >= 0){
				isHasAC = false;
			}
			UIPRequestLoading.self.closeRLoadView();
			clickCloseView();
			break;
		case "onSearchAlliance":
			if(searchACObj != null){
				UICSearchClan scObj = searchACObj.GetComponent<UICSearchClan>();
				scObj.refreshSearchResultView();
			}
			break;
		case "onViewAlliance":
			switch(netData.succ){
			case 0:
			case 1:
				// A visited clan comes from visitAlliance; the view is reset and rebuilt around
				// it. Code 10 shows a closed-clan notice and leaves the view unchanged.
				oneClanEntity = StorageStruct.my.visitAlliance;
				initViewState();
				initOneClanView();
				break;
			case 10:
				UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED", UnityEngine.Color.red);
				break;
			}
			break;
		case "onRefreshAlliance":
			// Applies only while the My Clan tab is active; an alliance id of 0 or less means the
			// player is no longer in a clan, so the panel closes.
			if(tagViewType == ViewType.MyClan){
				oneClanEntity = StorageStruct.my.alliance;
				if(oneClanEntity != null && oneClanEntity.id > 0){
					initViewState();
					initOneClanView();
				}else{
					clickCloseView();
				}
			}
			break;
		case "onClanDisband":
			clickCloseView();
			break;
		case "onUpdateAlliance":
			break;
		case "onUpdateAllianceGod":
			break;
		case "onInviteJoinAlliance":
		case "onSendInvite":
			UIPRequestLoading.self.closeRLoadView();
			// Codes -2, -3 and 15 have their own failure notices; every other code, including
			// other negatives, is reported as sent.
			switch(netData.succ){
			case -2:
				UIDataUtil.noticeInfo("TID_siliao_meiren", UnityEngine.Color.red);
				break;
			case -3:
				UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_ALREADY_SENT", UnityEngine.Color.red);
				break;
			case 15:
				UIDataUtil.noticeInfo("TID_ALLIANCE_INVITATION_FAILED_NO_CASTLE", UnityEngine.Color.red);
				break;
			default:
				UIDataUtil.noticeInfo("TID_fasongchenggong", UnityEngine.Color.green);
				break;
			}
			break;
		case "onReinforceAlliance":
			initClanRequestView();
			break;
		case "onRecommendAlliances":
			if(netData.succ >= 0){
				UIDataUtil.noticeInfo("TID_fasongchenggong", UnityEngine.Color.green);
				// Global 143 is in minutes and is converted to milliseconds; for example 30
				// minutes adds 30 × 60000 = 1,800,000 ms before the countdown view is refreshed.
				int needDia = UIDataUtil.getGlobalNumValById(142); //花费多少钻石
				int topTime = UIDataUtil.getGlobalNumValById(143); //置顶时间
				
				StorageStruct.my.alliance.refreshTopJoinTime += topTime * 60000L;
				UIDataUtil.changeResAndResetAllocation("Diamonds", -needDia);
				refreshTopJoinClanTimeView();
			}
			break;
		}
	}	
	
	public override void operateWhenCloseView(){
		base.operateWhenCloseView();
		UIRootCameraScroll.self.hideOffsetChildrensView();
		// Cancels every pending Invoke on this component, which includes the pinned-recruit
		// countdown.
		CancelInvoke();
	}
	
	public override void initSelfView(){
		base.initSelfView();
		// Any alliance id above 0 counts as being in a clan and decides the tab layout below.
		isHasAC = StorageStruct.my.alliance.id>0;
		searchACStr = data.DTexts.getStrByTid("TID_ALLIANCE_TAB_NAME");
		creatACStr = data.DTexts.getStrByTid("TID_CREATE_ALLIANCE_TAB");
		joinInACStr = data.DTexts.getStrByTid("TID_JOIN_ALLIANCE_TAB");
		myACStr = data.DTexts.getStrByTid("TID_MY_ALLIANCE_TAB");
		inviteJoinClanStr = data.DTexts.getStrByTid("TID_lianmengzhaoren");
		clanRequestStr = data.DTexts.getStrByTid("TID_lianmengxiaoxi");
		clanGodStr = data.DTexts.getStrByTid("TID_lianmenggongxian");
		viewTitLab.text = data.DTexts.getStrByTid("TID_BUILDING_ALLIANCE_CASTLE");
		tag3Obj.SetActive(false);
		tag4Obj.SetActive(false);
		tag5Obj.SetActive(false);
		// With a clan, tab 1 is My Clan, 2 contributions, 3 requests, 4 search. For posts 1 and 2,
		// tab 4 becomes invite and tab 5 search. Without a clan only tabs 1 (create) and 2
		// (search) show.
		if(isHasAC){
			tag1Lab.text = myACStr;
			StAllianceMember memberVO = StorageStruct.my.alliance.getMemberForSelf();
			isCanInvite = memberVO.post < 3;//(联盟职位 1:宗主 2:副宗主 3:将军 4:参军 5:参赞 6:臣民)
			
			tag2Lab.text = clanGodStr;
			tag3Lab.text = clanRequestStr;
			tag4Lab.text = searchACStr;
			
			tag3Obj.SetActive(true);
			tag4Obj.SetActive(true);
			if(isCanInvite){
				tag4Lab.text = inviteJoinClanStr;
				tag5Lab.text = searchACStr;
				tag5Obj.SetActive(true);
			}
		}else{
			tag1Lab.text = creatACStr;
			tag2Lab.text = searchACStr;
		}
		
		string tagName = string.Empty;
		// Tab box "Checkbox_02" opens on the request list when tagViewType is ClanRequest; any
		// other value opens on "Checkbox_00".
		switch(tagViewType){
		case ViewType.ClanRequest:
			tagName = "Checkbox_02";
			break;
		default:
			tagName = "Checkbox_00";
			break;
		}
		// The tab box is looked up under tag3Obj's parent, then cleared and clicked, so its
		// OnActivateTag handler runs.
		UITagBox utb = UITagBox.getTagByName(tag3Obj.transform.parent.gameObject, tagName);
		if(utb != null){
			utb.isChecked = false;
			utb.clickThisTagBox();
		}
		
	}
	
	private void initViewState(){
		UIPRequestLoading.self.closeRLoadView();
		UIRootCameraScroll.self.hideOffsetChildrensView();
		// Besides hiding every subview, this clears the inherited curInp so no input stays focused
		// across views.
		curInp = null;
		crACObj.SetActive(false);
		chooseIconObj.SetActive(false);
		backBtnObj.SetActive(false);
		joinACViewObj.SetActive(false);
		inviteJoinACObj.SetActive(false);
		ocRequestObj.SetActive(false);
		if(searchACObj != null){
			searchACObj.SetActive(false);
		}
		if(oneClanObj != null){
			oneClanObj.SetActive(false);
		}
		if(clanDevoteObj != null){
			clanDevoteObj.SetActive(false);
		}
		if(empty_Obj != null){
			empty_Obj.SetActive(false);
		}
	}
	
	private void clickBtnBack(){
		initViewState();
		// Re-shows the subview that matches tagViewType after a detail or picker screen; ClanGod
		// and None show nothing here.
		switch(tagViewType){
		case ViewType.CreateClan:
			crACObj.SetActive(true);
			initGodsView();
			break;
		case ViewType.JoinClan:
			joinACViewObj.SetActive(true);
			break;
		case ViewType.MyClan:
			if(oneClanObj != null){
				oneClanObj.SetActive(true);
			}
			break;
		case ViewType.SearchClan:
			searchACObj.SetActive(true);
			break;
		case ViewType.InviteJoinClan:
			inviteJoinACObj.SetActive(true);
			break;
		case ViewType.ClanRequest:
			initClanRequestView();
			break;
		case ViewType.ClanGod:
			break;
		default:
			break;
		}
	}
	private void OnActivateTag1(bool isChecked){
		if(isChecked){
			initViewState();
			// Tab 1 follows the labels set in initSelfView: own clan view with a clan, create form
			// without.
			if(isHasAC){
				tagViewType = ViewType.MyClan;
				oneClanEntity = StorageStruct.my.alliance;
				initOneClanView();
			}else{
				tagViewType = ViewType.CreateClan;
				initCreateACView();
			}
		}
	}
	
	private void OnActivateTag2(bool isChecked){
		if(isChecked){
			initViewState();
			if(isHasAC){ //有公会
				// With a clan but no clan god set, only the leader (post 1) is sent to the edit
				// form to choose one; others get a notice, and tagViewType is left unchanged.
				Database.God cg = StorageStruct.my.alliance.getClanGod();
				if(cg == null){//没有公会宣言
					//判定是不是宗主，宗主才可以设置
					StAllianceMember saForMe = StorageStruct.my.alliance.getMemberForSelf();
					if(saForMe.post == 1){ //宗主
						oneClanEntity = StorageStruct.my.alliance;
						clickEditMyClan(null);
					}else{
						UIDataUtil.noticeInfo("TID_lianmengchushitishi", UnityEngine.Color.red);
					}
					return;
				}
				tagViewType = ViewType.ClanGod;
				initClanDevoteView();
			}else{//没有公会
				tagViewType = ViewType.SearchClan;
				initSearchACView();
			}
		}
	}
	
	private void OnActivateTag3(bool isChecked){
		if(isChecked){
			initViewState();
			if(isHasAC){ //有公会
				tagViewType = ViewType.ClanRequest;
				initClanRequestView();
			}else{//没有公会
				tagViewType = ViewType.SearchClan;
				initSearchACView();
			}
		}
	}
	
	private void OnActivateTag4(bool isChecked){
		if(isChecked){
			initViewState();
			// Both conditions are required, matching initSelfView, where tab 4 is labelled invite
			// only for posts 1 and 2.
			if(isHasAC && isCanInvite){ //有公会
				tagViewType = ViewType.InviteJoinClan;
				initInviteJoinACView();
			}else{//没有公会
				tagViewType = ViewType.SearchClan;
				initSearchACView();
			}
		}
	}
	
	private void OnActivateTag5(bool isChecked){
		if(isChecked){
			initViewState();
			tagViewType = ViewType.SearchClan;
			initSearchACView();
		}
	}
	// 我的联盟 end
	
	private void initJoinACView(){
		joinACViewObj.SetActive(true);
	}
	
	private void initCreateACView(){
		// Any tagViewType other than CreateClan, such as MyClan or an unchanged value when coming
		// from clickEditMyClan, opens the form in edit mode.
		isCreateNotEdit = (tagViewType == ViewType.CreateClan);
		//翻译
		createACName.text = data.DTexts.getStrByTid("TID_ALLIANCE_CREATE_NAME");
		createACDesc.text = data.DTexts.getStrByTid("TID_ALLIANCE_CREATE_DESCRIPTION");
		createACIcon.text = data.DTexts.getStrByTid("TID_ALLIANCE_CREATE_BADGE");
		btnChooseIconLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_BADGE_BROWSE");
		iconMSLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_SELECT_BADGE");
		//init view
		string acName = string.Empty;
		string acDesc = string.Empty;
		iconIndex = 0;
		chooseGodGid = 1;chooseGodLvl = 0;
		self_choose_god_cell = null;
		crACResSpr.gameObject.SetActive(isCreateNotEdit);
		// Edit mode prefills name, badge, description and god from oneClanEntity; the name input
		// is disabled below, so only the other fields can change.
		if(!isCreateNotEdit && oneClanEntity != null){
			acName = oneClanEntity.name;
			iconIndex = oneClanEntity.icon;
			acDesc = oneClanEntity.desc;
			
			chooseGodGid = oneClanEntity.godGid;
			chooseGodLvl = oneClanEntity.godLvl;
			
		}
		crACNameInp.text = acName;
		crACNameInp.enabled = isCreateNotEdit;
		crACDescInp.text = acDesc;
		// Global 5 gives the required resource text and global 6 the amount; getNeedMap combines
		// them into the map that later decides whether creation is allowed.
		Database.Global global = UIDataUtil.getGlobalById(5); //创建联盟所需要的资源数量
		int ConstVal = UIDataUtil.getGlobalNumValById(6);
		crNeedMap = UIDataUtil.getNeedMap(global.TextValue, ConstVal);
		bool isEnough = (bool)crNeedMap["isEnough"];
		if(isEnough){
			btnCreateACLab.color = UnityEngine.Color.white;
		}else{
			btnCreateACLab.color = UnityEngine.Color.red;
		}
		string btnFlagStr = ConstVal+"";
		// Edit mode costs nothing here, so the button shows the okay text in white whatever
		// isEnough says.
		if(!isCreateNotEdit){
			btnFlagStr = UIDataUtil.getOkayStr();
			btnCreateACLab.color = UnityEngine.Color.white;
		}
		btnCreateACLab.text = btnFlagStr;
		//refresh 
		refreshCreateACView();
		
		//神祇
		initGodsView();
	}
	
	private void refreshCreateACView(){
		// iconIndex indexes icons directly, so it has to be 0 to 26, including a value taken from
		// a saved clan.
		string fName = (string)icons[iconIndex];
		UIDataUtil.setUIImgAutoScale(crACIconSpr, fName);
		chooseIconObj.SetActive(false);
		crACObj.SetActive(true);
		backBtnObj.SetActive(false);
		refreshGodsView();
	}
	
	/// <summary>
	/// Loads one entry per god kind, then swaps the entry whose GID matches the chosen god for its
	/// record at the chosen level. For example GID 2 at level 3 replaces the GID 2 entry with
	/// getByGIdLvl(2, 3).
	/// </summary>
	private void initGodsView(){
		god_list = data.DGods.getEveryKinds();
		int find = -1;
		Database.God newOne = data.DGods.getByGIdLvl(chooseGodGid, chooseGodLvl);
		foreach(Database.God g in god_list){
			if(g.GID == chooseGodGid){
				find = god_list.IndexOf(g);
				break;
			}
		}
		if(find >= 0 && newOne != null){
			god_list[find] = newOne;
		}
		refreshGodsView();
	}
	
	private void refreshGodsView(){
		UnityEngine.Vector4 clip = new UnityEngine.Vector4(900, 300, 0, -3);
		// Rebuilds the horizontal god list, calling CellGodView for each god to fill its cell.
		UIRootCameraScroll.self.initCScrollXView(clip, god_list, prefableGod, typeof(CellGod), 
			lt_Obj, rt_Obj, SCfg.self.uiCamera, CellGodView);
	}
	
	private void CellGodView(GameObject obj, object o){
		CellGod cell  = obj.GetComponent<CellGod>();
		Database.God god = (Database.God)o;
		// The matching cell is remembered in self_choose_god_cell; if no god matches chooseGodGid
		// it stays null and sendRequestToCreateAC refuses to submit.
		bool isChoose = god.GID == chooseGodGid;
		cell.initCellView(clickCellGodToChoose, god, isChoose);
		if(isChoose){
			self_choose_god_cell = cell;
		}
	}
	
	private void clickCellGodToChoose(object o){
		CellGod len = (CellGod)o;
		// Deselects the previous cell only when a different cell is clicked, then records the new
		// cell's GID and level as the choice.
		if(len != self_choose_god_cell){
			if(self_choose_god_cell != null){
				self_choose_god_cell.refreshCellView(false);
			}
			self_choose_god_cell = len;
		}
		chooseGodGid = self_choose_god_cell.dgEntity.GID;
		chooseGodLvl = self_choose_god_cell.dgEntity.LV;
		self_choose_god_cell.refreshCellView(true);
	}
	
	/// <summary>
	/// Swaps the create form for the badge picker and fills iconTable with one cell per icon name.
	/// </summary>
	private void clickBtnChooseACIcon(){
		backBtnObj.SetActive(true);
		crACObj.SetActive(false);
		UIRootCameraScroll.self.hideCurView();
		UIScrollList.reListForTable(iconTable, prefabelIconObj, icons, typeof(CellChooseACIcon), chooseIconView);
		chooseIconObj.SetActive(true);
	}
	
	private void chooseIconView(GameObject obj , object o){
		CellChooseACIcon ci = obj.GetComponent<CellChooseACIcon>();
		string icon = (string)o;
		// The cell gets the icon's position in icons, which exceFunClickIcon reads back as ci.icon
		// and stores in iconIndex.
		int index = icons.IndexOf(icon);
		ci.initIconView(index, icon, exceFunClickIcon);
	}
	
	private void exceFunClickIcon(object o){
		CellChooseACIcon ci = (CellChooseACIcon)o;
		iconIndex = ci.icon;
		refreshCreateACView();
	}
	
	private void clickBtnCreateAC(){
		string acName = crACNameInp.text.Trim();
		string acDesc = crACDescInp.text.Trim();
		string needRes = string.Empty;
		// After trimming, names shorter than 2 characters are rejected, then names failing
		// isLicitOftenFont.
		if(acName.Length < 2){
			UIDataUtil.noticeInfo("TID_TOO_SHORT_ALLIANCE_NAME", UnityEngine.Color.red);
			return;
		}
		
		//名字合法验证
		bool isLicitStr = UIDataUtil.isLicitOftenFont(acName);
		if(!isLicitStr){
			UIDataUtil.noticeInfo("TID_feifazhufu", UnityEngine.Color.red);
			return;
		}
		
		bool isEnough = (bool)crNeedMap["isEnough"];
		int remain = (int)crNeedMap["remain"];
		remain = System.Math.Abs(remain);
		int mayCost = (int)UIDataUtil.getDiamondsCostByRes(remain);
		needRes = (string)crNeedMap["needResource"];
		// In create mode the request is sent only when resources suffice; edit mode always sends,
		// because editing has no cost.
		if(isEnough){
			sendRequestToCreateAC(null);
		}else if(!isCreateNotEdit){
			sendRequestToCreateAC(null);
		}
	}
	
	private void sendRequestToCreateAC(object o){
		string acName = crACNameInp.text.Trim();
		string acDesc = crACDescInp.text.Trim();
		// A god must be selected; without a selected cell and its entity nothing is sent and no
		// loading view opens.
		if(self_choose_god_cell == null || self_choose_god_cell.dgEntity == null){
			UIDataUtil.noticeInfo("TID_shenxiangxuanzhetishi", UnityEngine.Color.red);
			return;
		}
		int godgid = self_choose_god_cell.dgEntity.GID;
		UIPRequestLoading.self.initLoadingView();
		// Creation sends name, description, badge index and god GID together. Edits go through
		// sureChangeClanGod, after a confirm alert when the god differs from the saved one.
		if(isCreateNotEdit){
			Net.Client().createAlliance2(acName, acDesc, iconIndex, godgid);
		}else{
			bool isChange = godgid != StorageStruct.my.alliance.godGid;
			if(isChange){
				UIPAlert.self.initView(string.Empty, "TID_xuanshenshuomin", sureChangeClanGod, null, cancelChangeClanGod, null);
			}else{
				sureChangeClanGod(o);
			}
		}
		
	}
	
	/// <summary>
	/// Declining the god change only closes the loading view opened in sendRequestToCreateAC;
	/// nothing is sent.
	/// </summary>
	private void cancelChangeClanGod(object o){
		UIPRequestLoading.self.closeRLoadView();
	}
	
	private void sureChangeClanGod(object o){
		string acDesc = crACDescInp.text.Trim();
		int godgid = self_choose_god_cell.dgEntity.GID;
		bool isChange = godgid != StorageStruct.my.alliance.godGid;
		// The name is not sent on update; the god update request follows only when the selected
		// GID differs from the saved alliance god.
		Net.Client().updateAlliance(iconIndex, acDesc);
		if(isChange){
			Net.Client().updateAllianceGod(godgid);
		}
	}
	// 创建联盟 end
	
	private void initClanDevoteView(){
		UnityEngine.Vector3 vpos = new UnityEngine.Vector3(0,-50,-3);
		// The contribution view is placed under the inherited boxWrapObj at the same offset as the
		// other built views, and kept so initViewState can hide it.
		clanDevoteObj = UICClanGod.preInitClanGodView(boxWrapObj, prefableUICDV, StorageStruct.my.alliance, vpos);
	}
	
	private void initSearchACView(){
		UnityEngine.Vector3 vpos = new UnityEngine.Vector3(0,-50,-3);
		searchACObj = UICSearchClan.preInitSearchClanView(boxWrapObj, prefableUISAC, vpos);
		UICSearchClan scObj = searchACObj.GetComponent<UICSearchClan>();
		// Clicking a search result goes to clickOneClan.
		scObj.exceFunWhenClickOneClan = clickOneClan;
	}
	
	private void clickOneClan(object o){
		StAlliance sAlliance = (StAlliance)o;
		int mId = StorageStruct.my.alliance.id;
		// Clicking the player's own clan does nothing; any other clan is requested, and the
		// onViewAlliance reply shows it.
		if(mId != sAlliance.id){
			Net.Client().viewAlliance(sAlliance.id);
		}
	}
	
	private void initClanRequestView(){
		//读取数据
		GLVar.allianceCastle.setPromptImg(false);
		ArrayList cnsArr = StorageStruct.my.getClanRequestLst();
		// A null or empty request list shows the empty placeholder instead of the table.
		if(cnsArr == null || cnsArr.Count <= 0){
			UnityEngine.Vector3 vpos = new UnityEngine.Vector3(0,-50,-30);
			empty_Obj = UICEmpty.preInitEmptyView(boxWrapObj, prefableUICEm, vpos);
		}else{
			UIScrollList.reListForTable(ocRequestTable, prefableOCRequest, cnsArr, typeof(CellClanNews), cellClanNewsView);
			ocRequestObj.SetActive(true);
		}
	}
	private void cellClanNewsView(GameObject obj, System.Object o){
		// Cells are set up by the runtime type of the entry; an entry of any other type gets no
		// setup.
		if(o is StJoinClanRequst){ //申请加入联盟
			cellClanReView(obj,o);
			return;
		}
		
		if(o is StClanRequestTroop){//联盟派兵
			cellChanRequestTroopView(obj, o);
			return;
		}
	}
	
	private void cellClanReView(GameObject obj, System.Object o){
		CellClanNews ucn = obj.GetComponent<CellClanNews>();
		ucn.joinRequest = (StJoinClanRequst)o;
		// Join requests use cell type 1 and pass exceFunOperate to both operate callbacks, while
		// troop requests (type 2) pass it only once.
		ucn.initCellChatView(1, exceFunWhenClickClanNews, exceFunOperate, exceFunOperate);
	}
	
	private void exceFunOperate(object o){
		// Repositions the table after a cell's operate callback fires.
		ocRequestTable.Reposition();
	}
	
	private void cellChanRequestTroopView(GameObject obj, System.Object o){
		CellClanNews ucn = obj.GetComponent<CellClanNews>();
		ucn.stRT = (StClanRequestTroop)o;
		ucn.initCellChatView(2, exceFunWhenClickClanNews, exceFunOperate, null);
	}
	
	private void exceFunWhenClickClanNews(object o){
		CellClanNews ucn = (CellClanNews)o;
		string str = string.Empty;
		string btnStr = data.DTexts.getStrByTid("TID_VISIT_BUTTON");
		int infoId = 0;
		// Type 1 always opens the visit popup for the applicant; type 2 opens it only when the
		// sender is not the player.
		switch(ucn.viewType){
		case 1: // 申请加入联盟
			str = ucn.joinRequest.userName;
			infoId = ucn.joinRequest.userId;
			UIPVisit.self.initVisitView(str, btnStr, clickVisitPep, infoId);
			break;
		case 2: // 联盟派兵
			str = ucn.stRT.userName;
			infoId = ucn.stRT.userId;
			if(infoId != StorageStruct.my.id){
				UIPVisit.self.initVisitView(str, btnStr, clickVisitPep, infoId);
			}
			break;
		}
		
	}
	
	//点击拜访玩家
	private void clickVisitPep(object o){
			int peopleId = (int)o;
			UIDataUtil.goToVisitTargetView(peopleId);
	}
	
	private void initOneClanView(){
		if(oneClanEntity == null){
			return ;
		}
		// The back button is shown only when the displayed clan is not the player's own.
		bool isMyAC = StorageStruct.my.alliance != null && (StorageStruct.my.alliance .id == oneClanEntity.id);
		if(isMyAC){
			backBtnObj.SetActive(false);
		}else{
			backBtnObj.SetActive(true);
		}
		UnityEngine.Vector3 vpos = new UnityEngine.Vector3(0,-50,-3);
		// clickEditMyClan is passed as the one-clan view's edit callback.
		oneClanObj = UICOneClan.preInitOneClanView(boxWrapObj, prefableUIOAC, oneClanEntity, vpos, clickEditMyClan);
	}
	
	private void clickEditMyClan(object o){
		// Does nothing when no clan is loaded; otherwise hides the clan view and opens the form,
		// in edit mode unless tagViewType is CreateClan.
		if(oneClanEntity != null){
			if(oneClanObj != null){
				oneClanObj.SetActive(false);
			}
			initCreateACView();
			backBtnObj.SetActive(true);
		}
	}
	
	//招人
	private void initInviteJoinACView(){
		inviteJoinACObj.SetActive(true);
		backBtnObj.SetActive(false);
		inviteBtnLab.text = data.DTexts.getStrByTid("TID_INVITE_BUTTON");
		recruitBtnLab.text = data.DTexts.getStrByTid("TID_zhaomugonggao");
		recruitMSLab.text = data.DTexts.getStrByTid("TID_zhaomugonggao_text");
		topJoinBtnLab.text = data.DTexts.getStrByTid("TID_lianmengzhiding");
		inp_inviteName.label.text = data.DTexts.getStrByTid("TID_yaoqingwanjiaming");
		//置顶联盟招人时间
		refreshTopJoinClanTimeView();
		// Points the inherited curInp at the invite name field.
		curInp = inp_inviteName;
	}
	//刷新置顶联盟招人数据View
	
	private void refreshTopJoinClanTimeView(){
		// Remaining pinned time in milliseconds is the end time minus the current time; a value of
		// 0 or less hides the timer.
		StorageStruct.my.alliance.refreshTopJoinTime = StorageStruct.my.alliance.endTopJoinTime - Toolkit.DateEx.newDateLong();
		bool isTop = (StorageStruct.my.alliance.refreshTopJoinTime )>0;
		topJoinTimeObj.SetActive(isTop);
		if(isTop){
			 // The IsInvoking check keeps repeated refreshes from starting a second one-second
			 // countdown.
			 bool isInvoking = IsInvoking("inovkeTopJoinClanTimeView");
			if(!isInvoking){
				InvokeRepeating("inovkeTopJoinClanTimeView",0,1);
			}
		}
	}
	
	private void inovkeTopJoinClanTimeView(){
		long ms = StorageStruct.my.alliance.refreshTopJoinTime;
		topJoinTimeLab.text = UIDataUtil.getTimeStrDHM(ms);
		// Shows the value before subtracting one second. For example 2500 shows 2500, then 1500,
		// then 500, then goes to -500, which stops the countdown, sets it to 0 and hides the
		// timer.
		ms -= 1000;
		StorageStruct.my.alliance.refreshTopJoinTime = ms;
		if(ms < 0){
			CancelInvoke("inovkeTopJoinClanTimeView");
			StorageStruct.my.alliance.refreshTopJoinTime = 0;
			topJoinTimeObj.SetActive(false);
		}
	}
	
	private void clickInviteJoinClanBtn(){
		string pName = inp_inviteName.text.Trim();
		// A blank name after trimming is ignored without any notice.
		if(pName.Length < 1){
			return;
		}
		UIPRequestLoading.self.initLoadingView();
		Net.Client().inviteJoinAlliance(pName);
	}
	
	private void clickRecruitBtn(){
		long currTime = Toolkit.DateEx.newDateLong();
		int recruitCDTime = UIDataUtil.getGlobalNumValById(130);
		// clanRecruitTime holds the earliest next send time in milliseconds. Global 130 is a
		// cooldown in minutes, so 10 gives now + 600,000 ms, and it is set before the request is
		// sent.
		if(StorageStruct.my.clanRecruitTime < currTime){
			StorageStruct.my.clanRecruitTime = currTime + recruitCDTime * 60000L;
			UIPRequestLoading.self.initLoadingView();
			string acName = StorageStruct.my.alliance.name;
			string str = UIDataUtil.getRepleaseStr("TID_zhaorengonggao",acName);
			Net.Client().sendInvite(str);
		}else{
			string str = UIDataUtil.getRepleaseStr("TID_zhaomujiange" , recruitCDTime);
			UIDataUtil.noticeInfo(str, UnityEngine.Color.red);
		}
		
	}
	//置顶联盟招人
	private void clickTopJoinClanBtn(){
		int useLvl = StorageStruct.my.getTownHallLvl();
		int needLvl = UIDataUtil.getGlobalNumValById(144);
		// Pinning needs a town hall level of at least global 144 and as many diamonds as global
		// 142; too few diamonds opens the buy-diamonds alert instead.
		if(useLvl < needLvl){
			string str = UIDataUtil.getRepleaseStr("TID_lianmengzhidingdengji", needLvl);
			UIDataUtil.noticeInfo(str, UnityEngine.Color.red);
			return;
		}
		
		int needDia = UIDataUtil.getGlobalNumValById(142); //花费多少钻石
		if(StorageStruct.my.diamond >= needDia ){
			topJoinClanView();
		}else{
			UIDataUtil.costMoneyBuyDiaAlertView();
		}
	}
	
	private void topJoinClanView(){
		string str = string.Empty;
		int needDia = UIDataUtil.getGlobalNumValById(142); //花费多少钻石
		// A negative remaining time picks the first explanation text, otherwise the second; the
		// diamond cost is then substituted into it.
		if(StorageStruct.my.alliance.refreshTopJoinTime < 0){
			str = data.DTexts.getStrByTid("TID_zhidingshuoming1");
		}else{
			str = data.DTexts.getStrByTid("TID_zhidingshuoming2");
		}
		str = UIDataUtil.getRepleaseStr(str , needDia);
		UIPAlert.self.initView(string.Empty, str, sureTopJoinClan, null);
	}
	
	private void sureTopJoinClan(object o){
		// The confirm only sends the request; cost deduction and the timer update happen in the
		// onRecommendAlliances reply.
		Net.Client().recommendAlliances();
	}
}
