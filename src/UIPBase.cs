/*
 * A base panel for the UI, built on NAbsPanel, that supplies a show path, a close path and a
 * shared handler for server replies. Showing runs showWithEffect and then refreshPanel, whose
 * initBaseView resets the per-show state, sizes the panel, adds the scale effect and then calls
 * the subclass hook initSelfView. Closing goes through clickCloseView, which passes "hideTHView"
 * to UIDataUtil.closeScale. hideTHView then removes the top panel, may show the bottom bar again
 * and runs operateWhenCloseView. procNetwork hands each reply to the virtual handleNetwork, which
 * switches on the interface name and updates global state and other panels through their static
 * self fields. A helper also places an extra bar next to a UISlider.
 */
using System;
using UnityEngine;
using System.Collections;
using Toolkit;

public class UIPBase : NAbsPanel
{
    #region fields
    /// <summary>
    /// Passed to UIMainBotAnchor.preShowBotView when the panel closes. Its isAddNewSFUnit result
    /// can stop the bottom bar from being shown again.
    /// </summary>
    public UISubstanceDataEntity uide;
    public UIArmsDataEntity uade;
    /// <summary>
    /// Set to true on every initBaseView. Subclasses may change it after that, and hideTHView reads
    /// it when the panel closes.
    /// </summary>
    private bool _isReShowMainBot = true;
    #endregion

    #region properties

    public bool isReShowMainBot 
    {
        get
        {
            return _isReShowMainBot;
        }

        set
        {
            _isReShowMainBot = value;
        }
    }
    #endregion

    #region 界面模态 处理输入组件状态


    /// <summary>
    /// Loaded lazily. When the field is null, the getter fills it from SCfg.self.uiCamera, so the
    /// null assigned by initBaseView makes the next read fall back to that camera.
    /// </summary>
    private UICamera _curInpInCamera;
    public UICamera curInpInCamera
    {
        get 
        {
            if (_curInpInCamera == null)
            {
                _curInpInCamera = SCfg.self.uiCamera;
            }
            return _curInpInCamera;
        }
        set 
        {
            _curInpInCamera = value;
        }
    }
    /// <summary>
    /// Cleared on every initBaseView, so a panel starts each show with no input selected.
    /// </summary>
    private UIInput _curInp;
    public UIInput curInp
    {
        get 
	    {
            return _curInp;
		}
        set 
	    {
            _curInp = value;
		 }
    }
    #endregion
    #region 默認操作
    /// <summary>
    /// 关闭组件的默认调用方法
    /// </summary>
    private void OnClick()
    {
        // The default click closes the panel only when UIPGuide.self.isOnClick accepts this
        // object. Subclasses can declare their own OnClick to change this.
        if (UIPGuide.self.isOnClick(gameObject))
        {
            clickCloseView();
        }
       
    }
    #endregion
    #region 面板显示与隐藏
    public override void showPanel()
    {
        // The show effect starts before the content is built by refreshPanel.
        showWithEffect();
        refreshPanel();
    }

    public override void hidePanel()
    {
        hideWithEffect(false);
    }

    public override void refreshPanel()
    {
        initBaseView();
    }
    #endregion
    #region view method

    public GameObject boxWrapObj;
    public UISlicedSprite shaderSSpr;

    /// <summary>
    /// 是否添加缩放效果
    /// </summary>
    public virtual bool isAddScaleEffect()
    {
        return true;
    }

    /// <summary>
    /// 是否添加碰撞框
    /// </summary>
    public virtual bool isAddBoxCollider()
    {
        return true;
    }

    /// <summary>
    /// 子类的界面初始化
    /// </summary>
    public virtual void initSelfView()
    {
    }

    /// <summary>
    /// 关闭界面时子类的逻辑操作
    /// </summary>
    public virtual void operateWhenCloseView()
    {
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    private void initBaseView()
    {
        // Resets the per-show state before the subclass hook runs, so values set inside
        // initSelfView, such as isReShowMainBot, are the ones that count.
        isReShowMainBot = true;//关闭界面时， 显示底部界面
        curInp = null;
        curInpInCamera = null;

        // isAddBoxCollider is passed to autoSize, so subclasses that return false get no collider
        // from this step.
        UIDataUtil.autoSize(gameObject, shaderSSpr,isAddBoxCollider());

        // When isAddScaleEffect is true, the effect goes on boxWrapObj if that is assigned, and
        // otherwise on the whole panel.
        if (isAddScaleEffect())
        {
            if (boxWrapObj != null)
            {
                UIDataUtil.addScaleEffect(boxWrapObj, gameObject);
            }
            else 
            {
                UIDataUtil.addScaleEffect(gameObject);
            }
        }
        // The subclass builds its own content after the base setup above.
        initSelfView();
        // A global one-time flag: whichever panel is shown first starts initAllBuidingSwf, and
        // later shows skip it.
        if (!UIDataUtil.isLoadAllBuidingSwf)
        {
            UIDataUtil.initAllBuidingSwf();
            UIDataUtil.isLoadAllBuidingSwf = true;
        }
    }

    /// <summary>
    /// 关闭自身界面
    /// </summary>
    public void  clickCloseView()
    {
        // The method name "hideTHView" is handed to closeScale as text, so renaming hideTHView
        // means changing this string as well.
        UIDataUtil.closeScale(gameObject,"hideTHView");
    }
    private void hideTHView()
    {
        // Acts only when this panel is NPanelManager.topPanel. Otherwise nothing happens, and
        // operateWhenCloseView is not called either.
        if (NPanelManager.topPanel == this)
        {
            NPanelManager.hideTopPanelImmed();
            //处理底部建筑面板是否关闭的状态
            bool isNS = uide != null? uide.isAddNewSFUnit() : false;
            if (isReShowMainBot && !isNS)//不处理底部按钮
            {
                UIMainBotAnchor.self.preShowBotView(uide, true);
            }
            //进行子类的逻辑操作
            operateWhenCloseView();
        } 
    }
    #region 添加UISlider的并行进度条
    public GameObject addUISliderNextView(GameObject r2 ,UISlider uis ,string objName ,float curRate ,float addRate)
    {
        if (uis != null)
        {
            // The bar is scaled to the width for curRate + addRate. For example, with fullSize
            // (200, 20), curRate 0.4 and addRate 0.25: posX = 80, barX = 50 + 80 = 130, and the
            // scale is (130, 20, 1) at the fixed position (1, 0, -1).
            Vector2 ssFullSize = uis.fullSize;
            float posX = ssFullSize.x * curRate;
            Vector3 pos = new Vector3(1, 0, -1);
            float barX = ssFullSize.x * addRate + posX;
            Vector3 scale = new Vector3(barX, ssFullSize.y, 1);
            r2 = addUISliderNextView( r2, uis ,objName, pos, scale);
        }
        return r2;
    }
    public GameObject addUISliderNextView(GameObject r2 ,UISlider uis ,string objName ,Vector3 pos , Vector3 scale)
    {
        if (uis == null)
        {
            return r2;
        }
        // A missing slider or foreground leaves r2 unchanged, which may be null.
        Transform foranimat = uis.foreground;
        if (foranimat == null)
        {
            return r2;
        }
        UISlicedSprite fgSS = foranimat.GetComponent<UISlicedSprite>();

        // When no object is given, a child of the slider with the requested name is reused, so
        // repeated calls do not add duplicates.
        if (r2 == null)
        {
            Transform objT = uis.transform.FindChild(objName);
            if (objT != null)
            {
                r2 = objT.gameObject;
            }
        }

        // Otherwise a left-pivoted sliced sprite is made under the slider. It borrows the
        // foreground's atlas and sits at depth 0.
        if (r2 == null)
        {
            r2 = newGameObject(objName);
           
            UISlicedSprite r2SS = r2.AddComponent<UISlicedSprite>();
            r2SS.atlas = fgSS.atlas;
            r2SS.spriteName = "icon_xueliangt";
            r2SS.color = new Color(0.627451f, 0.627451f, 0.627451f, 1f);
            r2SS.depth = 0;

            r2.transform.parent = uis.transform;
            r2.transform.localRotation = Quaternion.identity;
            r2SS.pivot = UIWidget.Pivot.Left;//设置为水平靠左

        }

        // Scale and position are set on every call, whether the object was found or created, and
        // the object is switched on.
        r2.transform.localScale = scale;
        r2.transform.localPosition = pos;
        r2.SetActive(true);

        return r2;
    }
    #endregion
    #region 添加新对象
    /// <summary>
    /// The new object gets the same layer as this panel.
    /// </summary>
    public GameObject newGameObject(string gname)
    {
        GameObject newGO = new GameObject(gname);
        newGO.layer = gameObject.layer;
        return newGO;
    }
 
    #endregion
    #endregion

    #region 界面回应网络处理函数

    /// <summary>
    /// 网络结果处理集合类
    /// </summary>
    /// <param name="netData">为 所有继承自NAbsPanel的通用类。</param>
    public override void  procNetwork(OnNetWorkData netData)
    {
        // Every server reply for this panel goes through the virtual handleNetwork, so subclasses
        // can add cases or replace the handling.
        handleNetwork(netData);
    }

    /// <summary>
    /// 界面支持网络处理的方法， 具体参照 UIDataUtil 的 onWebProcessWithTip 方法
    /// </summary>
    /// <param name="netData">包含网络请求的基本额数据</param>
    public virtual void handleNetwork(OnNetWorkData netData)
    {
        // Dispatches on netData.interfaceName. Names without a case are ignored, and each case
        // trusts netData.obj to hold the type it casts to.
        switch (netData.interfaceName)
        {
            case "onLogin":
            case "onGoHome":
                // netData.obj is an int count. A value of 0 or less builds the player's own town,
                // while a positive value opens UIPBeFightedNote with that value as its countdown.
                GLVar.currMode = GLVar.Mode.normal;
                int bfiTimes = (int)netData.obj;
                if (bfiTimes <= 0)
                {
                    //城镇整体数据
                    STown.self.init(StorageStruct.my, new CallbackNoneParam(UIPCloud.self.initPreAttTargetView));
                }
                else 
                {
                    UIPBeFightedNote.self.bfiTimes = bfiTimes;
                    NPanelManager.showTopPanel(UIPBeFightedNote.self);
                }
                break;
            case "onSetNameBack":
                // Only codes -2 and 13 show a notice. Any other code passes through silently.
                switch (netData.succ)
                {
                    case -2:
                        UIDataUtil.noticeInfo("TID_INVALID_NAME", Color.red);
                        break;
                    case 13:
                        UIDataUtil.noticeInfo("TID_mingchengbuhefa", Color.red);
                        break;
                }
                break;
            case "onMailsForPage":
            case "mailsBack":
                UIPMyAnchor.self.emailBtnObj.SetActive(true);
                break;
            case "onGetNewEmail":
                UIPMyAnchor.self.refreshMailPrompt(true);//刷新提示
                break;
            case "onMailsSummary":
                // Marks all data as loaded. The attack report opens only when there is at least
                // one entry in beFigthed.lst.
                GLVar.isLoadedAllData = true;
                if (StorageStruct.my.beFigthed != null && StorageStruct.my.beFigthed.lst.Count > 0)
                {
                    UIPBeFightedNote.self.isFighted = true;
                    NPanelManager.showTopPanel(UIPBeFightedNote.self, true, true);
                }
                break;
            case "onPlayerTopsBack":
                UIPMyAnchor.self.topsBtnObj.SetActive(true);
                break;
            case "onGetActivity":
                // With at least one activity, the activity button and task prompt are refreshed. A
                // top-ranking activity whose type is 17 also triggers a getOrderTop(0, 10)
                // request.
                if (StorageStruct.my.activitys != null && StorageStruct.my.activitys.Count > 0)
                {
                    UIPMyAnchor.self.activityBtnObj.SetActive(true);
                    UIPMyAnchor.self.preFreshTaskPrompt();
                    StActivity stkV = StorageStruct.my.getTopMoneyActivity();
                    if (stkV != null && stkV.getHD().Type == 17)
                    {
                        Net.Client().getOrderTop(0, 10);

                    }
                }
                break;
            case "onFindOthers":
            case "onFindOthers2":
            case "onRevengeBack":
            case "onRevenge2":
            case "onRevenge3":
            case "onPveBack":
            case "onFindOthersForMedal":
                // Codes -2, -6 and -7 each return to normal mode, show their notice and reopen the
                // cloud view. Any other code starts a fight, but only if a target exists and the
                // cloud panel is active.
                switch (netData.succ)
                {
                    case -2:
                        GLVar.currMode = GLVar.Mode.normal;
                        UIDataUtil.noticeInfo("TID_siliao_meiren", Color.red);
                        UIPCloud.self.openCloudView();
                        break;
                    case -6:
                        GLVar.currMode = GLVar.Mode.normal;
                        UIDataUtil.noticeInfo("TID_ATTACK_FAIL_TARGET_ONLINE", Color.red);
                        UIPCloud.self.openCloudView();
                        break;
                    case -7:
                        GLVar.currMode = GLVar.Mode.normal;
                        UIDataUtil.noticeInfo("TID_ATTACK_FAIL_SHIELD", Color.red);
                        UIPCloud.self.openCloudView();
                        break;
                    default:
                        if (StorageStruct.targert != null && UIPCloud.self.gameObject.activeSelf)
                        {
                            GLVar.currMode = GLVar.Mode.fight;
                            UIDataUtil.initAttackObj();
                            // A search for a medal target marks the loot as a medal attack before
                            // the town and battle are set up.
                            if (netData.interfaceName == "onFindOthersForMedal")
                            {
                                StorageStruct.attLoot.isMedalAttack = true;
                            }
                            STown.self.init(StorageStruct.targert , new CallbackNoneParam(UIPCloud.self.initPreAttTargetView));
                            SCfg.self.battle.begain(StorageStruct.attLoot.allArmyNum, StorageStruct.targert);
                            // For the three revenge replies, the mail found by GLVar.mailRevengeId
                            // stops offering revenge.
                            if (netData.interfaceName == "onRevenge2" || netData.interfaceName == "onRevenge3" || netData.interfaceName == "onRevengeBack")
                            {
                                StAttackMail attackMail = StorageStruct.my.getStAttMailBy(GLVar.mailRevengeId);
                                if (attackMail != null)
                                {                                   
                                    attackMail.isShowRevenge = false;
                                }                                 
                            }
                            // The revenge id is cleared once a fight starts, whatever the
                            // interface was.
                            GLVar.mailRevengeId = 0;
                        }
                        break;
                }
                break;
            case "replayTargetBack":
            case "visitTargetBack":
            case "onViewUser2":
            case "onViewReport2":
                if (StorageStruct.targert != null)
                {
                    STown.self.init(StorageStruct.targert ,new CallbackNoneParam(UIPCloud.self.initPreAttTargetView));
                }
                break;
            #region 军队集合相关
          
            case "fastFinishTrainArmy":     // 加速训练军队
                UIPMyAnchor.self.initVisitSelfView();
                break;
            #endregion
            #region 聊天，宣战 通知相关
            case "onGetNewChatsBack":
            case "onGetNewPrivateChats":
            case "onGetNewAllianceChats":
            case "onNewAllianceEvent":
                UIPMyAnchor.self.refreshChatPrompt(true);
                UIPMyAnchor.self.initNoteInfoView();
                break;
            #endregion
            #region 联盟相关
            case "onGetNewJoinRequest":
            case "onGetNewNeedHelps":
                // The alliance castle prompt lights up only in normal mode and only when the
                // castle exists.
                if (GLVar.currMode == GLVar.Mode.normal && GLVar.allianceCastle != null)
                {
                    GLVar.allianceCastle.setPromptImg(true);
                }
                break;
            case "onJoinAlliance":
            case "onAcceptedInvite":
                // Codes 0 and 1 count as sent. Codes 10, 11 and 12 show their failure text, and
                // any other code shows nothing.
                switch (netData.succ)
                {
                    case 0:
                    case 1:
                        UIDataUtil.noticeInfo("TID_fasongchenggong", Color.green);
                        break;
                    case 10:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED", Color.red);
                        break;
                    case 11:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_ALREADY_SENT", Color.red);
                        break;
                    case 12:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_FULL", Color.red);
                        break;
                }
                break;
            case "onGetNAllianceCharacters":
                break;
            case "onReinforceAlliance":
                switch (netData.succ)
                {
                    case 0:
                    case 1:
                        // The pending troop map holds the request id ("rid") and the troop id
                        // ("gid") of the reinforcement just sent. It is cleared below, so each
                        // reply is applied only once.
                        if (StorageStruct.my.clanCurTroopMap != null)
                        {
                            bool isCloseView = false;
                            int rid = (int)StorageStruct.my.clanCurTroopMap["rid"];
                            int gid = (int)StorageStruct.my.clanCurTroopMap["gid"];
                            StCharacter stc = StorageStruct.my.getStChaByGid(gid);
                            // One troop of that kind is used up. If none is left, or the troop is
                            // unknown, the visit view is closed.
                            if (stc != null && stc.num > 0)//增援后减少兵数
                            {
                                stc.num--;
                            }
                            else
                            {
                                isCloseView = true;
                            }
                            StClanRequestTroop clanRequestTroop = StorageStruct.my.getClanRequestTroop(rid);
                            if (stc != null)
                            {
                                // The request's used space grows by that troop's HousingSpace
                                // before the troop is removed from the pending cache.
                                clanRequestTroop.usedSpace += stc.character().HousingSpace;//目前的容量加上这个兵种容量
                            }
                            StorageStruct.my.removeTroopArmy(rid, gid);//在兵种临时缓存里面删除

                            StorageStruct.my.clanCurTroopMap = null;

                            // A full request also closes the view. For example, usedSpace 15 with
                            // housing 5 reaches 20, and if maxSpace is 20 the view closes.
                            if (clanRequestTroop.usedSpace >= clanRequestTroop.maxSpace)
                            {
                                isCloseView = true;
                            }
                            if (isCloseView)
                            {
							    UIPVisit.self.clickCloseUIPVisitView();
                            }
                        }
                        break;
                    // Code -2 marks the request as full by setting usedSpace to maxSpace, and
                    // always closes the visit view.
                    case -2://没有足够兵临时关闭面板
                        if (StorageStruct.my.clanCurTroopMap != null)
                        {
                            int rid = (int)StorageStruct.my.clanCurTroopMap["rid"];
                            StClanRequestTroop clanRequestTroop = StorageStruct.my.getClanRequestTroop(rid);
                            clanRequestTroop.usedSpace = clanRequestTroop.maxSpace;
                            StorageStruct.my.clanCurTroopMap = null;
                        }
                        UIPVisit.self.clickCloseUIPVisitView();
                        break;
                }
                break; 
            #endregion
            case "onRefreshAlliance":
            case "onCreateAlliance":
            case "onCreateAlliance2":
            case "onQuitAlliance":
            case "onDisbandAlliance":
                // Only non-negative codes are applied. Quitting or disbanding replaces the
                // alliance with an empty one and clears clan chat, and then the castle is
                // reinitialised.
                if (netData.succ >= 0)
                {
                    if ("onDisbandAlliance".Equals(netData.interfaceName) || "onQuitAlliance".Equals(netData.interfaceName))
                    {
                        StorageStruct.my.alliance = new StAlliance();
                        StorageStruct.my.clearClanChat();//退出清楚内存的聊天信息
                    }
                    if (GLVar.allianceCastle != null)
                    {
                        GLVar.allianceCastle.init();
                    }
                }
                break;
            case "onRefreshResource":
                if (netData.succ >= 0)
                {
                    // obj holds three ints, which are passed in order to
                    // changeResAndResetAllocation.
                    int[] obj = (int[])netData.obj;
                    UIDataUtil.changeResAndResetAllocation(obj[0], obj[1], obj[2]);
                }
                break;
                #region 东南亚 日 支付
            case "onGetOrderNotifys":
                if (netData.succ >= 0)     //服务器通知充值事件。
                {
                    // Each notified order is acknowledged to the server by its id and reported
                    // through OnChargeSuccess. This case keeps no record of orders already
                    // handled.
                    ArrayList param = (ArrayList)netData.obj;
                    if (param != null && param.Count > 0)
                    {
                        foreach (Hashtable callback in param)
                        {
                            string orderID = ((int)callback["orderId"]).ToString();
                            int id = (int)callback["id"];
                            Net.Client().deleteOrderNotifys(id);    // 向服务器发送确认通知的消息。
                            TaklingData.self.OnChargeSuccess(orderID, id);
                        }
                    }
                }
                break;
            case "onGetDiamondBack":
                UIPRequestLoading.self.closeRLoadView();
                ArrayList orders = (ArrayList)netData.obj;
                // An order id already recorded in StorageStruct.my is skipped. Recording it before
                // the diamonds are added means a repeated id, even within the same list, adds
                // diamonds only once.
                foreach (Hashtable order in orders)
                {
                    string orderID = ((int)order["orderId"]).ToString();
                    int diamond = (int)order["diamond"];
                    int id = (int)order["id"];
                    bool isAdded = StorageStruct.my.isContainOrder(id);
                    if (!isAdded)
                    {
                        StorageStruct.my.recordAddedOrder(id);
                        Net.Client().deleteOrderNotifys(id);
                        TaklingData.self.OnChargeSuccess(orderID, id);
                        UIDataUtil.changeResAndResetAllocation("Diamonds", diamond);
                    }
                }
                UIPMyAnchor.self.initVisitSelfView();
                UIDataUtil.noticeInfo("TID_goumaichenggong", Color.green);
                // After a purchase the shop closes, but only when it is the top panel.
                if (NPanelManager.topPanel == UIPShop.self)
                {
                    clickCloseView();
                }
                break;
            case "onGetDiamond2":
                if (netData.succ >= 0)
                {
                    // On success obj is the player's new diamond total, which replaces the stored
                    // value outright.
                    StorageStruct.my.diamond = (int)netData.obj;
                    UIDataUtil.noticeInfo("TID_goumaichenggong", Color.green);
                }
                if (NPanelManager.topPanel == UIPShop.self)
                {
                    clickCloseView();
                }
                break;
            #endregion
            case "onSaveMyInviter":
                // Any non-negative code counts as success, and a negative code shows the failure
                // text.
                if (netData.succ >= 0)
                {
                    UIDataUtil.noticeInfo("TID_yaoqingmachenggong", Color.green);
                }
                else
                {
                    UIDataUtil.noticeInfo("TID_yaoqingmashibai", Color.red);
                }
                break;
            case "onRefreshUserBase":
                if (GLVar.currMode == GLVar.Mode.normal)
                {
                    UIPMyAnchor.self.initVisitSelfView();
                }
                break;
        }
    }
    #endregion
}
