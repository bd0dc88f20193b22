/*
 * Runs the heads-up panel shown over the player's own town. initSelfView fills labels and bars
 * from StorageStruct.my. On the first show in normal mode it also sends one batch of startup
 * requests, guarded by isSendRequst. handleNetwork then refreshes the chat or opens a clan view as
 * answers arrive. Button handlers hide the bottom bar, pass its uide to the target panel and show
 * that panel through NPanelManager. A once-per-second invoke counts the shield down, and a queue
 * of notes in StorageStruct.my feeds a scrolling ticker one message at a time.
 */
#region

using System.Collections.Generic;
using data;
using Toolkit;
using UnityEngine;

#endregion

public class UIPMyAnchor : UIPBase
{
    #region Public Fields

    /// <summary>
    /// Assigned in the constructor; UIPCloud shows this panel through it in normal mode.
    /// </summary>
    public static UIPMyAnchor self;

	/// <summary>
	/// Cleared the first time the activity panel is opened; after that, refreshActivitePrompt keeps
	/// the activity marker hidden.
	/// </summary>
	private bool isActivetFirst = true;

    public UILabel unameLab;
    public UILabel udjLab;
    public UILabel ujyLab;
    public UILabel xlLab;
    public UILabel fydLab;
    public UILabel maxGoldLab;
    public UILabel goldLab;
    public UILabel pointsLab;
    public UILabel maxElixirLab;
    public UILabel elixirLab;
    public UILabel bsLab;
    public UILabel btnShopLab;
    public UILabel btnFightLab;
    public UILabel btnMailLab;
    public UILabel btnTopsLab;
    public UILabel scrollNoteInfoLab;
    public UILabel medalLab;

    public UISprite chatArrowSpr;
    public UISprite chatPromptSpr;
    public UISprite taskPromptSpr;
    public UISprite mailPromptSpr;
	public UISprite activitePromptSpr;

    public UISlider expBar;
    public UISlider goldBar;
    public UISlider elixirBar;

    public GameObject emailBtnObj;
    public GameObject topsBtnObj;
    public GameObject shopBtnObj;
    public GameObject attackBtnObj;

    public GameObject addOrderBtnObj;
    public GameObject taskBtnObj;
	public GameObject activityBtnObj;
    public GameObject chatOffsetObj;
    public GameObject prefableUIChat;
    #endregion

    #region Private Fields

    /// <summary>
    /// Chat view returned by UICChat.preInitOneClanView in clickChat; refreshChatView does nothing
    /// until this is set.
    /// </summary>
    private GameObject chatUIObj;
    /// <summary>
    /// Denominators for the experience, gold and elixir bars, loaded by readLocalData before each
    /// bar update.
    /// </summary>
    private float djExpVal;
    private float ckGoldVal;
    private float ckElixirVal;
    /// <summary>
    /// True while the shield time is positive; set in initVisitSelfView.
    /// </summary>
    private bool canShieldTime = false;
    private static Dictionary<string, int> db;
    #endregion

    #region Constructors

    public UIPMyAnchor()
    {
        self = this;
    }

    #endregion
    #region Properties

    /// <summary>
    /// Set after the startup request batch has been sent, so the batch runs once; on later shows it
    /// also marks all data as loaded.
    /// </summary>
    public bool isSendRequst { get; set; }

    /// <summary>
    /// Toggled by clickChat; while it is true, refreshChatPrompt leaves the chat marker unchanged.
    /// </summary>
    public bool isChatViewOpen { get; set; }


    #endregion

    #region Public Methods

    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    private void onReleaseBtn()
    {
    }

    private void onPressBtn()
    {
        GLVar.isCanClickScene = false;
    }

    public override void handleNetwork(OnNetWorkData netData)
    {
        base.handleNetwork(netData);
        // Each chat or alliance push listed here only refreshes the chat view.
        switch (netData.interfaceName)
        {
            case "onGetChatsBack":
            case "onGetNewChatsBack":
            case "onGetNewPrivateChats":
            case "onGetNewJoinRequest":
            case "onGetNewAllianceChats":
            case "onNewAllianceEvent":
            case "onGetNewNeedHelps":
            case "onReinforceAlliance":
                refreshChatView();
                break;
            case "onViewAlliance":
                UIPRequestLoading.self.closeRLoadView();
                // Results 0 and 1 toggle the chat and open the ranking, then open the clan in
                // StorageStruct.my.visitAlliance after a 0.2 second Invoke. Result 10 shows a
                // notice. Other results only close the loading view.
                switch (netData.succ)
                {
                    case 0:
                    case 1:
                        clickChat();
                        clickTops();
                        Invoke("invokeToTopsOneClanView", 0.2f);
                        break;
                    case 10:
                        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED", Color.red);
                        break;
                }
                break;
        }
    }


    public override void initSelfView()
    {
        base.initSelfView();

        UIPRequestLoading.self.closeRLoadView();
        // The player's language is stored locally through PlayerPrefs.
        PlayerPrefs.SetInt("userLanguage", StorageStruct.my.language);

		btnShopLab.text = data.DTexts.getStrByTid("TID_SHOP_TITLE");
        btnMailLab.text = string.Empty;
       	btnFightLab.text = data.DTexts.getStrByTid("TID_NPC_ATTACK_BUTTON");
        btnTopsLab.text = string.Empty;

        initVisitSelfView();
        isReShowMainBot = false;
		onReleaseBtn();
        chatArrowSpr.spriteName = "icon_jiantouyou";
        if (UIDataUtil.isNeedNewGuidOpen())
        {
            UIPGuide.self.showGuide();
        }
        // isSendRequst is still false on the first show, so all data is marked loaded only on
        // later shows.
        if (this.isSendRequst)
        {
            GLVar.isLoadedAllData = true;
        }
        if (SCfg.self.panelScreemProc != null)
        {
            SCfg.self.panelScreemProc.SetActive(true);
        }
		// The startup batch runs once, and only in normal mode; the activity, ranking and mail
		// buttons are hidden here before the requests go out.
		if (!this.isSendRequst && GLVar.currMode == GLVar.Mode.normal)
        {
            this.isChatViewOpen = false;
			activityBtnObj.SetActive(false);
            topsBtnObj.SetActive(false);
            emailBtnObj.SetActive(false);

            CocServiceImpl client = Net.Client();
            client.getOrderNotifys();
            client.mailsSummary(StorageStruct.my.lastLoadingTime);

            client.getChats();
            client.top();


            client.mailsForPage(0);
            client.getEmail(0);
            client.getActivity();
            bool isH = StorageStruct.my.alliance != null &&
                       StorageStruct.my.alliance.id > 0;
            if (isH)
            {
                StAllianceMember stM = StorageStruct.my.alliance.getMemberForSelf();
                // Join requests are fetched only for members whose post is below 3; help, event
                // and chat data are fetched for any alliance member.
                if (stM != null && stM.post < 3)
                {
                    client.viewJoinRequest();
                }
                client.getNeedHelps();
                client.getAllianceEvent();
                client.getAllianceChats();
            }

            client.canJoinAlliances();

            // Set before attackHistory is requested; once it is true, later shows skip the whole
            // batch.
            this.isSendRequst = true;
            client.attackHistory();
        }
        initNoteInfoView();

        // Offline diamond reward: the count is filled into the text and an announcement is shown.
        // The count is then reset to 0, so the announcement appears once.
        if (StorageStruct.my.liveDiamond > 0)
        {
            string rbts = data.DTexts.getStrByTid("TID_lixianjiangliyoujian");
            NewMap kv = new NewMap ();
            kv.Add( "number" , StorageStruct.my.liveDiamond );
            string lbel = data.DTexts.getStrByTid("TID_youjianlinjiang");
            rbts = PStr.begin( string.Empty).a( rbts , kv).end( lbel );

            UIPAnnouncement.self.initAnView(rbts, null, null);
            StorageStruct.my.liveDiamond = 0;
        }
    }

    #endregion

    #region Methods

    private void clickBuilders()
    {
        // clickBuilders, clickAddShield, clickAddDia and clickShop differ only in the VW_Type they
        // give the shop panel: 1, 3, 2 and 0.
        UIPShop.self.VW_Type = 1;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true, true);
    }

    private void clickAddShield()
    {
        UIPShop.self.VW_Type = 3;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true, true);
    }

    private void clickAddDia()
    {
        UIPShop.self.VW_Type = 2;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true, true);
    }

    private void clickTasks()
    {
        this.refreshTaskPrompt(false);
        UIPTask.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPTask.self, true, true);
    }

    /// <summary>
    /// 活动的界面
    /// </summary>
    private void clickAcitivity()
    {
        UIPActivity.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPActivity.self, true, true);
        this.onReleaseBtn();
		self.refreshActivitePrompt(false);
		// From now on, refreshActivitePrompt keeps the marker hidden, whatever it is asked to
		// show.
		isActivetFirst = false;
    }

    private void clickMail()
    {
        this.refreshMailPrompt(false);
        UIPMail.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPMail.self, true, true);
        this.onReleaseBtn();
    }

    public void clickTops()
    {
        UIPRank.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPRank.self, true, true);
        this.onReleaseBtn();
    }

    /// <summary>
    /// Run through Invoke from handleNetwork, 0.2 seconds after the ranking panel has been shown.
    /// </summary>
    void invokeToTopsOneClanView()
    {
        UIPRank.self.visitOneClanView(StorageStruct.my.visitAlliance);
    }

    public void showGuide()
    {
        UIPGuide.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPGuide.self, true, true);
        this.onReleaseBtn();
    }

    private void clickAttack()
    {
        bool stl = true;
        // The warning alert appears at most once. The flag is set before the alert, and only when
        // the town hall level reaches the global value read with id 146. The alert receives
        // preExceFightFun as its callback; in every other case the attack check runs straight
        // away.
        if (!StorageStruct.my.isTipLostBing)
        {
            int tlHallLvl = StorageStruct.my.getTownHallLvl();
            int tgTHLLevel =  UIDataUtil.getGlobalNumValById ( 146 );
            if (tlHallLvl >= tgTHLLevel)
            {
                StorageStruct.my.isTipLostBing = true;
                stl = false;
                UIPAlert.self.initView("TID_kaishisunbing", preExceFightFun, null);
            }
        }

        if (stl)
        {
            preExceFightFun(null);
        }
    }

    void preExceFightFun(object o)
    {
        // The attack map opens only through JudgeCanAttack's callback, exceCanFight.
        UIDataUtil.JudgeCanAttack(exceCanFight, null);
        this.onReleaseBtn();
        
    }

    private void exceCanFight(object o)
    {
        UIMainBotAnchor.self.hideBottomObj();
        UIPAttackMap.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPAttackMap.self, true, true);
    }

    private void clickShop()
    {
        UIPShop.self.VW_Type = 0;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true, true);
        this.onReleaseBtn();
    }

    private void clickFriend()
    {
        this.onReleaseBtn();
    }

    private void clickSet()
    {
        UIPSet.self().uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPSet.self(), true, true);
        this.onReleaseBtn();
    }

    public void clickChat()
    {
        this.refreshChatPrompt(false);
        UIMainBotAnchor.self.hideBottomObj();
        // Each click toggles the chat between open and closed. The same flag goes to UICChat and
        // later picks the arrow sprite in EffectExceFunWhenEnd.
        this.isChatViewOpen = !this.isChatViewOpen;
        this.onReleaseBtn();

        Vector3 psL = new Vector3(0f,-23,-1);
        
        chatUIObj = UICChat.preInitOneClanView( chatOffsetObj , prefableUIChat , psL , isChatViewOpen , EffectExceFunWhenEnd );
        // Opening or closing the chat empties the note queue, so exceFunWhenNoteInfoEnd finds no
        // further note to chain.
        StorageStruct.my.noteInfos.Clear();
    }

    private void EffectExceFunWhenEnd()
    {
        chatArrowSpr.spriteName = this.isChatViewOpen ? "icon_jiantouzuo" : "icon_jiantouyou";
    }

    public void refreshChatView()
    {
        // Refreshes only in normal mode and only after clickChat has created the chat view.
        if (GLVar.currMode == GLVar.Mode.normal && chatUIObj != null)
        {
            var uic = chatUIObj.GetComponent<UICChat>();
            uic.initChatContentView();
        }
    }

    #region 访问自己

    public void initVisitSelfView()
    {
        unameLab.text = StorageStruct.my.name;
        udjLab.text = StorageStruct.my.lvl + string.Empty; 
		// Shows free against total for buildingNum(16): the total minus the GLVar.buildUnits
		// count, over the total. For example, 5 with 2 entries in buildUnits gives 3/5, and a
		// pretreatmentCount of 1 appends +1 in coloured label markup.
		int buildingNum = StorageStruct.my.buildingNum(16);
		int cNum = buildingNum - GLVar.buildUnits.Count;
		string cnStr = cNum + "/" + buildingNum;

        if (StorageStruct.my.pretreatmentCount > 0)
        {
            cnStr += "[01ff10] +" + StorageStruct.my.pretreatmentCount + "[-]";
        }
		xlLab.text = cnStr;
		
        pointsLab.text = StorageStruct.my.points + string.Empty;

        // readLocalData has to run before the bars below, which divide by the maxima it loads.
        readLocalData();

        this.visitTargetOrSelfSetLtView();
		
        ujyLab.text = StorageStruct.my.exp + string.Empty;
		
		expBar.sliderValue = StorageStruct.my.exp/djExpVal;
		goldBar.sliderValue = StorageStruct.my.gold/ckGoldVal;
		elixirBar.sliderValue = StorageStruct.my.elixir/ckElixirVal;
		
        medalLab.text = StorageStruct.my.medal + string.Empty;
        // Checking IsInvoking keeps repeated shows from starting a second shield countdown; with
        // no shield left, the countdown is stopped.
        bool isinvok = IsInvoking("invokeShieldTime");
        this.canShieldTime = StorageStruct.my.shield > 0;
        fydLab.text = this.canShieldTime ? UIDataUtil.getTimeStrMS(StorageStruct.my.shield, false) : UIDataUtil.getNoneStr();
        if (this.canShieldTime)
        {
            if (!isinvok)
            {
                InvokeRepeating("invokeShieldTime", 1f, 1f);
            }
        }
        else
        {
            CancelInvoke("invokeShieldTime");
        }

        // Both markers are cleared on every own-town refresh.
        refreshMailPrompt(false);
        refreshChatPrompt(false);

        this.preFreshTaskPrompt();

        initNoteInfoView();
    }

    private void visitTargetOrSelfSetLtView()
    {
		goldLab.text = StorageStruct.my.gold + string.Empty;
		
        elixirLab.text = StorageStruct.my.elixir + string.Empty;

		bsLab.text = StorageStruct.my.diamond + string.Empty;

		string csBaksi = data.DTexts.getStrByTid("TID_CONTAINER_MAX");
		maxGoldLab.text = csBaksi + ckGoldVal;
		maxElixirLab.text = csBaksi + ckElixirVal;
    }

    #endregion

    private void readLocalData()
    {
        Database.ExperienceLevel dej = data.DExperienceLevels.getById(StorageStruct.my.lvl);
        // An unknown level falls back to the level 1 entry.
        if (dej == null)
        {
            dej = data.DExperienceLevels.getById(1);
        }
        djExpVal = dej.ExpPoints;
        this.ckGoldVal = StorageStruct.my.getMaxGold();
        this.ckElixirVal = StorageStruct.my.getMaxElixir();
    }

    #region 护盾保护

    private void invokeShieldTime()
    {
        // Takes 1000 ms off on each one-second tick. For example, 2500 shows 1500 and then 500;
        // the next tick reaches -500, shows the none text and stops the invoke.
        StorageStruct.my.shield -= 1000;
        string fydstr = StorageStruct.my.shield > 0 ? UIDataUtil.getTimeStrMS(StorageStruct.my.shield, false) : UIDataUtil.getNoneStr();
        fydLab.text = fydstr;
        if (StorageStruct.my.shield < 0)
        {
            CancelInvoke("invokeShieldTime");
        }
    }

    #endregion


    #region 任务

    public void preFreshTaskPrompt()
    {
        // Reinitialises UserTask, then shows the task marker only when isFinishedTask reports
        // true.
        UserTask.init();
        bool hnsrw = UserTask.isFinishedTask();
        this.refreshTaskPrompt(hnsrw);
    }

    public void refreshTaskPrompt(bool isShow = false)
    {
        this.taskPromptSpr.gameObject.SetActive(isShow);
    }

    #endregion

    #region 邮件提示

    public void refreshMailPrompt(bool isShow = false)
    {
        this.mailPromptSpr.gameObject.SetActive(isShow);
	}
	#region 活动提示
	public void refreshActivitePrompt(bool isShow = false )
	{
		this.activitePromptSpr.gameObject.SetActive(isActivetFirst && isShow);
	}
    #endregion

    #endregion

    #region 聊天提示

    public void refreshChatPrompt(bool isShow = false)
    {
        // While the chat is open, the marker is left as it is.
        if (this.isChatViewOpen)
        {
            return;
        }
        this.chatPromptSpr.gameObject.SetActive(isShow);
    }

    #endregion

    #region 浮滚信息

    public void initNoteInfoView()
    {
        TweenPosition tw = scrollNoteInfoLab.GetComponent<TweenPosition>();
        // A note is shown only when this panel is on top, the queue holds a note and the scroll
        // tween is not already running.
        bool hddso = !( NPanelManager.topPanel == self && StorageStruct.my.noteInfos.Count > 0 ) || tw.enabled;
        if ( hddso )
        {
            return;
        }
        
        scrollNoteInfoLab.transform.parent.gameObject.SetActive(true);
        
        scrollNoteInfoLab.text = StorageStruct.my.noteInfos.Dequeue();
        // The scroll lasts 5 seconds plus one per 200 units of scaled label width, and ends 200
        // units beyond the label's width to the left. For example, a 600 wide label scrolls for 8
        // seconds to x = -800.
        float slableW = scrollNoteInfoLab.relativeSize.x * scrollNoteInfoLab.transform.localScale.x;
        int playTime = 5;
        playTime += (int)(slableW/200f);
        Vector3 toP = Vector3.zero;
        toP.z = -5f;
		toP.x =  -200 - slableW;
        tw.to = toP;
        tw.duration = playTime;
		tw.Play (true);
    }

    /// <summary>
    /// Resets the tween and hides the ticker, then shows the next queued note if there is one, so
    /// notes play in queue order.
    /// </summary>
    private void exceFunWhenNoteInfoEnd()
    {
		TweenPosition tw = scrollNoteInfoLab.GetComponent<TweenPosition>();
		tw.Reset();
        scrollNoteInfoLab.transform.parent.gameObject.SetActive(false);
        if (StorageStruct.my.noteInfos.Count > 0)
        {
            initNoteInfoView();
        }
    }

    #endregion

    #endregion
}
