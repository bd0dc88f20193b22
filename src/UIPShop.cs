/*
 * Drives the in-game shop. Category tiles on the first panel open a scrolling list of cells on the
 * second panel, and each cell is bound to a buy callback for its item kind. Building, trap and
 * decoration buys hand the entity straight to the town for placement. Diamond, resource, shield
 * and reserve buys send a network request that handleNetwork completes, reading back the
 * pending-purchase fields the buy callback stored, so a reply applies to the latest purchase
 * started. Diamond buys take two round trips: first an order id, then the pay call of the channel
 * from UIDataUtil.getChannelForPayMoney.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Toolkit;
using Database;
using CocService;

public class UIPShop : UIPBase
{
	/**
	* 商场页面
	*/
	public static UIPShop self;
	public UILabel title;
	
	public GameObject btnBack;
	public GameObject firstPan;
	public GameObject secendPan;
	public GameObject firstPrefab;
	public GameObject firstWrap;
	public GameObject prefabOneShop;
	public GameObject secWap;
	
	public GameObject topLtObj;
	public GameObject botRtObj;
	/// <summary>
	/// Selects the view initSelfView opens through VW_Type: 1 the worker/resource building list, 2
	/// the diamond list, 3 shields, and any other value the category grid.
	/// </summary>
	private int vw_tp=0;
	
	
	public UILabel secLab_S;
	public UILabel secLab_J;
	public UILabel secLab_B;
	/// <summary>
	/// Pending-purchase state, written by the buy callbacks and read back by handleNetwork when the
	/// reply arrives; buyDiaCell is the diamond cell in progress and is cleared by initSelfView.
	/// </summary>
	private CellShop2 buyDiaCell = null;
	/// <summary>
	/// Holds the resource key for diamond and resource buys, but the shield id as a string for
	/// shield buys, which shopBuyShieldBack parses back with int.Parse.
	/// </summary>
	private string buySomeStr="Gold";
	/// <summary>
	/// Amount granted: diamonds, resource units, or shield hours, which are multiplied by 3600000
	/// into milliseconds.
	/// </summary>
	private int buySomeGetVal=0;
	/// <summary>
	/// Price taken from the billing package's USD field; some channels rescale it before paying,
	/// e.g. 6 is sent as 600 to one and as 60 to another.
	/// </summary>
	private int costRMB=0;
	/// <summary>
	/// Diamonds deducted locally when a resource or shield reply arrives; only a value above zero
	/// triggers the deduction, so it is reset to 0 whenever the view opens or closes.
	/// </summary>
	private int cosDiaVal=0;
	private string CommodityUniqueId=string.Empty;
	private int billingId = 0;
	/// <summary>
	/// Remembers whether the diamond list was opened with the back button, so appGetProductBack can
	/// rebuild it the same way.
	/// </summary>
	private bool _isShowBack =false;
	
	/// <summary>
	/// Once true it stays true until set otherwise; while false, preInitTreaView recomputes it from
	/// the pay channel on each call.
	/// </summary>
	private bool _isCanShowBuyDiaView = false;
	public bool isCanShowBuyDiaView{
		get{
			return _isCanShowBuyDiaView;
		}
		set{
			_isCanShowBuyDiaView = value;
		}
	}
	public enum TagType{
		Trea,
		Deco,
		Army,
		Def,
		Res,
		Shield
	};
	
	/// <summary>
	/// self is assigned here, so it refers to the most recently constructed instance.
	/// </summary>
	public UIPShop () {
		self = this;
	}
	public int VW_Type {
		get {
			return this.vw_tp;
		}
		set {
			this.vw_tp = value;
		}
	}
	
	void Start () {
		
	}
	/// <summary>
	/// Result callback passed to one channel's pay call: the string "Fail" is shown in red and any
	/// other result in green, after the shop is closed.
	/// </summary>
	void payBackForAnZhi(object o){
		string result = (string)o;
		Color colorN = Color.green;
		if(result == "Fail"){
			colorN = Color.red;
		}
		clickCloseView();
		UIDataUtil.noticeInfo(result,colorN);		
	}
	/// <summary>
	/// Completes purchases by reply name. base.handleNetwork runs first, and after the switch the
	/// player's own view is refreshed with initVisitSelfView whatever the reply was.
	/// </summary>
	public override void handleNetwork (NAbsPanel.OnNetWorkData netData)
	{
		string occuMsg = string.Empty;
		base.handleNetwork (netData);
		switch (netData.interfaceName) {
		case "onNewOrderBack":
			break;
		case "onGetNewOrderIdBack":
			UIPRequestLoading.self.closeRLoadView ();
			// A non-negative succ means the server created an order; obj then holds the order id
			// as an int, which each channel receives either as a number or as its string form.
			if (netData.succ >= 0) {
				int _orderID = (int)netData.obj;
				string channelForPayMoney = UIDataUtil.getChannelForPayMoney ();
				switch (channelForPayMoney) {
				case "mi":
					ChannelMI.self.pay (_orderID + "", this.costRMB);					
					break;
				case "downjoy":
					//调用当乐SDK
					ChannelDownjoy.self.pay(_orderID+"",costRMB+"",string.Empty);
					break;
				case "91and":
					Channel91And.self.pay(_orderID+"",0);
					break;
				case "91ios":
					Channel91Ios.self.payForCoin(_orderID+"",0, CommodityUniqueId);
					break;
				case "ucAnd":
					ChannelUCAnd.self.pay(_orderID+"");
					break;
				case "25pp":
					string a=UIDataUtil.getDiamondesStr();
					string msg = UIDataUtil.getRepleaseStr("TID_BUY_RESOURCE_PACK_TEXT",buySomeGetVal+"",a);
					UIPAlert.self.initView(string.Empty,msg,resureBuyDiaAgain,_orderID+"",0);
					break;
				case "inapppay":
					{
						ChannelIapppay.self.pay(_orderID+"",costRMB,(billingId-54),1);
					}
					break;
				case "gfanAnd":
					occuMsg = data.DTexts.getStrByTid(CommodityUniqueId);					
					// This channel takes the price times ten, e.g. costRMB 6 is passed as 60.
					ChannelGfanAnd.self.pay(_orderID+"",occuMsg,costRMB*10);
					break;
				case "nduoa":
					ChannelNduoa.self.pay(_orderID,(billingId-60),costRMB,1);
					break;
				case "360":
					occuMsg = data.DTexts.getStrByTid(CommodityUniqueId);
					// Scaled by 100 and sent as a string, e.g. costRMB 6 becomes "600".
					int moneySet = costRMB*100;
					Channel360.self.pay(_orderID+"",
						Utl.uid(),
						StorageStruct.my.name,
						(moneySet).ToString(),
						billingId.ToString(),
						occuMsg);
					break;
				case "chinaMobile":
					Database.BillingPackage package360 = (Database.BillingPackage)data.DBillingPackages.getById(billingId);
					ChannelCM.pay(package360.Name,_orderID);				
					break;
				case "mumayi":			//目前这个渠道的美元小数 是用户自己输入的
					break;
				case "lenovo":
					// The billing package's Name is read as an integer here, and the pay call is
					// made only when it parses to a value above zero.
					int payM = Toolkit.NumEx.stringToInt(buyDiaCell.uide.billingEntity.Name);
					
					if (payM>0) {
						ChannelLenovo.self.pay(_orderID+"",costRMB,payM,1);
					}
					
					break;
				case "Self":
				case "Self_001":
				case "Self_002":
				case "Self_003":
				case "Self_004":
				case "Self_005":
				case "Self_GP":
					clickCloseView();
					// The view is closed before the browser opens; the query carries the order id
					// and the diamonds display text, and the whole URL is escaped with
					// Uri.EscapeUriString so that text can sit in it.
					StringBuilder sbStr = new StringBuilder(string.Empty);
					sbStr.Append("http://gate1.payments.example:9999/p/zfb");
					sbStr.Append("?out_trade_no=").Append(_orderID);
					sbStr.Append("&subject=").Append(UIDataUtil.getDiamondesStr());
					string sBStr2 = sbStr.ToString();
					sBStr2 = System.Uri.EscapeUriString(sBStr2);
					WebAlipay.self.openUrl(sBStr2);
					break;
				case "Mobile_MM":
					{
						// For this channel the package Name holds JSON; the product is bought only
						// when it decodes to a table with a "code" key.
						Hashtable ceHash = (Hashtable)JSON.JsonDecode(buyDiaCell.uide.billingEntity.Name);
						if (ceHash != null && ceHash.ContainsKey("code")) {
							string ceCode = ceHash.getString("code");
							ChannelMobileMM.self.buyProduct(_orderID+"",ceCode,null);
						}
					}
					break;
				case "Mobile_CM":
					{
						Hashtable chHash = (Hashtable)JSON.JsonDecode(buyDiaCell.uide.billingEntity.Name);
						if (chHash != null && chHash.ContainsKey("code")) {
							string chCode = chHash.getString("code");
							// Only codes longer than three characters are used, and only their
							// last three characters are sent, e.g. "A10123" becomes "123".
							if (chCode != null && chCode.Length > 3) {
								chCode = chCode.Substring(chCode.Length - 3);
								ChannelMobileCM.Billing(chCode,string.Empty + _orderID);
							}
						}
					}
					break;
				case "AnZhi":
					{
						ChannelAnZhi._self.pay("" + _orderID, payBackForAnZhi);
					}
					break;
				}
				
				// Runs after every channel branch, including those that make no pay call, and then
				// re-enables clicking on the diamond cell that started the order.
				TaklingData.self.OnCharge(_orderID + string.Empty,CommodityUniqueId,costRMB,"CNY",buySomeGetVal,"miSDK");
				if (this.buyDiaCell != null) {
					this.buyDiaCell.isCanClick = true;
				}
							}
			break;
		case "shopBuyDiamondBack":
			UIPRequestLoading.self.closeRLoadView ();
			// Gems only for a purchase the server took as paid.
			if (netData.succ >= 0) {
				UIDataUtil.changeResAndResetAllocation (this.buySomeStr, this.buySomeGetVal);
				UIDataUtil.noticeInfo ("TID_goumaichenggong", Color.green);
			}
			clickCloseView ();
			break;
		case "shopBuyResourceBack":
			// Diamonds are deducted locally only when the request carried a diamond cost; the
			// bought resource amount is added afterwards.
			if (this.cosDiaVal > 0) {
				UIDataUtil.getResAfterReCount ("Diamonds", -this.cosDiaVal);
				TaklingData.self.OnPurchase("花费宝石购买商场资源",1,cosDiaVal);
			}
			UIPRequestLoading.self.closeRLoadView ();
			UIPMyAnchor.self.initVisitSelfView ();
			UIDataUtil.noticeInfo ("TID_goumaichenggong", Color.green);
			UIDataUtil.changeResAndResetAllocation (this.buySomeStr, this.buySomeGetVal);
			clickCloseView ();
			break;
		case "shopBuyShieldBack":
			if (cosDiaVal > 0) {
				UIDataUtil.getResAfterReCount ("Diamonds", -this.cosDiaVal);
				// A zero or negative shield is clamped to zero first, so bought time is not
				// reduced by a negative remainder; e.g. 24 bought hours add 86,400,000 ms.
				if (StorageStruct.my.shield <= 0L) {
					StorageStruct.my.shield = 0L;
				}
				StorageStruct.my.shield += this.buySomeGetVal * 3600000L;
				if (StorageStruct.my.shields != null) {
					// buySomeStr holds the shield id here; the matching entry in the player's
					// shield list gets the current date as its buy date.
					int sId = int.Parse (buySomeStr);
					
					foreach (NShield ns in StorageStruct.my.shields) {
						if (ns.shieldId == sId) {
							ns.buyDate = DateEx.newDateLong (false);
							break;
						}
					}
				}
				
				TaklingData.self.OnPurchase("花费宝石购买保护盾",1,cosDiaVal);
				clickCloseView ();
			}
			break;
		case "onBuyReserve":
			UIPRequestLoading.self.closeRLoadView ();
			if (netData.succ >= 0) {
				// Raises the player's reserve count, which buyMedalBuild compares against its
				// limit.
				StorageStruct.my.addPretreatmentNum ();
			}
			clickCloseView ();
			break;
		}
		UIPMyAnchor.self.initVisitSelfView ();
	}
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	/// <summary>
	/// Resets cosDiaVal so a later reply cannot deduct a stale diamond cost, then hides the back
	/// button and clears the scroll list.
	/// </summary>
	public override void operateWhenCloseView ()
	{
		base.operateWhenCloseView ();
		this.cosDiaVal = 0;
		this.btnBack.SetActive (false);
		this.hideCameraListView ();
	}
	
	/// <summary>
	/// Clears the pending diamond cell and cost, then opens the view chosen by VW_Type; the
	/// non-default views open without the back button.
	/// </summary>
	public override void initSelfView ()
	{
		base.initSelfView ();
		this.cosDiaVal = 0;
		this.buyDiaCell = null;
		switch (this.VW_Type) {
		case 1:
			this.initResVW (false);
			break;
		case 2:
			preInitTreaView(false);
			break;
		case 3:
			this.initShieldView (false);
			break;
		default:
			this.initShopFirstView ();
			break;
		}	
	}
	
	/// <summary>
	/// Returns the first child of the category grid whose CellShop1 has the given tag, or null;
	/// every child is expected to carry a CellShop1.
	/// </summary>
	public GameObject getOneChirldInFirst (TagType type)
	{
		int count = this.firstWrap.transform.GetChildCount ();
		GameObject goo = null;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				Transform tmpT = this.firstWrap.transform.GetChild (i);
				CellShop1 one = tmpT.GetComponent<CellShop1> ();
				if (one.curType == type) {
					goo = tmpT.gameObject;
					break;
				}
			}
		}
		return goo;
	}
	
	private void addChildsToFirstWrap ()
	{
		// Builds the category tiles from UIDataUtil.getNoneLstBy(6, 0), configuring each through
		// cellOne, then advances the guide arrow.
		UIGrid goDed = this.firstWrap.GetComponent<UIGrid> ();		
		ArrayList nList = UIDataUtil.getNoneLstBy (6, 0);
		resetList(goDed,firstPrefab,nList,typeof(CellShop1), cellOne);
		UIPGuide.self.setNextArrow();
	}
	
	/// <summary>
	/// The cell's data is an int index mapped to a category: 1 army, 2 resources, 3 defense, 4
	/// decorations, 5 shields, and any other value diamonds.
	/// </summary>
	private void cellOne(GameObject obj,object data){
		CellShop1 one = obj.GetComponent<CellShop1>();
		int idx = (int)data;
		switch(idx){
		case 2:
			one.initView(TagType.Res,clickResClassBtn);
			break;
		case 4:
			one.initView(TagType.Deco,clickDecoClassBtn);
			break;
		case 1:
			one.initView(TagType.Army,clickArmyClassBtn);
			break;
		case 3:
			one.initView(TagType.Def,clickDefClassBtn);
			break;
		case 5:
			one.initView(TagType.Shield,clickShieldClassBtn);
			break;
		default:
			one.initView(TagType.Trea,clickTreaClassBtn);
			break;
		}
	}
	
	//购买宝石重进商城，重新进入宝石界面
	void resureBuyDiaAgain(object o){
		
	}
	
	/// <summary>
	/// Shows the category grid by hiding the back button and second panel and rebuilding the tiles.
	/// </summary>
	private void initShopFirstView ()
	{
		this.title.text = data.DTexts.getStrByTid("TID_SHOP_TITLE");
		this.btnBack.SetActive (false);
		this.secendPan.SetActive (false);
		this.firstPan.SetActive (true);
		this.addChildsToFirstWrap ();
	}
	
	private void clickTreaClassBtn ()
	{
		preInitTreaView(true);
	}
	
	public void resetBuyDiaView(){
		this.clickTreaClassBtn();
	}
	/// <summary>
	/// Stores whether the diamond list may be shown, reruns preInitTreaView with the remembered
	/// back-button choice and closes the loading view.
	/// </summary>
	public void appGetProductBack(bool bo){
		this.isCanShowBuyDiaView = bo;		
		preInitTreaView(_isShowBack);
		UIPRequestLoading.self.closeRLoadView();
	}
	
	/// <summary>
	/// 初始化购买宝石界面API
	/// </summary>
	private void preInitTreaView(bool bo){
		this._isShowBack = bo;
		//判断是否应用商店
		string channel = UIDataUtil.getChannelForPayMoney();
		// Channels other than "app", "iphone" and "Mobile_MM" can show the list at once; for those
		// three the loading view opens instead, and the list appears once the flag is set, e.g.
		// through appGetProductBack, with "Mobile_MM" also starting its channel's init.
		if(!isCanShowBuyDiaView){
			isCanShowBuyDiaView = ( channel!="app" && channel!="iphone" && channel!="Mobile_MM");
		}
		if(isCanShowBuyDiaView){
			this.initTreaClassView(bo);
		}else{
			UIPRequestLoading.self.initLoadingView();
			if(channel == "Mobile_MM"){
				ChannelMobileMM.self.init(null);
				return;
			}
		}
	}
	
	private void initTreaClassView (bool bo)
	{
		// The billing lookup uses SCfg.channel with all "Self" variants folded into "Self", e.g.
		// "Self_003" reads the "Self" packages.
		string channel = SCfg.channel;
		if(SCfg.channel == "Self"
			||SCfg.channel == "Self_001"
				||SCfg.channel == "Self_002"
				||SCfg.channel == "Self_003"
				||SCfg.channel == "Self_004"
				||SCfg.channel == "Self_005"
				||SCfg.channel == "Self_GP"){
			channel =  "Self";
		}
		
		ArrayList linkL = data.DBillingPackages.getLstByChannel(channel);
		this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_TREASURE");
			if(bo) {
				this.btnBack.SetActive (true);
			}
			this.initSecondView ();
			int _len = 0;
			this.initCameraListView ("Trea", linkL, cellBuyDiaView);
				//初始化购买宝石列表
			if(channel == "Mobile_CM"){						//如果为中国移动渠道 无需购买资源
				return;
			}
			
			// Resource packs are appended after the billing packages at offset _len, e.g. 5
			// packages put the first pack at index 5.
			_len = linkL.Count;
			//初始化资源购买列表
			ArrayList lst = data.DResourcePacks.getAllExceptDarkElixir ();	// 资源购买 取消 药膏购买
			this.initCameraListView ("Trea", lst, cellBuyResView,_len,true);
	}
	
	/// <summary>
	/// Binds a billing package to the cell as type 0, with buyDia as its buy callback.
	/// </summary>
	private void cellBuyDiaView(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.billingEntity = (Database.BillingPackage)o;
		one.curType = 0;
		one.initThisView(buyDia);
	}
	
	/// <summary>
	/// Records the package as the pending purchase, then starts payment by channel: one group
	/// orders by billing id, the URL-paid group orders with an empty id, "app" and "iphone" send
	/// nothing here, one channel pays at once with the price typed into the cell, and any other
	/// channel buys diamonds directly, answered by shopBuyDiamondBack.
	/// </summary>
	private void buyDia(object o){
		UIPRequestLoading.self.initLoadingView ();
		buyDiaCell = (CellShop2)o;
		UISubstanceDataEntity uide = buyDiaCell.uide;
		this.buySomeStr = "Diamonds";
		this.buySomeGetVal = uide.billingEntity.Diamonds;
		this.costRMB = uide.billingEntity.USD;
		CommodityUniqueId = uide.billingEntity.TID;
		this.billingId = uide.billingEntity.ID;
		string occuMsg = data.DTexts.getStrByTid(CommodityUniqueId);
		
		//根据渠道账户
		
		string channelForPayMoney = UIDataUtil.getChannelForPayMoney ();
		switch (channelForPayMoney) {
		case "mi":
		case "25pp":
		case "gfanAnd":
		case "downjoy":
		case "nduoa":
		case "inapppay":
		case "360":
		case "chinaMobile":
		case "lenovo":
		case "Mobile_MM":
		case "Mobile_CM":
			Net.Client().newOrder(billingId+string.Empty);
			break;
		case "91and":
		case "ucAnd":
		case "91ios":
		case "Self":
		case "Self_001":
		case "Self_002":
		case "Self_003":
		case "Self_004":
		case "Self_005":
		case "Self_GP":
		case "AnZhi":
			//所有 走 Url支付 的 统一用这种方式生成 Order
			Net.Client().newOrder(string.Empty);
			break;		
		case "app":
			break;
		case "iphone":
			break;
		case "mumayi":
			int _tmpP = Toolkit.NumEx.stringToInt(buyDiaCell.inp_money.text.Trim());	//目前这个渠道的美元小数 是用户自己输入的
			costRMB = _tmpP;
			ChannelMumayi.self.pay(string.Empty,occuMsg,this.costRMB,StorageStruct.my.id.ToString());
			UIPRequestLoading.self.closeRLoadView ();
			break;
		default:
			Net.Client ().buyDiamond (uide.billingEntity.ID);
			break;
		}	
	}
	
	private void cellBuyResView(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.resPackEntity = (Database.ResourcePack)o;
		one.curType = 1;
		one.initThisView(buyRes);
	}
	
	/// <summary>
	/// The callback receives the cell's data entity; the amount and diamond cost come from its
	/// "valGet" and "cost" entries and are kept for shopBuyResourceBack.
	/// </summary>
	private void buyRes(object o){
		UIPRequestLoading.self.initLoadingView ();
		UISubstanceDataEntity uide = (UISubstanceDataEntity)o;
		this.buySomeStr = uide.resPackEntity.Resource;
		Hashtable buyHash = uide.getMapResPackBuyVal ();
		this.buySomeGetVal = (int)buyHash ["valGet"];
		this.cosDiaVal = (int)buyHash ["cost"];
		Net.Client ().buyResource (uide.resPackEntity.ID, cosDiaVal, buySomeGetVal);
	}
	
	private void clickResClassBtn ()
	{
		this.initResVW (true);
	}
	
	/// <summary>
	/// During the guide only the building named by the guide step is listed. Otherwise class-1
	/// Worker buildings come first, then class-2 Worker buildings appended with cellMedalBuild,
	/// and, when isRes is true, resource buildings after those; e.g. one entry each puts the
	/// resource buildings at index 2.
	/// </summary>
	private void initResVW (bool isRes)
	{
		initSecondView();
		if(UIDataUtil.isInNewGuid()){
			int bid = UIDataUtil.getNewGuid().ActionData;
			ArrayList ntmp = new ArrayList();
			ntmp.Add(data.DBuildings.getById(bid));
			initCameraListView("ResBuild",ntmp,cellBuild);
			UIPGuide.self.setNextArrow();
			return ;
		}
		
		ArrayList lst = data.DBuildings.getByBuildingClass ("Worker", 1);
		int _tmpLen = lst.Count;
		initCameraListView("ResBuild",lst,cellBuild);
		lst = data.DBuildings.getByBuildingClass ("Worker", 2);
		initCameraListView("ResBuild",lst,cellMedalBuild,_tmpLen,true);
		_tmpLen += lst.Count;
		if(isRes){
			this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_RESOURCE_BUILDINGS");
			this.btnBack.SetActive (true);
			lst = data.DBuildings.getByBuildingClass ("Resource", 1);
			initCameraListView("ResBuild",lst,cellBuild,_tmpLen,true);
		}else{				
			this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_BUILDERS");				
		}
	}
	
	/// <summary>
	/// Type 6 cells do not place a building; they buy a reserve through buyMedalBuild.
	/// </summary>
	private void cellMedalBuild(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.bEntity = (Database.Building)o;
		one.curType = 6;
		one.initThisView(buyMedalBuild);
	}
	
	/// <summary>
	/// Sends the request only while the reserve count is below
	/// UIDataUtil.getCanReservationOrderNum; at the limit the tap does nothing.
	/// </summary>
	private void buyMedalBuild(object o){
		int num = UIDataUtil.getCanReservationOrderNum ();
		if (StorageStruct.my.pretreatmentCount < num) {
			UIPRequestLoading.self.initLoadingView ();
			Net.Client ().buyReserve ();
		}
	}
	
	private void cellBuild(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.bEntity = (Database.Building)o;
		one.curType = 2;
		one.initThisView(buyBuild);
	}
	
	/// <summary>
	/// Moves the helper object to the town's centre point and converts its local position to map
	/// coordinates for placement. During the guide, steps 3 and 13 to 17 use fixed coordinates
	/// instead, and any other step falls back to the centre.
	/// </summary>
	private void buyBuild(object o){
		Database.Building entity = (Database.Building)o;
		SCfg.self.emptyObj.transform.position = STown.getCenterPoint ();
		Vector2 omm = Vector2.one;
		if(UIPGuide.self.isGuide()){			
			int ssId = StorageStruct.my.newbie;		//新手期 所 对用的 id
			//根据新手期ID 得到坐标点
			switch(ssId){
			case 3:
				omm = new Vector2(23,16);
				break;
			case 13:
				omm = new Vector2(20,25);
				break;
			case 14:
				omm = new Vector2(23,25);
				break;
			case 15:
				omm = new Vector2(18,22);
				break;
			case 16:
				omm = new Vector2(17,25);
				break;
			case 17:
				omm = new Vector2(26,25);
				break;
			default:
				omm = STown.getByMapXy2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
				break;
			}
		}else{
			omm = STown.getByMapXy2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
		}

		STown.self.addBuild (entity, omm);
	}
	
	/// <summary>
	/// Lists every decoration; buying one hands it to the town with no network call here.
	/// </summary>
	private void clickDecoClassBtn ()
	{
		this.initSecondView ();
		this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_DECOS");
		this.btnBack.SetActive (true);
		ArrayList lst = data.DDecos.getAll ();
		this.initCameraListView("Deco",lst,cellDeco);
	}
	
	private void cellDeco(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.dEntity = (Database.Deco)o;
		one.curType = 4;
		one.initThisView(buyDeco);
	}
	
	private void buyDeco(object o){
		Database.Deco entity = (Database.Deco)o;
		STown.self.addDeco (entity);
	}
	
	private void clickArmyClassBtn ()
	{
		this.initSecondView ();
		this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_ARMY_BUILDINGS");
		this.btnBack.SetActive (true);
		ArrayList lst;
		if(UIDataUtil.isInNewGuid()){
			int bid = UIDataUtil.getNewGuid().ActionData;
			ArrayList ntmp = new ArrayList();
			ntmp.Add(data.DBuildings.getById(bid));
			initCameraListView("ArmyBuild",ntmp,cellBuild);
			UIPGuide.self.setNextArrow();
			return ;
		}
		
		
		lst = data.DBuildings.getByBuildingClass ("Army", 1);
		// The building returned by getByGidLvl(15, 1) is taken out of the army list when present.
		Database.Building laMB = data.DBuildings.getByGidLvl(15,1);
		
		bool isContainsLa = lst.Contains(laMB);
		if(isContainsLa){
			lst.Remove(laMB);
		}
		initCameraListView("ArmyBuild",lst,cellBuild);
	}
	
	/// <summary>
	/// Outside the guide, walls fill the list first, then defense buildings and traps are appended,
	/// each at the running count of entries before it.
	/// </summary>
	private void clickDefClassBtn ()
	{
		this.initSecondView ();
		this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_DEFENSE_BUILDINGS");
		this.btnBack.SetActive (true);		
		ArrayList lst;
		if(UIDataUtil.isInNewGuid()){
			int bid = UIDataUtil.getNewGuid().ActionData;
			ArrayList ntmp = new ArrayList();
			ntmp.Add(data.DBuildings.getById(bid));
			initCameraListView("DefBuild",ntmp,cellBuild);
			UIPGuide.self.setNextArrow();
			return ;
		}
		
		lst = data.DBuildings.getByBuildingClass ("Wall", 1);
		int _tmpLen = lst.Count;
		initCameraListView("DefBuild",lst,cellBuild);
		lst = data.DBuildings.getByBuildingClass ("Defense", 1);
		initCameraListView("DefBuild",lst,cellBuild,_tmpLen,true);
		_tmpLen += lst.Count;
		lst = data.DTraps.getAll ();
		initCameraListView("DefBuild",lst,cellTrap,_tmpLen,true);
	}
	private void cellTrap(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.tEntity = (Database.Trap)o;
		one.curType = 3;
		one.initThisView(buyTrap);
	}
	
	/// <summary>
	/// Places the trap at the map coordinates under the town centre, as buyBuild does outside the
	/// guide.
	/// </summary>
	private void buyTrap(object o){
		Database.Trap entity = (Database.Trap)o;
		SCfg.self.emptyObj.transform.position = STown.getCenterPoint ();
		Vector2 omm = STown.getByMapXy2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
		STown.self.addTrap (entity, omm);
	}
	
	private void clickShieldClassBtn ()
	{
		this.initShieldView (true);
	}
	
	/// <summary>
	/// The back button shows only when opened from the category grid; the list is rebuilt from
	/// every shield entry.
	/// </summary>
	private void initShieldView (bool isClickShopShield)
	{
		this.initSecondView ();
		this.title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_SHIELD");
		if (isClickShopShield) {
			this.btnBack.SetActive (true);
		}
				
		UIGrid goOne = this.secWap.GetComponent<UIGrid> ();
		ArrayList lst = data.DShields.getAll ();
		this.initCameraListView("Shield",lst,cellShield);
	}
	
	private void cellShield(GameObject obj,object o){
		CellShop2 one = obj.GetComponent<CellShop2>();
		one.uide.sEntity = (Database.Shield)o;
		one.curType = 5;
		one.initThisView(buyShield);
	}
	
	/// <summary>
	/// Checks the diamond cost locally before sending; on success the shield id and hours are
	/// stored for shopBuyShieldBack, otherwise a red notice is shown.
	/// </summary>
	private void buyShield(object o){
		Database.Shield entity = (Database.Shield)o;
		this.cosDiaVal = entity.Diamonds;
		bool isAble = UIDataUtil.isEnoughResourse ("Diamonds", this.cosDiaVal);
		if (isAble) {
			buySomeStr = entity.ID+"";
			buySomeGetVal = entity.TimeH;
			Net.Client ().buyShield(entity.ID,this.cosDiaVal);
		} else {
			UIDataUtil.noticeInfo ("TID_POPUP_NOT_ENOUGH_DIAMONDS_TITLE", Color.red);
		}
	}
	
	/// <summary>
	/// Finds the active CellShop2 in the scroll table whose entity local id matches, returning null
	/// if the table is missing or no cell matches; inactive cells are skipped.
	/// </summary>
	public GameObject getOneChirldInSecond (int localId)
	{
		UITable one = UIRootCameraScroll.self.getUITableInOffset("UITableView",typeof(CellShop2));
		if (one==null) {
			return null;
		}
		
		Transform tmpT = one.transform;
		int count = tmpT.GetChildCount ();
		GameObject goo = null;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				Transform tmpTT = tmpT.GetChild (i);
				
				if (tmpTT.gameObject.activeSelf) {
					CellShop2 sp = tmpTT.GetComponent<CellShop2> ();
					if (sp.uide.getLocalIdByObject () == localId) {
						goo = tmpTT.gameObject;
						break;
					}
				}
			}
		}
		return goo;
	}
	
	/// <summary>
	/// Refreshes the gold, diamond and elixir labels from the player's storage and swaps the first
	/// panel for the second.
	/// </summary>
	private void initSecondView ()
	{
		this.secLab_J.text = StorageStruct.my.gold + "";
		this.secLab_B.text = StorageStruct.my.diamond + "";
		this.secLab_S.text = StorageStruct.my.elixir + "";
		this.firstPan.SetActive (false);
		this.secendPan.SetActive (true);
	}
	
	private void clickBackTo ()
	{
		this.initShopFirstView ();
		this.hideCameraListView ();
	}
	
	/// <summary>
	/// With isAppend, cells are added to the current table starting at index len; otherwise a new
	/// scroll view is built with a fixed layout vector and len is ignored.
	/// </summary>
	private void initCameraListView(string tableOrder,ArrayList list ,InitCellCallDelegate callBack,int len = 0,bool isAppend = false){
		Vector4 doVec2 = new Vector4 (920,450, 0, 20);
		System.Type cLstType = typeof(CellShop2);
		if(isAppend){
			UIRootCameraScroll.self.appendListToCurTableCell(this.prefabOneShop,list,cLstType,len,callBack);
		}else{
			UIRootCameraScroll.self.initCScrollXView (doVec2, list, this.prefabOneShop, cLstType, this.topLtObj, this.botRtObj, SCfg.self.uiCamera, callBack, string.Empty);
		}
	}
	
	private void hideCameraListView(){
		UIRootCameraScroll.self.hideOffsetChildrensView ();
	}
}
