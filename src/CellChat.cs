/*
 * Renders one entry of the clan stream as a chat message, a join request, a troop request or a
 * clan event, chosen by the type passed to initCellChatView. The caller sets the matching public
 * data field (curCN, joinRequest, stRT or stCE) before that call. initCellChatView caches
 * localized button texts and the label offset, then initView dispatches to one builder. Each
 * builder fills the header through initTopView and measures the content label. It then stretches
 * the background to that height and rebuilds the click collider through resetBgBox. Button clicks
 * open a confirm dialog or troop picker, send a network request, update local storage and call
 * back the owner.
 */
using System;
using UnityEngine;

public class CellChat : UIEventListener
{
    public UILabel lvlLab;
    public UILabel nameLab;
    public UILabel chatContLab;
    public UILabel sendTimeLab;
    public UILabel btn1Lab;
    public UILabel btn2Lab;
    public UILabel requestTroopLab;

    public UISlicedSprite bgSSpr;
    public GameObject botObj;
    public GameObject btn1Obj;
    public GameObject btn2Obj;
    public GameObject djBoxObj;
    public UISlider troopSSpr;

    /// <summary>
    /// Data for view type 0 and any unlisted type; initChatView, clickBtn1 and resetBgBox read it.
    /// </summary>
    public CocService.NChat curCN;
    /// <summary>
    /// Data for view type 1; the accept and reject flows pass it through the dialog as payload.
    /// </summary>
    public StJoinClanRequst joinRequest;
    public StClanEvent stCE;
    public StClanRequestTroop stRT;

    /// <summary>
    /// Backing field for createTime; initTopView sets it only when the entry date is positive.
    /// </summary>
    private long _creatTime = 0;
    private CallbackWithParam exceFunOnClick;
    private CallbackWithParam exceFunClickBtn1;
    private CallbackWithParam exceFunClickBtn2;
    /// <summary>
    /// Absolute y offset of the content label, captured once in initCellChatView and used as the
    /// top margin in every height calculation.
    /// </summary>
    private float localH = 0;

    private string rejectStr = string.Empty;
    private string acceptStr = string.Empty;
    private string donateStr = string.Empty;

    /// <summary>
    /// Stays -1 until initCellChatView runs; 1 is a join request, 2 a troop request, 3 a clan
    /// event, anything else a chat.
    /// </summary>
    private int _viewType = -1;


    /// <summary>
    /// Reapplies the tint and collider each time the cell is enabled; before initialization
    /// viewType is -1, so the tint stays white.
    /// </summary>
    void OnEnable()
    {
        resetBgBox();
    }

    void OnClick()
    {
        if (exceFunOnClick != null)
        {
            exceFunOnClick(this);
        }
    }

    public long createTime
    {
        set { _creatTime = value; }
        get { return _creatTime; }
    }

    public int viewType
    {
        set { _viewType = value; }
        get { return _viewType; }
    }

    /// <summary>
    /// Strings and localH are loaded before initView because the builders use them. The optional
    /// button callbacks stay null when omitted, and every handler checks for null before calling
    /// one.
    /// </summary>
    public void initCellChatView(int type, CallbackWithParam exceFunWhenClick, CallbackWithParam exceFunWhenClickBtn1 = null, CallbackWithParam exceFunWhenClickBtn2 = null)
    {
        viewType = type;
        rejectStr = data.DTexts.getStrByTid("TID_BUTTON_REJECT");
        acceptStr = data.DTexts.getStrByTid("TID_BUTTON_ACCEPT");
        donateStr = data.DTexts.getStrByTid("TID_STREAM_DONATE_BUTTON");
        // Only the second button gets its text here; each builder sets the first button's text.
        btn2Lab.text = rejectStr;

        // Abs turns a downward offset into a positive margin, e.g. y = -35 gives 35.
        localH = Math.Abs(chatContLab.transform.localPosition.y);

        initView();

        exceFunOnClick = exceFunWhenClick;
        exceFunClickBtn2 = exceFunWhenClickBtn2;
        exceFunClickBtn1 = exceFunWhenClickBtn1;
    }



    /// <summary>
    /// Resets the first button to x 200 and shows it before every build, because the chat and troop
    /// builders move or hide it.
    /// </summary>
    private void initView()
    {
        btn1Obj.transform.localPosition = new Vector3(200, -40, 0);
        btn1Obj.SetActive(true);

        switch (viewType)
        {
            case 1:
                initClanJoinReView();
                break;
            case 2:
                btn1Lab.text = donateStr;
                initClanRequestTroopView();
                break;
            case 3:
                initClanEventView();
                break;
            // Type 0 and any other value, including -1, fall back to the chat view.
            default:
                initChatView();
                break;
        }
    }


    /// <summary>
    /// Fills the header name and an elapsed-time label made from the entry-age template with the
    /// formatted gap between now and cdate. When cdate is 0 or less the time label is empty and
    /// createTime keeps its old value.
    /// </summary>
    private void initTopView(int lvl, string uname, long cdate)
    {
        lvlLab.text = string.Empty;
        bool hlvl = lvl > 0;
        hlvl = false;
        djBoxObj.SetActive(hlvl);
        nameLab.text = uname;
        string dysj = string.Empty;
        if (cdate > 0)
        {
            createTime = cdate;
            dysj = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
            long third = Toolkit.DateEx.newDateLong() - cdate;
            string thirdStr = UIDataUtil.getTimeStrMS(third);
            dysj = UIDataUtil.getRepleaseStr(dysj, thirdStr);
        }
        sendTimeLab.text = dysj;
    }

    /// <summary>
    /// Sets the background's y scale to the height rounded up, e.g. 87.3 gives 88; zero or negative
    /// heights leave the scale unchanged.
    /// </summary>
    private void resetBGScale(double d)
    {
        if (d <= 0)
        {
            return;
        }
        int num = (int)Math.Ceiling(d);
        Vector3 v3 = bgSSpr.transform.localScale;
        v3.y = num;
        bgSSpr.transform.localScale = v3;
    }

    /// <summary>
    /// A null curCN returns before any widget changes, so the cell keeps what it showed before.
    /// </summary>
    private void initChatView()
    {
        if (curCN == null)
        {
            return;
        }

        initTopView(curCN.fromUserLvl, curCN.fromUserName, curCN.createDate);

        chatContLab.gameObject.SetActive(true);
        chatContLab.text = curCN.content;

        // Cell height is the rendered label height plus the top margin plus 10, e.g. 48 + 35 + 10
        // = 93.
        float cHeight = chatContLab.relativeSize.y * chatContLab.transform.localScale.y;
        cHeight += localH;
        cHeight += 10f;
        // A chat that links to an alliance gets a view-alliance button, but only while the local
        // player has no alliance (null, or id 0 or less); the reject button and troop widgets are
        // hidden.
        if (curCN.topic_target_id > 0 && (StorageStruct.my.alliance == null || StorageStruct.my.alliance.id <= 0))
        {
            btn1Obj.transform.localPosition = new Vector3(275, -40, 0);
            requestTroopLab.gameObject.SetActive(false);
            troopSSpr.gameObject.SetActive(false);
            btn2Obj.SetActive(false);
            btn1Lab.text = data.DTexts.getStrByTid("TID_VIEW_ALLIANCE");
            botObj.SetActive(true);
        }
        else
        {
            // Every other chat hides the whole bottom bar.
            botObj.SetActive(false);
        }
        resetBGScale(cHeight);
        resetBgBox();
    }

    /// <summary>
    /// Join request view: fixed request text and accept/reject buttons in a bar under the text; a
    /// null joinRequest returns early.
    /// </summary>
    private void initClanJoinReView()
    {
        if (joinRequest == null)
        {
            return;
        }
        initTopView(joinRequest.userLvl, joinRequest.userName, joinRequest.createDate);

        float cHeight = localH;

        chatContLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_DEFAULT_JOIN_REQUEST_MESSAGE");
        chatContLab.gameObject.SetActive(true);
        cHeight += chatContLab.relativeSize.y * chatContLab.transform.localScale.y;
        cHeight += 10f;
        requestTroopLab.gameObject.SetActive(false);
        troopSSpr.gameObject.SetActive(false);
        btn2Obj.SetActive(true);
        btn1Lab.text = acceptStr;
        // The bar's top goes at the text bottom (y grows downward as negative values); 90 is then
        // added for the bar, e.g. 93 becomes 183.
        Vector3 v3 = new Vector3(0, -cHeight, -1);
        botObj.transform.localPosition = v3;
        botObj.SetActive(true);
        cHeight += 90;
        resetBGScale(cHeight);
        resetBgBox();
    }



    /// <summary>
    /// Clan event view: the target name followed by a localized phrase. For types 2, 4, 5 and 6 the
    /// actor's name fills the phrase placeholder. Unknown types leave the label empty.
    /// </summary>
    private void initClanEventView()
    {
        if (stCE == null)
        {
            return;
        }
        // Level 0 and an empty name leave the header name blank; only the time is shown.
        initTopView(0, string.Empty, stCE.createDate);
        string a = string.Empty;
        switch (stCE.eventType)
        {
            case 1:
                a = stCE.toName + data.DTexts.getStrByTid("TID_STREAM_EVENT_JOINED");
                break;
            case 2:
                a = data.DTexts.getStrByTid("TID_STREAM_EVENT_ACCEPTED");
                a = stCE.toName + UIDataUtil.getRepleaseStr(a, stCE.fromName);
                break;
            case 3:
                a = stCE.toName + data.DTexts.getStrByTid("TID_STREAM_EVENT_LEFT"); 
                break;
            case 4: 
                a = data.DTexts.getStrByTid("TID_STREAM_EVENT_DEMOTED");
                a = stCE.toName + UIDataUtil.getRepleaseStr(a, stCE.fromName);
                break;
            case 5: 
                a = data.DTexts.getStrByTid("TID_STREAM_EVENT_PROMOTED");
                a = stCE.toName + UIDataUtil.getRepleaseStr(a, stCE.fromName);
                break;
            case 6:
                a = data.DTexts.getStrByTid("TID_STREAM_EVENT_KICKED");
                a = stCE.toName + UIDataUtil.getRepleaseStr(a, stCE.fromName);
                break;
            default:
                break;
        }

        float cHeight = localH;
        chatContLab.text = a;
        chatContLab.gameObject.SetActive(true);
        cHeight += chatContLab.relativeSize.y * chatContLab.transform.localScale.y;
        cHeight += 10f;
        requestTroopLab.gameObject.SetActive(false);
        troopSSpr.gameObject.SetActive(false);
        // Events have no buttons, so the bar is hidden and no extra 90 is added.
        botObj.SetActive(false);
        resetBGScale(cHeight);
        resetBgBox();
    }


    /// <summary>
    /// Troop request view: a fill bar and a "used / max" label, plus a donate button.
    /// </summary>
    private void initClanRequestTroopView()
    {
        if (stRT == null)
        {
            return;
        }
        initTopView(stRT.lvl, stRT.userName, stRT.createDate);
        float cHeight = localH;

        chatContLab.text = data.DTexts.getStrByTid("TID_STREAM_DONATE_TEXT");
        chatContLab.gameObject.SetActive(true);
        cHeight += chatContLab.relativeSize.y * chatContLab.transform.localScale.y;
        cHeight += 10f;
        // Float division gives the fill fraction, e.g. 15 / 20 = 0.75.
        troopSSpr.sliderValue = (float)stRT.usedSpace / (float)stRT.maxSpace;
        troopSSpr.gameObject.SetActive(true);
        requestTroopLab.text = stRT.usedSpace + " / " + stRT.maxSpace;
        requestTroopLab.gameObject.SetActive(true);
        // Hidden for the player's own request or a full one; otherwise it keeps the visible state
        // initView gave it.
        if (stRT.userId == StorageStruct.my.id || stRT.usedSpace == stRT.maxSpace)
        {
            btn1Obj.SetActive(false);
        }     
        btn2Obj.SetActive(false);
        btn1Lab.text = donateStr;
        Vector3 v3 = new Vector3(0, -cHeight, -1);
        botObj.transform.localPosition = v3;
        botObj.SetActive(true);
        cHeight += 90;
        resetBGScale(cHeight);
        resetBgBox();
    }



    /// <summary>
    /// Tints the background white, or grey for chats sent by the local player, then adds a widget
    /// collider with its center z set to -2. It runs on every enable and after every builder.
    /// </summary>
    private void resetBgBox()
    {
        bgSSpr.color = Utl.newColor(255, 255, 255);

        if (viewType == 0 && curCN != null)
        {
            if (curCN.fromUser == StorageStruct.my.id)
            {
                bgSSpr.color = Utl.newColor(121, 121, 121);
            }
        }

        BoxCollider box = NGUITools.AddWidgetCollider(gameObject);
        Vector3 center = box.center;
        center.z = -2;
        box.center = center;
    }


    /// <summary>
    /// Type 0 opens the linked alliance, 1 asks to confirm acceptance, and 2 opens the troop picker
    /// whose choice goes to clickTroopArmyToClanRe. Type 3 and others do nothing.
    /// </summary>
    private void clickBtn1()
    {
        switch (viewType)
        {
            case 0:
                {
                    if (curCN != null)
                    {
                        if (curCN.topic_target_id > 0)
                        {
                            // The loading overlay is shown before the request is sent.
                            UIPRequestLoading.self.initLoadingView();
                            Net.Client().viewAlliance(curCN.topic_target_id);
                        }
                    }
                }
                break;
            case 1:
                {
                    string title = acceptStr;
                    string content = data.DTexts.getStrByTid("TID_ALLIANCE_ACCEPTED_BY");
                    content = UIDataUtil.getRepleaseStr(content, this.joinRequest.userName);
                    UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
                    // The request is the dialog payload and comes back as sureAccept's argument.
                    UIPAlert.self.initView(title, content, sureAccept, this.joinRequest);
                }
                break;
            case 2:
                {
                    UIPVisit.self.initVisitView2(clickTroopArmyToClanRe);
                }
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Sends one unit only when the picked entry has a character with a positive count,
    /// clanCurTroopMap is null, and free space covers its housing space. For example, max 20 and
    /// used 15 leave 5, so a troop of space 5 is sent but one of space 6 is not. Every other case
    /// just calls the first-button callback.
    /// </summary>
    private void clickTroopArmyToClanRe(object o)
    {
        if (stRT == null)
        {
            return;
        }
        CellOwnArmy cs = (CellOwnArmy)o;
        if (cs.uade.StCh != null && cs.uade.StCh.num > 0 && StorageStruct.my.clanCurTroopMap == null)
        {
            int differ = stRT.maxSpace - stRT.usedSpace;
            if (differ >= cs.uade.StCh.character().HousingSpace)
            {
                // The network call and the local record both use count 1, so each pick donates a
                // single unit.
                Net.Client().reinforceAlliance(stRT.id, cs.uade.Army.GID, 1);
                StorageStruct.my.addTroopCharater(stRT.id, cs.uade.Army.GID, 1);
            }
            else
            {
                if (exceFunClickBtn1 != null)
                {
                    exceFunClickBtn1(this);
                }
            }
        }
        else
        {
            if (exceFunClickBtn1 != null)
            {
                exceFunClickBtn1(this);
            }
        }
    }

    /// <summary>
    /// Sends the accept, hides the cell, removes the request from local storage, then notifies the
    /// owner through the first-button callback.
    /// </summary>
    private void sureAccept(object o)
    {
        StJoinClanRequst join = (StJoinClanRequst)o;
        Net.Client().agreeJoinAlliance(join.id);
        gameObject.SetActive(false);
        StorageStruct.my.removeJoinClanRequest(join.id);
        if (exceFunClickBtn1 != null)
        {
            exceFunClickBtn1(this);
        }
    }



    /// <summary>
    /// Reads joinRequest, so it serves the join request view; the request is handed to sureRejected
    /// through the dialog.
    /// </summary>
    private void clickBtn2()
    {
        string title = rejectStr;
        string content = data.DTexts.getStrByTid("TID_ALLIANCE_REJECTED_BY");
        content = UIDataUtil.getRepleaseStr(content, this.joinRequest.userName);
        UIPAlert.self.initView(title, content, sureRejected, this.joinRequest, 0);
    }

    /// <summary>
    /// Does the same as sureAccept with the reject call and the second-button callback.
    /// </summary>
    private void sureRejected(object o)
    {
        StJoinClanRequst join = (StJoinClanRequst)o;
        Net.Client().rejectJoinAlliance(join.id);
        gameObject.SetActive(false);
        StorageStruct.my.removeJoinClanRequest(join.id);
        if (exceFunClickBtn2 != null)
        {
            exceFunClickBtn2(this);
        }
    }
}
