/*
 * Plays a full-screen cloud transition around scene changes and sends the server request that
 * fills the next scene. initView sizes the cloud, plays its closing clip and listens for frames.
 * When the closing clip reaches its last frame, the request for the current GLVar mode is sent.
 * initPreAttTargetView then shows that mode's panel and, if the cloud is still marked open,
 * schedules openCloudView two seconds later. openCloudView plays the opening clip and fades the
 * white overlay. When the opening clip ends, the scene becomes clickable again, oneId and isFirst
 * are reset and the cloud hides itself.
 */
using UnityEngine;
using pumpkin.swf;

public class UIPCloud : UIEventListener
{
    /// <summary>
    /// Set by the constructor, so it holds the most recently constructed instance; other panels
    /// such as UIPMyAnchor are reached the same way.
    /// </summary>
    public static UIPCloud self;

    public MovieClipBehaviour clound;
    public MovieClipBehaviour search;
    public MovieClipBehaviour role;
    public UISlicedSprite whiteSSpr;
    public UILabel returnHomeLab;
    public GameObject retHomeObj;

    private bool _isFightPVE;
    /// <summary>
    /// Zero means a random search in fight mode. A non-zero value is the target id for revenge,
    /// PVE, visits and replays. It is reset to 0 when the opening clip finishes.
    /// </summary>
    private int _oneId;
    private string _searchName;
    /// <summary>
    /// Passed to the fight search request, and in normal mode it chooses between going home through
    /// loading and rebuilding the town; set back to true after each opening.
    /// </summary>
    private bool _isFirst = true;
    /// <summary>
    /// Invoked once and then cleared in initPreAttTargetView, before the next panel is shown.
    /// </summary>
    private CallbackNoneParam _closedCloudFun;

    public UIPCloud()
    {
        self = this;
    }

	void OnDisable()
	{
		// Drops a pending openCloudView so it does not fire after the cloud has been disabled.
		CancelInvoke ();
	}

    #region =====var======

    public bool isFightPVE
    {
        set
        {
            this._isFightPVE = value;
        }
        get
        {
            return this._isFightPVE;
        }
    }

    public bool isFirst
    {
        set
        {
            this._isFirst = value;
        }
        get
        {
            return this._isFirst;
        }
    }

    public int oneId
    {
        set
        {
            this._oneId = value;
        }
        get
        {
            return this._oneId;
        }
    }

    public string searchName
    {
        set
        {
            this._searchName = value;
        }
        get
        {
            return this._searchName;
        }
    }

    public CallbackNoneParam closedCloundFun
    {
        set
        {
            this._closedCloudFun = value;
        }
        get
        {
            return this._closedCloudFun;
        }
    }

    #endregion

    #region ====关闭，打开云=====

    private void setCloseCloud()
    {
        // The clip is switched and played only when it is not already on the closing symbol; a
        // clip already showing that symbol is left as it is.
        string symbolName = clound.movieClip.getSymbolName ();
        if (!"close".Equals (symbolName)) {
			clound.movieClip.setSymbolName("close");
            clound.movieClip.setPlayState(MovieClipPlayer.PlayState.play);
		}
		// The white overlay starts at 155 of 255 opacity, the same value the fade in
		// setWhiteSSprHide starts from.
		whiteSSpr.alpha = 155f/255f;
		// everFarme removes this listener once the clip reaches its last frame, so each close or
		// open has to register it again.
		clound.movieClip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, everFarme);
    }

    private void setOpenCloud()
    {
		// The search, role and home objects are hidden before opening so they do not show over the
		// revealed panel.
		search.gameObject.SetActive( false );
        role.gameObject.SetActive( false );
        retHomeObj.SetActive(false);
		clound.movieClip.setSymbolName("open");
        clound.movieClip.setPlayState(MovieClipPlayer.PlayState.play);
		clound.movieClip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, everFarme);
        setWhiteSSprHide();
    }

    private void setWhiteSSprHide()
    {
        // The tween is added and configured only on first use; later calls re-enable the stored
        // one. Reset plus Play then restart it from 155/255 toward 0.
        TweenAlpha tweenAlphaS = whiteSSpr.GetComponent<TweenAlpha>();
        if (tweenAlphaS == null)
        {
            tweenAlphaS = whiteSSpr.gameObject.AddComponent<TweenAlpha>();
            tweenAlphaS.from = 155f / 255f;
            tweenAlphaS.to = 0f;
            tweenAlphaS.eventReceiver = gameObject;
            tweenAlphaS.callWhenFinished = "finishedTweenAlpha";
        }
        else
        {
            tweenAlphaS.enabled = true;
        }
        tweenAlphaS.Reset();
        tweenAlphaS.Play(true);
    }

    /// <summary>
    /// Called by name through the tween's callWhenFinished. It disables the tween and hides the
    /// overlay, which preSearchRequestServer shows again on the next transition.
    /// </summary>
    void finishedTweenAlpha()
    {
        TweenAlpha tweenAlphaS = whiteSSpr.GetComponent<TweenAlpha>();
        if (tweenAlphaS != null)
        {
            tweenAlphaS.enabled = false;
        }
        whiteSSpr.gameObject.SetActive(false);
    }
    #endregion

    #region =====public view function======

    public void initView()
    {
        // hideOrShow(true) marks the cloud as open in GLVar.isOpenCloud, which
        // initPreAttTargetView checks before scheduling the opening.
        hideOrShow( true );
        Vector3 cScale = Vector3.one;
        // The cloud clip is scaled against a 960 by 640 layout in zoomed screen units and placed
        // at the top-left corner. For example, a 1920 by 1280 screen with zoomValue 2 gives 960 by
        // 640, scale (1, 1) and position (-480, 320, -1).
        float spw = Screen.width/NSetZoom.zoomValue;
        float sph = Screen.height/NSetZoom.zoomValue;
        cScale.x = spw/960f;
        cScale.y = sph/640f;

        Vector3 cPos = Vector3.zero;
        cPos.x = -spw/2;
        cPos.y = sph/2;
        cPos.z = -1;

        clound.gameObject.transform.localPosition = cPos;
        clound.gameObject.transform.localScale = cScale;

        // The overlay sprite is stretched to cover the whole zoomed screen.
        whiteSSpr.transform.localScale = new Vector3(spw, sph, 1f);

        returnHomeLab.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
        retHomeObj.SetActive(false);
        setCloseCloud();
        // Scene clicks stay blocked until openCloundFinished enables them again.
        GLVar.isCanClickScene = false;
    }


    private void everFarme(pumpkin.events.CEvent e)
    {
		MovieClipPlayer movieClip = (MovieClipPlayer)clound.movieClip;
		// Acts only on the last frame. The symbol name tells which clip ended: closing leads to
		// the request, opening to the final cleanup.
		if (movieClip.currentFrame == movieClip.totalFrames) {
            string symbolName = movieClip.getSymbolName();
            if ("close".Equals(symbolName))
            {
				preSearchRequestServer( );
                clound.movieClip.removeEventListener(pumpkin.events.CEvent.ENTER_FRAME, everFarme);
            }
            if ("open".Equals(symbolName))
            {
				openCloundFinished();
                clound.movieClip.removeEventListener(pumpkin.events.CEvent.ENTER_FRAME, everFarme);
            }
		}
    }

	private void preSearchRequestServer()
	{
        whiteSSpr.gameObject.SetActive(true);
        // Both flags are cleared before any request; initAttackTargetView sets them again from
        // oneId and isFightPVE when the target panel is shown.
        UIPAttackTarget.self.isRevenge = false;
        UIPAttackTarget.self.isPVE = false;

        bool isInNewGuid = UIDataUtil.isInNewGuid();
        // The home button appears only outside the new-player guide and outside normal mode.
        bool isEnableHome = !isInNewGuid && (GLVar.currMode != GLVar.Mode.normal);
        retHomeObj.SetActive(isEnableHome);

        // The search animation plays only for a random fight search, where oneId is 0.
        if (GLVar.currMode == GLVar.Mode.fight && this.oneId == 0)
        {
			search.gameObject.SetActive( true );
            search.movieClip.setPlayState(MovieClipPlayer.PlayState.play);
        }
        switch (GLVar.currMode)
        {
            case GLVar.Mode.fight:
                if (this.oneId == 0)
                {
                    // A name that is null or only whitespace falls back to the regular search; for
                    // example, two spaces trim to empty and go to sendSearchTargetRequestToServer.
                    bool isNonePint = this.searchName != null && !string.Empty.Equals(this.searchName.Trim());
                    if (isNonePint)
                    {
                        sendRequestToSearchArmyCostMedal();
                    }
                    else
                    {
                        sendSearchTargetRequestToServer( isFirst );
                    }
                }
                else
                {
                    // A non-zero oneId is treated as a PVE target when isFightPVE is set, and as a
                    // revenge target otherwise.
                    if (this.isFightPVE)
                    {
                        sendPVERequest();
                    }
                    else
                    {
                        sendRevengeTargetRequst();
                    }
                }
                break;
            case GLVar.Mode.visit:
                sendVisitTargetRequest();
                break;
            case GLVar.Mode.playBack:
                sendReplayAttackRequest();
                break;
            default:
                // Normal mode sends no server request here; it either goes home or rebuilds the
                // player's town.
                sendRequestToGetSelf();
                break;
        }
        // Releases assets that are no longer referenced, once the request for this mode has been
        // issued.
        Resources.UnloadUnusedAssets();
	}

    #region 回放请求数据

    private void sendRequestToSearchArmyCostMedal()
    {
        Net.Client().findOthersForMedal(searchName);
    }
    private void sendRevengeTargetRequst()
    {
        Net.Client().revenge3(this.oneId);
    }

    private void sendPVERequest()
    {
        Net.Client().pve(this.oneId);
    }

    /// <summary>
    /// Sends the balance left after paying the search fee: diamonds for a special search, gold
    /// otherwise. The callers (UIPAttackMap, UIPAttackTarget.clickNextPlayer) have already taken
    /// the fee off the local balance.
    /// </summary>
    private void sendSearchTargetRequestToServer(bool isF)
    {
        int rst = 0;
        bool isSpecail = GLVar.isSpecialSearchPlayer;
        if (isSpecail)
        {
            rst = StorageStruct.my.diamond;
        }
        else
        {
            rst = StorageStruct.my.gold;
        }

        // isF carries isFirst from preSearchRequestServer.
        Net.Client().findOthers2(isSpecail, rst, isF);
    }

    private void sendRequestToGetSelf()
    {
        // On first entry the route home goes through UIPLoading. Otherwise the town is rebuilt
        // from StorageStruct.my, with initPreAttTargetView passed as the callback.
        if (isFirst)
        {
            UIPLoading.gohome();
        }
        else
        {
            STown.self.init(StorageStruct.my, new CallbackNoneParam(initPreAttTargetView));
        }
    }

    private void sendVisitTargetRequest()
    {
        // Visits and replays need a positive oneId; otherwise no request is sent.
        if (this.oneId <= 0)
        {
            return;
        }
        Net.Client().viewUser2(this.oneId);
    }

    private void sendReplayAttackRequest()
    {
        if (this.oneId <= 0)
        {
            return;
        }
        Net.Client().viewReport2(this.oneId);
    }
    #endregion

    /// <summary>
    /// 切换面板
    /// </summary>
	public void initPreAttTargetView()
	{
		// The closed callback runs once and is cleared, so a later transition does not repeat it.
		if (closedCloundFun != null) {
			closedCloundFun();
			closedCloundFun = null;
        }
        // The current top panel is removed at once, before the panel for the mode is shown.
        NPanelManager.hideTopPanelImmed();
		switch (GLVar.currMode)
		{
		case GLVar.Mode.visit:
			initVisitTargetView();
			break;
		case GLVar.Mode.fight:
			initAttackTargetView();
			break;
		case GLVar.Mode.playBack:
			initReplayAttackView();
			break;
		default:
			initSelfTownView();
			break;
		}
		// The opening is scheduled only while the cloud is still marked open. The 2 second Invoke
		// is dropped by hideOrShow or OnDisable.
		if (GLVar.isOpenCloud)
        {
            MyUIDragObject.self.midleScreem();

            Invoke("openCloudView", 2);
        }
	}

	private void initVisitTargetView()
	{
		NPanelManager.showTopPanel (UIPVisitTarget.self);
	}
	private void initAttackTargetView()
    {
        if (!this.isFightPVE)
        {
            UIPAttackTarget.self.isRevenge = (this.oneId != 0);
        }

        UIPAttackTarget.self.isPVE = this.isFightPVE;
		NPanelManager.showTopPanel (UIPAttackTarget.self);
	}
	private void initReplayAttackView()
	{
		NPanelManager.showTopPanel (UIPReplayAttack.self);
	}
	private void initSelfTownView()
    {
		NPanelManager.showTopPanel(UIPMyAnchor.self);
	}

    /// <summary>
    /// 打开云效果后面板处理
    /// </summary>
    public void openCloudView()
    {
        setOpenCloud();
    }

    /// <summary>
    /// 打开效果动画播放完成后的面板处理
    /// </summary>
	private void openCloundFinished()
	{
        GLVar.isCanClickScene = true;
        // Resets the target, so the next transition defaults to a random search with first-entry
        // behaviour.
        this.oneId = 0;
        this.isFirst = true;
		switch (GLVar.currMode)
		{
		case GLVar.Mode.visit:
			break;
		case GLVar.Mode.fight:
            // Fight starts its countdown and playback starts the replay timer only here, after the
            // cloud has fully opened.
            UIPAttackTarget.self.firstReduceTime();
			break;
		case GLVar.Mode.playBack:
			UIPReplayAttack.self.goStateTimer();
			break;
		default:
			break;
		}
        // Hides the cloud and clears GLVar.isOpenCloud.
        hideOrShow(false);
    }

    #endregion

    #region =====post msg=====

    public void hideOrShow(bool bo)
    {
		// CancelInvoke drops any pending openCloudView, whether the cloud is being shown or
		// hidden.
		GLVar.isOpenCloud = bo;
		CancelInvoke ();
        gameObject.SetActive(bo);
    }
    private void clickGotoHome()
    {
        // Returns to the player's own view with no completion callback.
        UIDataUtil.goToSelfView(null,true);
    }
    #endregion
}
