/*
 * Drives one reusable shop card whose content depends on curType: diamond billing packs (0),
 * resource packs (1), traps (3), decorations (4), shields (5), medal buildings (6) and buildings
 * (2 and any other value). initThisView stores the purchase callback, resets every widget and flag
 * in initPosAndActive, lets viewModel fill the card and set isCanBuild and isGray, then calls
 * showView, which picks normal or gray backgrounds from that isGray. A click runs type-specific
 * checks and, when they pass, hands backO to the callback. A squash-and-expand TweenScale swaps in
 * an info face, and bought shields show a live cooldown driven by InvokeRepeating.
 */
using UnityEngine;
using System.Collections;
using CocService;

public class CellShop2 : UIEventListener {
    public GameObject viewObj;
    public GameObject infoObj;
    public GameObject timeObj;
    public GameObject nedObj;
    public GameObject infoBtnObj;
    public GameObject topOther;
    public GameObject topBuyDia;
    public GameObject topBuyRes;
    public GameObject wpSWFOrSpr;
    public GameObject topChannelObj;//渠道的充值，这是底层没有水晶的时候，堆栈显示的界面
    public UILabel viewTit;
    public UILabel viewTimeVal;
    public UILabel viewOrdVal;
    public UILabel viewTimeMs;
    public UILabel needVal;
    public UILabel viewXhVal;
    public UILabel infoName;
    public UILabel infoVal;
    public UILabel viewDiaVal;
    public UILabel viewDiaTit;
    public UILabel viewResTit;
    public UILabel viewResVal;
    public UILabel viewResOrignVal;
    public UILabel topChannelMS;
    public UISprite needSpr;
    public UISprite topGetSpr;
    public UISlicedSprite mainBG;
    public UISlicedSprite viewBotBG;
    public UIInput inp_money;

    /// <summary>
    /// True while the info face is showing; it flips only when the reverse tween ends in
    /// playBackFinished, so it lags isShoInfo during the animation.
    /// </summary>
    private bool isInfo = false;
    /// <summary>
    /// Face the next flip should reveal: set before the animation starts and read by initViewOrInfo
    /// at its midpoint.
    /// </summary>
    private bool isShoInfo = false;
    /// <summary>
    /// Set by the view builders from their availability checks; it must be final before initWPView
    /// and showView run, since both read it.
    /// </summary>
    private bool isGray = false;
    /// <summary>
    /// Remaining shield cooldown in milliseconds; buyedShieldTime counts it down by 1000 each
    /// second.
    /// </summary>
    private long shieldCoolDownCD;
    /// <summary>
    /// Original color of viewBotBG, captured by the first showView call so the normal state can be
    /// restored after a gray one.
    /// </summary>
    private Color? viewBotBGColor = null;

    /// <summary>
    /// Purchase callback stored by initThisView; OnClick passes it backO.
    /// </summary>
    private CallbackWithParam callBack;
    /// <summary>
    /// Callback payload chosen by the view builder: the cell itself for diamond packs, uide for
    /// resource packs, or the building, trap, decoration or shield entity.
    /// </summary>
    private System.Object backO;
    /// <summary>
    /// Placeholder for the top-up amount input, also used as the red notice when the entered amount
    /// is not positive.
    /// </summary>
    private string ti_inp_money_str = string.Empty;

    [HideInInspector]
    public UISubstanceDataEntity uide = new UISubstanceDataEntity();
    /// <summary>
    /// Scale that mainBG is restored to on every reset.
    /// </summary>
    private Vector3 scale_original = new Vector3 (280f, 380f, 1f);

    //模式参看 ConststDefineScript.SHOP_TYPE_SOME
    private int _curType;
    /// <summary>
    /// Read by viewModel to pick a builder and by OnClick for its type checks, so it must be set
    /// before initThisView.
    /// </summary>
    public int curType{
        set{ _curType = value;}
        get{ return _curType;}
    }

    /// <summary>
    /// Cleared when a level requirement, count limit, medal balance or shield cooldown blocks the
    /// purchase; OnClick does nothing while it is false.
    /// </summary>
    private bool isCanBuild = true;
    /// <summary>
    /// Whether the item icon is a UISprite (true) or a movie clip on a mesh; refreshed from uide
    /// before each icon update.
    /// </summary>
    private bool isSprNotSWF = true;
    private bool _isCanClick = true;
    /// <summary>
    /// Gate for purchase clicks, reset to true by initPosAndActive and cleared by resource-pack
    /// checks and by shield purchases.
    /// </summary>
    public bool isCanClick{
        set{ _isCanClick = value;}
        get{ return _isCanClick;}
    }

    //美术需求的灰色的背景框和资源名称显示文本框
    private string grayBGName = "shangcheng_wpdk_grap";
    //美术需求的正常显示的灰色的背景框和资源名称显示文本框
    private string BGName = "shangcheng_wpdk";

    /// <summary>
    /// Ignores clicks the guide does not allow. While the info face shows, a click only marks the
    /// card face as the next target; otherwise the purchase path runs when clicking and building
    /// are both allowed.
    /// </summary>
    private void OnClick()
    {
        if(!UIPGuide.self.isOnClick(this.gameObject))
        {
            return;
        }
        if(isInfo){
            backToView();
        }else{
            if(isCanClick)
            {
                if(isCanBuild)
                {
                    bool isOk = true;
                    switch(curType)
                    {
                    // Building, trap and decoration types close the shop view, keeping its bottom
                    // bar hidden, before the callback runs.
                    case 2:
                    case 3:
                    case 4:
                        UIPShop.self.isReShowMainBot = false;
                        UIPShop.self.clickCloseView();
                        break;
                    case 5:
                        // Clicks are locked at once and re-enabled only when the diamond check
                        // fails, so after a purchase with enough diamonds the card stays locked
                        // until initPosAndActive runs again; the callback runs in both cases.
                        isCanClick = false;
                        bool isshield = UIDataUtil.isEnoughResourse("Diamonds", uide.sEntity.Diamonds);
                        if(!isshield)
                        {
                            isCanClick = true;
                        }
                        break;
                    case 0:
                        string curChannel=UIDataUtil.getChannelForPayMoney();
                        //判断渠道需要判断
                        if(curChannel == "mumayi"){
                            string moneyStr = inp_money.text.Trim();
                            int money = Toolkit.NumEx.stringToInt(moneyStr);

                            if(money <= 0){
                                isCanClick = true;
                                UIDataUtil.noticeInfo(ti_inp_money_str,Color.red);
                                isOk = false;
                            }
                        }
                        break;
                    default:
                        break;
                    }
                    if(isOk){
                        if(callBack!=null){
                            callBack(backO);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// First half of the flip: squashes the card horizontally from full width to 0.01 over 0.2 s,
    /// reusing an existing TweenScale if there is one. The finish message names playEffect as a
    /// string, so that method name must not change.
    /// </summary>
    private void addEffect()
    {
        TweenScale ts;
        //初始化一个TweenScale
        Vector3 vc = Vector3.one;
        ts = this.gameObject.GetComponent<TweenScale>();
        if(ts == null){
            ts = this.gameObject.AddComponent<TweenScale>();
        }
        ts.eventReceiver = this.gameObject;
        ts.duration = 0.2f;
        ts.from = vc;

        ts.method = UITweener.Method.Linear;//改变变速度模式
        vc.x = 0.01f;
        ts.to = vc;

        //设置要调用我们特效动画播放完毕代用的方法名:playEffect
        ts.callWhenFinished = "playEffect";
        // Reset before Play so a reused tween starts again from its from value.
        ts.Reset();
        ts.Play (true);
    }
    /// <summary>
    /// Midpoint of the flip: swaps faces while the card is squashed, then plays the same tween in
    /// reverse to expand it, with playBackFinished as the next finish message.
    /// </summary>
    private void playEffect()
    {
        initViewOrInfo ();
        TweenScale ts = this.gameObject.GetComponent<TweenScale>();
        ts.callWhenFinished = "playBackFinished";
        ts.Play (false);
    }
    /// <summary>
    /// Runs after the expand, so isInfo changes only once the flip is complete.
    /// </summary>
    private void playBackFinished(){
        isInfo = !isInfo;
    }

    /// <summary>
    /// Starts a flip only while the info face is showing; the face it reveals comes from isShoInfo,
    /// which backToView clears.
    /// </summary>
    private void playUIButtonScaleEffect(){
        if(isInfo){
            addEffect();
        }
    }

    public void initThisView(CallbackWithParam cb){
        callBack = cb;
        initPosAndActive ();
        viewModel ();
        showView ();
    }

    //定时器，资源 和 建筑 一样的时候才会执行
    private void initTimeSprObjAcitve(bool isSTSpr=true){
        if(timeObj == null){
            return;
        }
        for(int i = 0; i < timeObj.transform.GetChildCount(); i++){
            Transform objI = timeObj.transform.GetChild(i);
            UISprite usS = objI.GetComponent<UISprite>();
            if(usS != null){
                objI.gameObject.SetActive(isSTSpr);
                break;
            }
        }
    }

    /// <summary>
    /// Undoes every flag, widget, pivot and position a previous type may have changed, since the
    /// view builders mostly switch things on or turn labels red. It also stops any running shield
    /// countdown and hides the top-up input.
    /// </summary>
    private void initPosAndActive(){
        isInfo = false;
        isShoInfo = false;
        isCanBuild = true;
        isCanClick = true;
        mainBG.transform.localScale = scale_original;
        infoBtnObj.transform.localPosition = new Vector3(110f,0f,-2f);
        infoBtnObj.transform.localScale = Vector3.one;
        infoBtnObj.SetActive(true);
        needSpr.gameObject.SetActive(true);
        viewObj.SetActive(true);
        viewTimeVal.gameObject.SetActive(true);
        nedObj.SetActive(false);
        infoObj.SetActive(false);
        timeObj.SetActive(false);
        initTimeSprObjAcitve(true);

        viewTit.lineWidth = 200;
        viewTit.maxLineCount = 0;
        viewTit.pivot = UIWidget.Pivot.TopLeft;
        viewTimeMs.pivot = UIWidget.Pivot.Right;
        viewOrdVal.pivot = UIWidget.Pivot.Right;
        viewOrdVal.transform.localPosition = new Vector3(245f,-5.5f,-1f);
        viewTimeMs.transform.localPosition = new Vector3(245f,28f,-1f);
        viewTit.transform.localPosition = new Vector3(-130f,15f,-1f);
        // Cost label back to white because most builders only ever set it red.
        viewXhVal.color = Utl.newColor(255, 255, 255, 255);

        topOther.SetActive(true);

        topBuyDia.SetActive(false);
        topChannelObj.SetActive(false);
        topBuyRes.SetActive(false);

        isGray = false;

        // Runs while isGray is still false, so the icon starts in normal colors.
        resetWPView ();

        //关掉倒计时
        base.CancelInvoke ("buyedShieldTime");

        ti_inp_money_str = "请输入充值金额";
        inp_money.label.text =ti_inp_money_str;
        inp_money.text = ti_inp_money_str;
        inp_money.gameObject.SetActive(false);
        

    }

    /// <summary>
    /// Hides all three possible icon renderers and restores position and scale; initWPView later
    /// enables only the one that matches the item.
    /// </summary>
    private void resetWPView(){
        isSprNotSWF = uide.isSprNotSWFForObject();
        wpSWFOrSpr.transform.localPosition = new Vector3(0f,10f,-0.5f);

        MovieClipBehaviour mcb = wpSWFOrSpr.GetComponent<MovieClipBehaviour>();
        MeshRenderer mr = wpSWFOrSpr.GetComponent<MeshRenderer>();
        UISprite us = wpSWFOrSpr.GetComponent<UISprite>();

        if(mcb!=null)
            mcb.enabled = false;
        if(mr!=null)
            mr.enabled = false;
        if(us!=null)
            us.enabled = false;

        wpSWFOrSpr.transform.localScale = new Vector3(1f,1f,1f);
        UIDataUtil.setGameObjectGrayOrNomor(wpSWFOrSpr,isSprNotSWF,isGray);
    }
    //初始化物品图标
    private void initWPView(string imgName,string swfStr="",string key=""){
        // Sprite items get a trimmed sprite name scaled to fit; other items enable the mesh
        // renderer and load the movie clip by key and SWF. The gray state is applied last, so
        // callers must set isGray first.
        isSprNotSWF = uide.isSprNotSWFForObject();
        MovieClipBehaviour mcb = wpSWFOrSpr.GetComponent<MovieClipBehaviour>();
        MeshRenderer mr = wpSWFOrSpr.GetComponent<MeshRenderer>();
        UISprite us = wpSWFOrSpr.GetComponent<UISprite>();
        if(isSprNotSWF){
            if(us != null)
            {
                us.enabled = true;
                imgName = imgName.Trim();
                UIDataUtil.setUIImgAutoScale(us,imgName);
            }
        }else{
            if(mr != null)
            {
                mr.enabled = true;
            }
            if(mcb != null)
            {
                mcb.enabled = true;
                UIDataUtil.initMovieClipBehaviour(key,mcb,swfStr,imgName);
            }
        }
        UIDataUtil.setGameObjectGrayOrNomor(wpSWFOrSpr,isSprNotSWF,isGray);
    }

    //跟设置大Panel背景是一样的
    private void showView(){
        // Captured once, before any gray tint could overwrite it.
        if(viewBotBGColor == null){
            viewBotBGColor = viewBotBG.color;
        }
        if(isGray){
            mainBG.spriteName = grayBGName;
            viewBotBG.spriteName = "shangcheng_danjiak_grap";
            // Gray mode tints the bottom panel black at alpha 100/255, about 0.39.
            viewBotBG.color  =  new Color(0f,0f,0f,100f / 255f);
        }else{
            mainBG.spriteName = BGName;
            viewBotBG.spriteName = "shangcheng_danjiak";
            viewBotBG.color = viewBotBGColor.Value;
        }
    }

    /// <summary>
    /// Targets the info face and starts the flip; the faces swap at its midpoint.
    /// </summary>
    private void clickInfoBtn(){
        isShoInfo = true;
        addEffect();
    }
    private void backToView(){
        isShoInfo = false;
    }
    /// <summary>
    /// Exactly one of the two faces is active afterwards.
    /// </summary>
    private void initViewOrInfo(){
        viewObj.SetActive(!isShoInfo);
        infoObj.SetActive(isShoInfo);
    }

    //根据模式显示不同的内容
    private void viewModel(){
        switch(curType)
        {
        case 1:
            view_buyRes();
            break;
        case 0:
            view_buyDia();
            break;
        case 3:
            vw_trap();
            break;
        case 4:
            vw_deco();
            break;
        case 5:
            vw_shield();
            break;
        case 6:
            vw_medalBuild();
            break;
        default:
            vw_build();
            break;
        }
    }

    //计算下BotView上的内容位置的摆放
    private void resetViewBotPos(){
        // Width is half the 35-unit cost icon when it is shown, plus the label's relativeSize.x
        // times its scale.x, plus the label's offset; the parent moves right by half of that.
        // Example: icon shown, scaled label width 40 and offset 10 give 67.5, so the parent x
        // becomes 33.75.
        float valWidth = 0f;
        if(needSpr.gameObject.activeSelf){
            valWidth+=35f/2f;
        }
        valWidth+= viewXhVal.relativeSize.x * viewXhVal.gameObject.transform.localScale.x + Mathf.Abs(viewXhVal.gameObject.transform.localPosition.x);

        Vector3 lvc = viewXhVal.transform.parent.gameObject.transform.localPosition;
        lvc.x =  valWidth / 2f;
        viewXhVal.transform.parent.gameObject.transform.localPosition = lvc;
    }

    ///////////////////显示内容和购买灰色基本属性屏蔽或消除///////////////////

    //设置需要购买水晶的方式
    private void view_buyDia(){
        // The cell itself is the callback payload for diamond packs.
        backO = this;
        infoBtnObj.SetActive(false);
        needSpr.gameObject.SetActive(false);
        topOther.SetActive(false);

        bool isProducte =false;
        string diaStr = uide.billingEntity.Diamonds+"";
        string channelID=UIDataUtil.getChannelForPayMoney();
        string tidStr = data.DTexts.getStrByTid(uide.billingEntity.TID);

        // Pack 6 is matched by TID ignoring case; it shows diamonds per time period and is always
        // treated as a paid product, while other packs ask UIDataUtil.
        bool isTimeForDia = TextForKey.TID_DIAMOND_PACK_6.Equals(uide.billingEntity.TID, System.StringComparison.OrdinalIgnoreCase);
        if(isTimeForDia){
            diaStr += "/" + data.DTexts.getStrByTid(TextForKey.TID_TIME_DAYS);
            isProducte = true;
        }else{
            isProducte = UIDataUtil.isProducteForPay();
        }
        //设置显示,一部分用正常水晶，一部分用资源显示
            if(isProducte){
                if(!isTimeForDia){ //Diamonds from acount bank 的这种的商品，是带付费美元标签的显示特殊处理
                    // These two channels show the pack in the resource-style top panel, with the
                    // TID+"_txt" text in place of the diamond count.
                    if(channelID == "Mobile_MM" ||  channelID == "Mobile_CM" ){
                        diaStr = data.DTexts.getStrByTid(uide.billingEntity.TID+"_txt");
                        topBuyRes.SetActive(true);
                        viewResTit.text = tidStr;
                        viewResVal.text = diaStr;
                        viewResOrignVal.text = "";
                    }else{ //默认的是这样显示的
                        topBuyDia.SetActive(true);
                        viewDiaTit.text = tidStr;
                        viewDiaVal.text = diaStr;
                    }
                }else{ //Diamonds 水晶这种的商品显示是特殊处理
                    topBuyDia.SetActive(true);
                    viewDiaTit.text = tidStr;
                    viewDiaVal.text = diaStr;
                }
            }else{
                // Non-product packs show the channel top-up panel, with the same description text
                // on the card and on the info face.
                topChannelObj.SetActive(true);
                infoName.text = tidStr;
                string tidStrMS = data.DTexts.getStrByTid(TextForKey.TID_chongzhishuoming);
                infoVal.text = tidStrMS;

                topChannelMS.text = tidStrMS;
            }
        //图标显示
        string imgName = "shop_" + uide.billingEntity.IconExportName;
        initWPView(imgName,"","");

        //购买的资源，底部框内的显示
        string imgStr = string.Empty;
        // Price text: Mobile_CM puts the integer-truncated amount before the currency mark; other
        // channels put the mark first and append .00, after dividing app and iphone amounts by
        // 100.
        if(isProducte){
            imgStr = UIDataUtil.getRMBMarkString();
            double usd =  uide.billingEntity.USD;
            if(channelID == "Mobile_CM"){
                imgStr = (int)usd+" "+imgStr;
            }else{
                if(channelID == "app" || channelID == "iphone")
                {
                    usd = usd/100d;
                } 
                imgStr = imgStr+ usd + ".00";

                //去小数点后的数据，通常情况下是小数点位置的数据
                string[] strArr = imgStr.Split('.');
                // Appending .00 to a fractional amount leaves two dots; keeping only the first two
                // parts drops the extra one. Example: app with USD 599 gives 5.99, then
                // mark5.99.00, trimmed to mark5.99; USD 6 on another channel gives mark6.00, which
                // has one dot and is kept.
                if(strArr.Length > 2){
                    imgStr = strArr[0]+"."+strArr[1];
                }
            }
        }else{
            imgStr = tidStr;
        }
        viewXhVal.text = imgStr;

        resetViewBotPos();
        // The amount input is shown only for this channel, matching the check in OnClick.
        if(channelID == "mumayi" ){
            //选中input
            inp_money.gameObject.SetActive(true);
        }

    }
    //设置需要购买资源包的方式
    private void view_buyRes(){
        // The map gives the pack's display value, its diamond cost and an original value; an empty
        // display value disables clicking.
        Hashtable htb = uide.getMapResPackBuyVal();
        string valStr = (string)htb["valStr"];
        int cost = (int)htb["cost"];

        if(string.Empty.Equals(valStr)){
            isCanClick = false;
        }
        
        // Resource packs pass uide itself to the callback.
        backO = uide;
        infoBtnObj.SetActive(false);
        topOther.SetActive(false);

        topBuyRes.SetActive(true);
        viewResTit.text = uide.getStrResPackTit();
        viewResVal.text = valStr;
        viewResOrignVal.text = (string)htb["orignStr"];

        string imgName = "shop_" + uide.resPackEntity.IconExportName;
        initWPView(imgName);

        string iconImgName = UIDataUtil.getResUIImgString("Diamonds");
        viewXhVal.text = string.Empty+cost;
        UIDataUtil.setUIImgLessenBy(needSpr, iconImgName, 35f, 35f);

        resetViewBotPos();
        // A cost above the player's diamonds disables clicking and marks the price red, but does
        // not gray the card.
        if(cost > StorageStruct.my.diamond){
            isCanClick = false;
            viewXhVal.color = Color.red;
        }
    }

    /// <summary>
    /// Requires enough medals for BuildCost; when met, the limit from getCanReservationOrderNum is
    /// compared with medalNum. Example: limit 3 with 3 owned makes isCanBuild false, which grays
    /// the card and blocks clicks.
    /// </summary>
    private void vw_medalBuild(){
        if(uide.bEntity != null){
            backO = uide.bEntity;
            string tidStr = data.DTexts.getStrByTid(uide.bEntity.TID);
            string cdTimeStr =UIDataUtil.getNoneStr();
            viewTit.text = tidStr;
            infoName.text = tidStr;
            infoVal.text = data.DTexts.getStrByTid(uide.bEntity.InfoTID);

            
            isCanBuild = StorageStruct.my.medal  >= uide.bEntity.BuildCost;
            if(!isCanBuild){
                nedObj.SetActive(true);
                string inter = data.DTexts.getStrByTid(TextForKey.TID_yuyuexunzhangbuzu);
                needVal.text = inter;
            }else{
                timeObj.SetActive(true);
                viewTimeMs.text = data.DTexts.getStrByTid(TextForKey.TID_SHOP_AVAILABLE);
                string cdStr = uide.getBuildingTimeStr();
                // An empty build time falls back to the none text.
                if(string.Empty.Equals(cdStr)){
                    cdStr = cdTimeStr;
                }
                viewTimeVal.text = cdStr;

                //当前村民大本营等级，获取可以拥有的这种资源的数量
                int canMakeOrderNum = UIDataUtil.getCanReservationOrderNum();
                int curMakeOrderNum = StorageStruct.my.medalNum();
                viewOrdVal.text = curMakeOrderNum+"/"+ canMakeOrderNum;
                isCanBuild = canMakeOrderNum > curMakeOrderNum;
            }
            
            int resNum = uide.bEntity.BuildCost;
            Hashtable htb = UIDataUtil.getNeedMap(uide.bEntity.BuildResource,resNum);
            string imgName = (string) htb["imgName"];
            bool isEnough =  (bool) htb["isEnough"];
            viewXhVal.text = string.Empty+resNum;
            // Unlike the other builders, this one also sets white explicitly.
            if(isEnough){
                viewXhVal.color = Color.white;
            }else{
                viewXhVal.color = Color.red;
            }


            UIDataUtil.setUIImgLessenBy(needSpr, imgName,35f,35f);

            resetViewBotPos();
            isGray = !isCanBuild;
            string exportName = uide.bEntity.ExportName;
            // With SCfg.isReduceResource the icon uses ExportName_ios instead.
            if(SCfg.isReduceResource){
                exportName = uide.bEntity.ExportName_ios;
            }
            initWPView(exportName,uide.bEntity.SWF,uide.bEntity.Name);
        }
    }

    //建筑
    private void vw_build(){
        // Requires the entity's town hall level; when met, the count limit for the current level
        // is compared with how many of this GID the player owns, and reaching it blocks the
        // purchase. Without an entity the card keeps its reset state.
        if(uide.bEntity != null){
            backO = uide.bEntity;
            string tidStr = data.DTexts.getStrByTid(uide.bEntity.TID);
            string cdTimeStr =UIDataUtil.getNoneStr();
            viewTit.text = tidStr;
            infoName.text = tidStr;
            infoVal.text = data.DTexts.getStrByTid(uide.bEntity.InfoTID);

            int thLvl = StorageStruct.my.getTownHallLvl();

            isCanBuild = thLvl >= uide.bEntity.TownHallLevel;
            if(!isCanBuild){
                nedObj.SetActive(true);
                string inter = UIDataUtil.getNeedTownHallStr(uide.bEntity.TownHallLevel);
                needVal.text = inter;
            }else{
                timeObj.SetActive(true);
                viewTimeMs.text = data.DTexts.getStrByTid(TextForKey.TID_SHOP_AVAILABLE);
                string cdStr = uide.getBuildingTimeStr();
                if(string.Empty.Equals(cdStr)){
                    cdStr = cdTimeStr;
                }
                viewTimeVal.text = cdStr;
                
                //当前村民大本营等级，获取可以拥有的这种资源的数量
                int maxOrderNum = data.DTownhallLevels.getNumByLvlAndName(thLvl,uide.bEntity.Name);
                int curOrdNum = StorageStruct.my.buildingNum(uide.bEntity.GID);
                viewOrdVal.text = curOrdNum+"/"+maxOrderNum;
                isCanBuild = maxOrderNum > curOrdNum;
            }

            int resNum = uide.bEntity.BuildCost;
            Hashtable htb = UIDataUtil.getNeedMap(uide.bEntity.BuildResource,resNum);
            string imgName = (string) htb["imgName"];
            bool isEnough =  (bool) htb["isEnough"];
            viewXhVal.text = string.Empty+resNum;
            // Lacking resources only colors the cost red; it does not block the click here.
            if(!isEnough){
                viewXhVal.color = Color.red;
            }

            UIDataUtil.setUIImgLessenBy(needSpr, imgName,35f,35f);

            resetViewBotPos();
            isGray = !isCanBuild;
            string exportName = uide.bEntity.ExportName;
            if(SCfg.isReduceResource){
                exportName = uide.bEntity.ExportName_ios;
            }
            initWPView(exportName,uide.bEntity.SWF,uide.bEntity.Name);
        }
    }
    //陷阱
    private void vw_trap(){
        // Same checks as buildings, but traps are counted by ID and the time always shows the none
        // text.
        if(uide.tEntity != null){
            backO = uide.tEntity;
            string tidStr = data.DTexts.getStrByTid(uide.tEntity.TID);
            string cdTimeStr =UIDataUtil.getNoneStr();
            int thLvl = StorageStruct.my.getTownHallLvl();
            int needThLvl = uide.tEntity.TownHallLevel;
            isCanBuild = thLvl >= needThLvl;

            viewTit.text = tidStr;
            infoName.text = tidStr;
            infoVal.text = data.DTexts.getStrByTid(uide.tEntity.InfoTID);
    

            if(!isCanBuild){
                nedObj.SetActive(true);
                string inter = UIDataUtil.getNeedTownHallStr(uide.tEntity.TownHallLevel);
                needVal.text = inter;
            }else{
                timeObj.SetActive(true);
                viewTimeMs.text = data.DTexts.getStrByTid(TextForKey.TID_SHOP_AVAILABLE);
                viewTimeVal.text = cdTimeStr;

                //当前村民大本营等级，获取可以拥有的这种资源的数量
                int maxOrderNum = data.DTownhallLevels.getNumByLvlAndName(thLvl,uide.tEntity.Name);
                int curOrdNum = StorageStruct.my.trapNum(uide.tEntity.ID);
                viewOrdVal.text = curOrdNum+"/"+maxOrderNum;
                isCanBuild = maxOrderNum > curOrdNum;

            }

            int resNum = uide.tEntity.BuildCost;

            Hashtable htb = UIDataUtil.getNeedMap(uide.tEntity.BuildResource,resNum);
            string imgName = (string) htb["imgName"];
            bool isEnough =  (bool) htb["isEnough"];
            viewXhVal.text = string.Empty+resNum;
            if(!isEnough){
                viewXhVal.color = Color.red;
            }

            UIDataUtil.setUIImgLessenBy(needSpr, imgName,35f,35f);

            resetViewBotPos();
            isGray = !isCanBuild;
            // A required level of -1 hides the whole cell.
            if(needThLvl == -1){
                this.gameObject.SetActive(false);
            }
            initWPView(uide.tEntity.ExportName,uide.tEntity.SWF,uide.tEntity.Name);
        }
    }
    //装饰
    private void vw_deco(){
        if(uide.dEntity != null){
            backO = uide.dEntity;
            string tidStr = data.DTexts.getStrByTid(uide.dEntity.TID);
            string cdTimeStr =UIDataUtil.getNoneStr();
            // Decorations get no info button and a centered one-line title at the card's origin.
            infoBtnObj.SetActive(false);
            viewTit.text = tidStr;
            viewTit.lineWidth = 270;
            viewTit.maxLineCount = 1;
            viewTit.pivot = UIWidget.Pivot.Center;
            Vector3 lvc = new Vector3(0f,0f,-1f);
            viewTit.transform.localPosition = lvc;

            // Gated by the player's experience level rather than the town hall; MaxCount caps how
            // many can be owned.
            int curLvl = StorageStruct.my.lvl;
            int needLvl = uide.dEntity.RequiredExpLevel ;
            isCanBuild = curLvl >= needLvl;
            if(isCanBuild){
                timeObj.SetActive(true);
                viewTimeMs.text = data.DTexts.getStrByTid(TextForKey.TID_SHOP_AVAILABLE);
                viewTimeVal.text = cdTimeStr;
                
                //当前村民大本营等级，获取可以拥有的这种资源的数量
                int maxOrderNum = uide.dEntity.MaxCount;
                int curOrdNum = StorageStruct.my.decoNum(uide.dEntity.ID);
                viewOrdVal.text = curOrdNum+"/"+maxOrderNum;
                isCanBuild = maxOrderNum > curOrdNum;
            }else{
                nedObj.SetActive(true);
                needVal.text = UIDataUtil.getNeedUserLvlStr(needLvl);
            }

            int resNum = uide.dEntity.BuildCost;
            Hashtable htb = UIDataUtil.getNeedMap(uide.dEntity.BuildResource,resNum);
            string imgName = (string) htb["imgName"];
            bool isEnough =  (bool) htb["isEnough"];
            viewXhVal.text = string.Empty+resNum;
            if(!isEnough){
                viewXhVal.color = Color.red;
            }
            
            UIDataUtil.setUIImgLessenBy(needSpr, imgName,35f,35f);

            resetViewBotPos();
            // Gray only for a missing level; a decoration at its count limit keeps normal colors
            // but is still blocked through isCanBuild.
            isGray = curLvl<needLvl;
            initWPView(uide.dEntity.ExportName,uide.dEntity.SWF,uide.dEntity.Name);
        }
    }
    //屏蔽罩
    private void vw_shield(){
        // A shield still in cooldown cannot be bought and is grayed. The time area is reused as a
        // cooldown display: the time value and timer sprite are hidden and both labels are
        // re-pivoted to the left.
        if(uide.sEntity != null){
            backO = uide.sEntity;
            Hashtable htb = shieldBuyedMap();
            isCanBuild = !(bool)htb["isBuyed"];
            isGray = !isCanBuild;

            string tidStr = data.DTexts.getStrByTid(uide.sEntity.TID);

            viewTit.text = tidStr;
            infoName.text = tidStr;
            infoVal.text = data.DTexts.getStrByTid(uide.sEntity.InfoTID);

            timeObj.SetActive(true);
            viewTimeVal.gameObject.SetActive(false);
            initTimeSprObjAcitve(false);
            viewTimeMs.text = data.DTexts.getStrByTid(TextForKey.TID_COOLDOWN);

            viewOrdVal.pivot = UIWidget.Pivot.Left;
            viewTimeMs.pivot = UIWidget.Pivot.Left;
            viewOrdVal.transform.localPosition = new Vector3(0f,-5f,-1f);
            viewTimeMs.transform.localPosition = new Vector3(0f,30f,-1f);

            int resNum = uide.sEntity.Diamonds;
            Hashtable htbNeed = UIDataUtil.getNeedMap("Diamonds",resNum);
            string imgName = (string) htbNeed["imgName"];
            bool isEnough =  (bool) htbNeed["isEnough"];
            viewXhVal.text = string.Empty+resNum;

            if(!isEnough){
                viewXhVal.color = Color.red;
            }

            UIDataUtil.setUIImgLessenBy(needSpr, imgName,35f,35f);
            //初始化背景图
            string icon = "shop_" + uide.sEntity.IconExportName;
            initWPView(icon,"","");

            //低部属性的需要放在 isGray 确认以后，需要调用
            resetViewBotPos();

            // Bought shields tick down every second starting now; others show the full cooldown
            // once.
            shieldCoolDownCD = (long)htb["cooldown"];
            if(isGray){
                base.InvokeRepeating("buyedShieldTime",0f,1f);
            }else{
                viewOrdVal.text = UIDataUtil.getTimeStrMS(shieldCoolDownCD,true);
            }
        }
    }

    /// <summary>
    /// Returns isBuyed and cooldown in milliseconds. Cooldown starts as CooldownS times 1000; the
    /// first stored shield with the same ID subtracts the time since its buyDate. Example:
    /// CooldownS 3600 gives 3600000, and 600000 elapsed leaves 3000000 with isBuyed true. With no
    /// match or an expired one, the full cooldown comes back and isBuyed stays false.
    /// </summary>
    private Hashtable shieldBuyedMap(){
        Hashtable htb = new Hashtable();
        long cooldown = 0;
        bool isBuyed = false;
        //需要先获取购买以后的持续时间
        if(uide.sEntity != null){
            cooldown = uide.sEntity.CooldownS*1000L;
            long cdTime = 0;
            long curBuyDate = 0;
            if(StorageStruct.my.shields != null){
                foreach (NShield ns in StorageStruct.my.shields){
                    if(ns.shieldId == uide.sEntity.ID){
                        curBuyDate = Toolkit.DateEx.newDateLong(false)-ns.buyDate;
                        cdTime = cooldown - curBuyDate;
                        break;
                    }
                }
            }

            if(cdTime > 0){
                cooldown = cdTime;
                isBuyed = true;
            }
        }
        htb.Add("isBuyed",isBuyed);
        htb.Add("cooldown",cooldown);

        return htb;
    }

    /// <summary>
    /// Shows the value, then subtracts one second and stops once it drops below zero. Example: 2500
    /// is shown as 2500, 1500 and 500, then becomes -500 and the repeat is cancelled.
    /// </summary>
    private void buyedShieldTime(){
        viewOrdVal.text = UIDataUtil.getTimeStrMS(shieldCoolDownCD,false);
        shieldCoolDownCD -= 1000;

        if(shieldCoolDownCD<0){
            base.CancelInvoke("buyedShieldTime");
        }
    }

    /// <summary>
    /// Stops the countdown so a hidden or recycled cell keeps no repeating invoke.
    /// </summary>
    private void OnDisable(){
        base.CancelInvoke("buyedShieldTime");
    }
}
