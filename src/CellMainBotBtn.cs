/*
 * Drives one button in the bottom action bar for a selected building or object.
 * initCellMainBtnView places the button at InitX, records which entity kind uide holds, then
 * dispatches on featType to a view method that sets the icon, title, cost and the name of the
 * handler in clickFunStr. OnClick passes the guide check and the isCanClick flag, then calls that
 * handler by name through SendMessage, or hides the bar when no name is set. Boost and
 * troop-request buttons run one-second countdowns, and collect buttons poll every 2.5 seconds;
 * CancelInvoke on disable and destroy stops all of these timers.
 */
using System;
using System.Collections;
using UnityEngine;
using Toolkit;

/// <summary>
/// FeaturesType 5=研究，6=收集，7=出售，8=立即完成, 9=请求军队  10=家族 11=移除
/// 12::可操作城墙  13::旋转城墙  14::家族群发 15:: 英雄  16:家族请求
/// </summary>
public class CellMainBotBtn : UIEventListener
{
    public UILabel timeLab;
    public UILabel titLab;
    public UILabel bvalLab;
    public UISlicedSprite bgS;
    public UISlicedSprite ldS;
    public UISprite wpSr;
    public UISprite lightSr;
    public UISprite zySr;
    public UISprite yspSr;
    public UISprite addSr;
    public GameObject topObj;
    public string clickFunStr;
    public UISubstanceDataEntity uide = new UISubstanceDataEntity();

    #region uide
    /// <summary>
    /// fmTm is the number of steps used by initFromVal for the tween height, and initX is the
    /// button's horizontal slot set by the caller.
    /// </summary>
    int fmTm = 1; float initX = 0;
    /// <summary>
    /// Remaining time in milliseconds; each countdown tick takes 1000 from it.
    /// </summary>
    long remainRT = 0;// 剩余时间
    /// <summary>
    /// Boost and collect set this to false to lock the button until their wait ends; the other
    /// views never change it.
    /// </summary>
    bool isCanClick = true;
    int currBtnType = -1;
    int featuresType = -1; //记录按钮类型
    public int FmTm
    {
        set { fmTm = value; }
        get { return fmTm; }
    }
    public float InitX
    {
        set { initX = value; }
        get { return initX; }
    }
    public int curBtnType
    {
        set { currBtnType = value; }
        get { return currBtnType; }
    }
    public int featType
    {
        set { featuresType = value; }
        get { return featuresType; }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            GLVar.isCanClickScene = false;
        }
        else
        {
        }
    }
    #endregion
    void OnDisable()
    {
        CancelInvoke();
    }

    void OnDestroy()
    {
        CancelInvoke();
    }
    void OnClick()
    {
        // The tutorial guide can block any button that is not its current target.
        if (!UIPGuide.self.isOnClick(gameObject))
        {
            return;
        }
        if (isCanClick)
        {
            // A null, empty or whitespace handler name falls through to hiding the bar.
            if (clickFunStr != null && !string.Empty.Equals(clickFunStr.Trim()))
            {
                // The handler gets its name from the view method run last; DontRequireReceiver
                // means an unknown name does nothing.
                gameObject.SendMessage(clickFunStr, gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                hideBot();
            }
        }
    }
    //添加缓动特效
    void addEffect()
    {
        // The tween is made only once, so its from and to positions are fixed at the object's
        // position on the first call.
        TweenPosition tp = gameObject.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = gameObject.AddComponent<TweenPosition>();
            tp.eventReceiver = gameObject;
            tp.method = UITweener.Method.BounceIn;
            Vector3 from = gameObject.transform.localPosition;
            tp.from = from;
            from.y = from.y + initFromVal(FmTm);
            tp.to = from;
            tp.duration = 0.9f;
        }
        tp.Play(true);
    }
    int initFromVal(int len)
    {
        if (len > 0)
        {
            // Bounce height grows by 35 per step past the first: len 1 gives 130 and len 3 gives
            // 130 + 35 * 2 = 200; zero or negative gives 0.
            return 130 + 35 * (len - 1);
        }
        return 0;
    }

    public void initCellMainBtnView()
    {
        Vector3 init = new Vector3(InitX, 0, -1);
        transform.localPosition = init;
        zySr.transform.localScale = new Vector3(25, 25, 1);

        // Records which entity kind uide holds, checked in this order, so if both stbEnt and
        // stoEnt are set the type is 1.
        if (uide.stbEnt != null)
        {
            curBtnType = 1;
        }
        else if (uide.stoEnt != null)
        {
            curBtnType = 2;
        }
        else if (uide.stdEnt != null)
        {
            curBtnType = 3;
        }
        else if (uide.sttEnt != null)
        {
            curBtnType = 4;
        }
        else
        {
            curBtnType = 0;
        }
        switch (featType)
        {
            case 3:
                boostBtnView();
                break;
            case 1:
                cancelBtnView();
                break;
            case 10:
                clanBtnView();
                break;
            case 6:
                collectBtnView();
                break;
            case 8:
                finishNowBtnView();
                break;
            case 0:
                infoBtnView();
                break;
            case 11:
                removeBtnView();
                break;
            case 9:
                requestTroopsBtnView();
                break;
            case 5:
                researchBtnView();
                break;
            case 7:
                sellBtnView();
                break;
            case 4:
                trainTroopsBtnView();
                break;
            case 2:
                upgradeBtnView();
                break;
            case 12:
                wallCanSelectView();
                break;
            case 13:
                wallRotateView();
                break;
            case 14:
                clanMailView();
                break;
            case 15:
                heroBtnView();
                break;
            case 16:
                clanRequestView();
                break;
            // Any featType without a view method hides the button entirely.
            default:
                gameObject.SetActive(false);
                break;
        }
    }
    void hideBot()
    {
        UIMainBotAnchor.self.hideBottomObj();
    }

    void setBuildNeedResource()
    {
        Database.Building rBent = uide.nextLvlBent;
        int rNeedVal = rBent != null ? rBent.BuildCost : 0;
        // getNeedMap gives the resource icon name and whether the player has enough; only a
        // shortfall recolors the label, so a red label stays red until something else resets it.
        System.Collections.Hashtable rMpSt = UIDataUtil.getNeedMap(rBent.BuildResource, rNeedVal);
        string iconName = (string)rMpSt["imgName"];
        bool isEno = (bool)rMpSt["isEnough"];
        UIDataUtil.setUIImgLessenBy(zySr, iconName, 25, 25);
        bvalLab.text = rNeedVal + string.Empty;
        if (!isEno)
        {
            bvalLab.color = Color.red;
        }
    }
    #region Info button
    public void infoBtnView()
    {
        topObj.SetActive(false);
        string ast = "icon_xiangxishuom";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_INFO");
        clickFunStr = "clickInfoBtn";
    }
    void clickInfoBtn()
    {
        uide.infoView();
    }
    #endregion
    #region Cancel button
    public void cancelBtnView()
    {
        topObj.SetActive(false);
        string ast = "icon_quxiao";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_CANCEL");
        clickFunStr = "clickCancelBtn";
    }
    void clickCancelBtn()
    {
        // 弹出取消提示窗口
        UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
        UIPAlert.self.uide = uide;
        // Both the confirm and the cancel callback receive uide as their argument, and the top
        // panel is hidden so the alert is not covered.
        UIPAlert.self.initView(uide.getStopTitleStr(), uide.getStopConStr(),
            new CallbackWithParam(clickAlertSure), uide,
            new CallbackWithParam(clickAlertCancel), uide);
        NPanelManager.hideTopPanel();
    }
    //当点击取消后确定的方法
    void clickAlertSure(System.Object o)
    {
        UISubstanceDataEntity ruide = (UISubstanceDataEntity)o;
        ruide.cancelSure();
        // After confirming, the cancel path also runs so the bottom bar is rebuilt for the changed
        // object in both cases.
        clickAlertCancel(ruide);
    }
    //当点击取消后取消的方法
    void clickAlertCancel(System.Object o)
    {
        UISubstanceDataEntity ruide = (UISubstanceDataEntity)o;
        UIMainBotAnchor.self.preShowBotView(ruide);
    }
    #endregion

    #region Upgrde button
    public void upgradeBtnView()
    {
        // For this building in the level-0 state, the current building data stands in as the next
        // level, so the shown cost is that of the current level and the click runs repairAC.
        if (uide.bEntity.GID == 15 && uide.sfObject.lvl == 0)
        {//是要塞，如果未建好，不能升级只能，修复
            uide.nextLvlBent = uide.bEntity;
            setBuildNeedResource();
            titLab.text = data.DTexts.getStrByTid("TID_BUTTON_REPAIR");
            clickFunStr = "clickRepairBtn";
        }
        else
        {
            if (uide.nextLvlBent != null)
            {
                setBuildNeedResource();
            }
            else
            {   //满级处理
                // With no next level there is no cost to show, so the cost row is hidden but the
                // upgrade title and handler stay.
                topObj.SetActive(false);
            }
            titLab.text = data.DTexts.getStrByTid("TID_BUTTON_UPGRADE");
            clickFunStr = "clickUpgradeBtn";
        }
        string ast = "icon_chuizi";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 0, -4);
    }
    void clickRepairBtn()
    {
        uide.repairAC();
    }
    void clickUpgradeBtn()
    {
        uide.upgradeView();
    }
    #endregion

    #region Boost button
    public void boostBtnView()
    {
        timeLab.gameObject.SetActive(true);
        long nowTime = Toolkit.DateEx.newDateLong();
        long endTime = uide.getEndTimeForSpeed();
        // Remaining time in milliseconds from the end time to now; only a building entity with no
        // time left takes the priced branch.
        remainRT = endTime - nowTime;
        if (uide.bEntity != null && remainRT <= 0)
        {   //建筑物升级的时候remainRT 是小于0，
            isCanClick = true;
            topObj.SetActive(true);
            UIDataUtil.setUIImgLessenBy(zySr, "icon_diamond_bar", 25, 25);
            bvalLab.text = uide.getSpeedCostDia() + string.Empty;
            timeLab.text = UIDataUtil.getTimeStrMS(uide.getSpeedUTime());
            clickFunStr = "clickBoostBtn";
        }
        else
        {
            topObj.SetActive(false);
            isCanClick = false;
            // Time still left, so the button shows a countdown and stays locked with no handler.
            timeLab.text = UIDataUtil.getTimeStrMS(endTime - nowTime);
            clickFunStr = string.Empty;
        }
        string ast = "shangcheng_shijian";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_BOOST");
        if (remainRT > 0)
        {
            // Ticks every second starting one second from now; boostTimer refreshes the bar once
            // the time runs out.
            InvokeRepeating("boostTimer", 1, 1);
        }
    }

    void boostTimer()
    {
        remainRT -= 1000;
        if (remainRT > 0)
        {
            timeLab.text = UIDataUtil.getTimeStrMS(remainRT);
        }
        else
        {
            // CancelInvoke stops every Invoke on this component, not only this countdown, before
            // the bar is rebuilt for uide.
            CancelInvoke();
            UIMainBotAnchor.self.preShowBotView(uide);
        }

    }
    void clickBoostBtn()
    {
        // The diamond cost is checked again at click time because the balance may have changed
        // since the view was built.
        if (StorageStruct.my.diamond < uide.getSpeedCostDia())
        {   //钻石不够购买
            UIDataUtil.costMoneyBuyDiaAlertView(uide);

        }
        else
        {
            uide.clickBoost();
        }
    }
    #endregion

    #region trainTroops button
    public void trainTroopsBtnView()
    {
        topObj.SetActive(false);
        // buildingId 7 leads to the troop-training panel; any other building gets the
        // spell-creation text, icon and panel.
        bool isBarr = 7 == uide.stbEnt.buildingId;
        string ast = "icon_jian";
        string rVStr = data.DTexts.getStrByTid("TID_BUTTON_TRAIN");
        if (!isBarr)
        {
            ast = "icon_yaoshuip";
            rVStr = data.DTexts.getStrByTid("TID_BUTTON_CREATE_SPELL");
        }
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = rVStr;
        clickFunStr = "clickTrainBtn";
    }
    void clickTrainBtn()
    {
        bool isBarr = 7 == uide.stbEnt.buildingId;
        if (isBarr)
        {
            UIBarrackTrain.self.uide = uide;
            NPanelManager.showTopPanel(UIBarrackTrain.self);
        }
        else
        {
            UICreateSpell.self.uide = uide;
            NPanelManager.showTopPanel(UICreateSpell.self);
        }
    }
    #endregion

    #region Research button
    public void researchBtnView()
    {
        topObj.SetActive(false);
        string ast = "icon_jian";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 5, -4);
        // Only the research view turns these two extra sprites on; no other view in this class
        // touches them.
        yspSr.gameObject.SetActive(true);
        addSr.gameObject.SetActive(true);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_UPGRADE_TROOPS");
        clickFunStr = "clickResearchBtn";
    }
    void clickResearchBtn()
    {
        UITrHResearch.self.uide = uide;
        NPanelManager.showTopPanel(UITrHResearch.self);
    }
    #endregion

    #region Collect buttom
    public void collectBtnView()
    {
        topObj.SetActive(false);
        string ast = UIDataUtil.getResUIImgString("Gold");
        if (uide.stbEnt != null)
        {
            int btnVal = uide.stbEnt.buildingId;
            switch (btnVal)
            {
                // buildingId 3 shows the elixir icon; every other id, and a missing stbEnt, shows
                // gold.
                case 3:
                    ast = UIDataUtil.getResUIImgString("Elixir");
                    break;
                default:
                    ast = UIDataUtil.getResUIImgString("Gold");
                    break;
            }
        }
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_COLLECT");
        initColectState();
    }

    void setCollectStateView(float alp = 1)
    {
        bgS.alpha = alp;
        ldS.alpha = alp;
        lightSr.alpha = alp;
        wpSr.alpha = alp;
    }
    void initColectState()
    {
        // The button starts half transparent, locked and with no handler until collectInvokFun
        // finds something to collect.
        setCollectStateView(0.5f);
        bool isCanShow = true;
        if (uide.sfObject is SGold_Mine)
        {   //当有资源可以收集时显示
            // Polling starts only while storage of the matching resource is below its maximum; a
            // gold mine checks gold and any other object checks elixir.
            isCanShow = StorageStruct.my.getMaxGold() > StorageStruct.my.gold;
        }
        else
        {
            isCanShow = StorageStruct.my.getMaxElixir() > StorageStruct.my.elixir;
        }
        if (isCanShow)
        {
            Invoke("collectInvokFun", 2.5f);
        }
        clickFunStr = string.Empty;
        isCanClick = false;
    }
    void collectInvokFun()
    {   //在可以收集的时候，调用的方法
        if (uide.sfObject != null)
        {
            SBuilding rBd = (SBuilding)uide.sfObject;
            int collectVal = rBd.getResourcesYield();
            if (collectVal > 0)
            {
                setCollectStateView(1f);
                isCanClick = true;
                clickFunStr = "clickCollectBtn";
            }
            else
            {
                // Nothing collected yet, so it checks again every 2.5 seconds until the yield is
                // above zero.
                Invoke("collectInvokFun", 2.5f);
            }
        }
    }

    void clickCollectBtn()
    {
        if (uide.sfObject != null)
        {
            // The state is reset to the locked look before the resources are charged, and polling
            // restarts if storage still has space.
            initColectState();
            SBuilding rBd = (SBuilding)uide.sfObject;
            rBd.chargeResources();
        }

    }
    #endregion

    #region Sell button
    public void sellBtnView()
    {
        topObj.SetActive(false);
        string ast = "icon_sell";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_SELL");
        clickFunStr = "clickSellBtn";
    }
    void clickSellBtn()
    {
        uide.clickSellDecoOrTrap();
    }
    #endregion

    #region FinishNow button
    public void finishNowBtnView()
    {
        float rVs = uide.getFinishNowNeedVal();
        bvalLab.text = rVs + string.Empty;
        bvalLab.pivot = UIWidget.Pivot.Center;
        bvalLab.transform.localPosition = new Vector3(0, -3.5f, 0);
        zySr.gameObject.SetActive(false);
        // Tints the background green with RGB (20, 130, 20) out of 255 and dims the light and
        // border to 120/255, about 0.47 alpha.
        bgS.color = new Color(20.0f / 255.0f, 130.0f / 255.0f, 20.0f / 255.0f, 1.0f);
        lightSr.alpha = 120.0f / 255.0f;
        ldS.alpha = 120.0f / 255.0f;

        string ast = UIDataUtil.getResUIImgString("Diamonds");
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 5, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_SPEEDUP");
        clickFunStr = "clickFinishNowBtn";
    }

    void clickFinishNowBtn()
    {
        uide.clickFinishNow();
    }
    #endregion

    #region requestTroops button
    public void requestTroopsBtnView()
    {

        long endTime = 0;
        int GLVal = UIDataUtil.getGlobalNumValById(9);
        // Cooldown end is the last request time plus global value 9 taken as seconds; with a value
        // of 300 and the last request 100 s ago, remainRT is 200000 ms and the title counts down
        // from 3:20.
        endTime = StorageStruct.my.lastClanRequetTroopTime + (GLVal * 1000L);

        long nowTime = Toolkit.DateEx.newDateLong();
        remainRT = endTime - nowTime;//可以通过此计算出（0：03）之类的显示在标签上
        if (remainRT > 0)
        {   //当冷却时间大于0的时候是不能点击的，
            // During the cooldown the title shows the remaining time and a click only shows a
            // notice.
            clickFunStr = "clickRequestBtnInTimer";
            titLab.text = UIDataUtil.getTimeStrMS(remainRT);
            InvokeRepeating("requestTroopInvoke", 1, 1);
        }
        else
        {
            clickFunStr = "clickRequestBtn";
            titLab.text = data.DTexts.getStrByTid("TID_BUTTON_REQUEST_TROOPS");
        }
        topObj.SetActive(false);
        string ast = "icon_qingqiupaib";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(5, 5, -4);
    }

    void requestTroopInvoke()
    {
        remainRT -= 1000;
        if (remainRT > 0)
        {
            titLab.text = UIDataUtil.getTimeStrMS(remainRT);
        }
        else
        {
            // When the cooldown ends, all invokes stop and the button returns to its request title
            // and handler.
            CancelInvoke();
            clickFunStr = "clickRequestBtn";
            titLab.text = data.DTexts.getStrByTid("TID_BUTTON_REQUEST_TROOPS");
        }

    }
    void clickRequestBtnInTimer()
    {
        UIDataUtil.noticeInfo("TID_TROOP_REQUEST_SENT", Color.red);
    }
    void clickRequestBtn()
    {
        // The handler is swapped first so further clicks during the new cooldown only show the
        // notice.
        clickFunStr = "clickRequestBtnInTimer";
        Net.Client().requestAllianceReinforce();
        int GLVal = UIDataUtil.getGlobalNumValById(9);
        // Restarts the countdown at the full cooldown and stores now as the last request time, so
        // a rebuilt view computes the same remaining time.
        remainRT = GLVal * 1000L;
        StorageStruct.my.lastClanRequetTroopTime = Toolkit.DateEx.newDateLong();
        InvokeRepeating("requestTroopInvoke", 1, 1);
    }
    #endregion

    #region clan button
    public void clanBtnView()
    {
        topObj.SetActive(false);
        string ast = "icon_lianmengdunp";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 5, -4);
        titLab.text = data.DTexts.getStrByTid("TID_TAB_ALLIANCE_CHAT");
        clickFunStr = "clickClanBtn";
    }
    void clickClanBtn()
    {
        UIOwnerAC.self.uide = uide;
        UIOwnerAC.self.tagViewType = UIOwnerAC.ViewType.None;
        NPanelManager.showTopPanel(UIOwnerAC.self);
    }
    #endregion

    #region Remove button
    public void removeBtnView()
    {
        zySr.gameObject.SetActive(false);
        bvalLab.pivot = UIWidget.Pivot.Center;
        bvalLab.transform.localPosition = new Vector3(0, -3.5f, 0);
        if (uide.oEntity != null)
        {
            int rVal = uide.oEntity.ClearCost;
            System.Collections.Hashtable rMmp = UIDataUtil.getNeedMap(uide.oEntity.ClearResource, rVal);
            string icName = (string)rMmp["imgName"];
            bool isEnou = (bool)rMmp["isEnough"];
            bvalLab.text = rVal + string.Empty;
            if (isEnou)
            {
                bvalLab.color = new Color(1, 1, 1, 1);
            }
            else
            {
                bvalLab.color = Color.red;
            }

            UIDataUtil.setUIImgLessenBy(wpSr, icName, 0, 0);
            wpSr.transform.localPosition = new Vector3(0, 5, -4);
            titLab.text = data.DTexts.getStrByTid("TID_BUTTON_CLEAR");
            clickFunStr = "clickRemoveBtn";
        }
    }
    void clickRemoveBtn()
    {
        bool isCanFree = UIDataUtil.isEnoughOrder();
        bool enoughODE = UIDataUtil.isEnoughOrderNotReservartion();
        // Enough builders overall but none left without a reservation: the notice is shown and
        // nothing else happens.
        if (!enoughODE && isCanFree)
        {
            UIDataUtil.noticeInfo("TID_zhangaiyuyue", Color.red);
            return;
        }
        //判断是否足够订单，
        bool isCanRemove = uide.isCanRemove();
        // When removal is not possible, a builder shortfall offers a diamond purchase of a
        // builder; otherwise the bar is hidden and a diamond purchase of resources is offered.
        if (!isCanRemove)
        {   //计算自由订单是否可以购买建筑
            if (!UIDataUtil.isEnoughOrder())
            {   //建筑工匠，是否足够，买建筑
                uide.costDiaBuyBuilderView();
            }
            else
            {   //清空障碍物
                hideBot();
                uide.costDiaBuyResView();
            }

            return;
        }
        else
        {
            // Removal is allowed, so the bottom bar is rebuilt for uide.
            UIMainBotAnchor.self.preShowBotView(uide);
        }
    }

    #endregion

    #region
    void wallCanSelectView()
    {
        topObj.SetActive(false);
        string ast = "icon_duoxuan";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_xuanqu");
        clickFunStr = "clickBtnSelectWall";
    }

    void clickBtnSelectWall()
    {
        // uide.sfObject must be an SBuilding here; the line of walls is selected in the town, and
        // the bar is rebuilt with the wall marked as selected.
        SBuilding rsb = (SBuilding)uide.sfObject;
        STown.self.selectTheLineWall(rsb);
        uide.isSelectedWall = true;
        UIMainBotAnchor.self.preShowBotView(uide, false);
    }

    void wallRotateView()
    {
        topObj.SetActive(false);
        string ast = "icon_xuanzhuan";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_xuanzhuan");
        clickFunStr = "clickBtnWallRotate";
    }

    void clickBtnWallRotate()
    {
        STown.self.rotateSelectTheLineWall();
    }

    void clanMailView()
    {
        topObj.SetActive(false);
        string ast = "icon_qunyoujian";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_qunfayoujian");
        clickFunStr = "clickBtnClanMail";
    }

    void clickBtnClanMail()
    {
        UIPAlert.self.viewType = UIPAlert.AlertViewType.ClanMail;
        // Opens the alert in its clan mail mode with empty texts and no callbacks.
        UIPAlert.self.initView(string.Empty, string.Empty, null, null, null, null, 0);

    }

    void heroBtnView()
    {
        topObj.SetActive(false);
        string ast = "icon_hero";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_hero");
        clickFunStr = "clickHeroBtn";
    }

    void clickHeroBtn()
    {
        UIPHero.self.uide = uide;
        NPanelManager.showTopPanel(UIPHero.self);
    }

    void clanRequestView()
    {
        topObj.SetActive(false);
        string ast = "icon_lianmengnews";
        UIDataUtil.setUIImgLessenBy(wpSr, ast, 0, 0);
        wpSr.transform.localPosition = new Vector3(0, 10, -4);
        titLab.text = data.DTexts.getStrByTid("TID_lianmengxiaoxi");
        clickFunStr = "clickClanRequestBtn";
    }
    void clickClanRequestBtn()
    {
        UIOwnerAC.self.uide = uide;
        // Same panel as the clan button, but opened on the clan request view instead of None.
        UIOwnerAC.self.tagViewType = UIOwnerAC.ViewType.ClanRequest;
        NPanelManager.showTopPanel(UIOwnerAC.self);
    }
    #endregion
}
