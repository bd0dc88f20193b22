/*
 * Runs the game's startup and login screen. refreshPanel clears cached config when the stored app
 * version changes. updateCfg then uses getHostIP to read the resource host, game host and server
 * list, and doCfgData loads every table in cfgList into SystemDataEntity.dataMap. Login then goes
 * through a distribution-channel SDK or a generated uid: loginGame asks for the users bound to
 * PlayerUid, procNetwork routes each reply, and initUserPlayerView lists roles, logs one in or
 * registers a new player, until onLogin initialises the town and shows the main panel. The methods
 * share static server selections (selecetedServer, lastServer1, lastServer2) and GLVar flags (uid,
 * isLogined, isFinishCfgData), and the progress bar counts loaded steps against loadSVIntMax.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Toolkit;
using UnityEngine;

#region UIPLoading
/// <summary>
/// A panel reached through a static reference: the constructor stores it, and self() falls back to
/// a lookup by panel name when it is still null.
/// </summary>
public class UIPLoading : NAbsPanel
{
    #region single self instance
	
	/// <summary>
	/// The constructor and self() both write this, so the last instance constructed is the one
	/// every static caller reaches.
	/// </summary>
	public static UIPLoading _self;
	
	public UIPLoading()
	{
		_self = this;
	}
	#endregion
	
	public UISprite SpriteBG;
	/// <summary>
	/// Its x scale grows in moveRole at the same speed as the runner and stops growing once it
	/// reaches 525, which draws a trail behind the character.
	/// </summary>
	public UISprite TiledSprite_loading_脚印;
	/// <summary>
	/// Moved along x by moveRole from -257 up to 255, then placed back at the start with the next
	/// character from swfList.
	/// </summary>
	public GameObject barbarian;
	public MovieClipBehaviour movieClip;
	/// <summary>
	/// Position of the next character in swfList; moveRole and showProgress wrap it to 0 when it
	/// reaches the list length.
	/// </summary>
	private int index=0;

    public GameObject PanelLogin;
    public UILabel LabelServerName;
    public UILabel labelAlert;
    public UILabel labelLogin;
    public GameObject UPlayerObj;
    public UIGrid UPlayerUG;
    /// <summary>
    /// Decoded from the third '|' field of the entry host reply as a list of Hashtables carrying
    /// server_id, name and state; getLastLoginServer and the server picker read it.
    /// </summary>
    private ArrayList serverList;
    public UILabel loadRateLab;
    public UILabel loadMSLab;
    public UISlider loadBar;
    public GameObject um_obj;
    public UILabel umBtnLab;
    /// <summary>
    /// True when a user name is stored under u_p_name; set by initPlayerLoginGameView.
    /// </summary>
    private bool is_logined_user;
    /// <summary>
    /// True only when a user name is stored and the channel is one of the self-run channels listed
    /// in initPlayerLoginGameView; PlayerUid and loginGame use it to choose how the uid is
    /// generated.
    /// </summary>
    private bool is_logined;
    public GameObject cmWrapObj;
    public UILabel serverCMLab;
    public UILabel tipCMLab;
	
	/// <summary>
	/// Character animations that the loading runner cycles through, one per pass across the screen.
	/// </summary>
	private string[] swfList = new string[]{
		"barbarian.swf",
		"archer.swf",
		"goblin.swf",
		"giant.swf",
		"pekka.swf",
		"wallbreaker.swf",
		"wizard.swf",
		"villager.swf",
		"worker.swf",
	};
	
	/// <summary>
	/// Tables read in this order by doCfgData; the length of this array also presets the progress
	/// count when config data is already loaded.
	/// </summary>
	private string[] cfgList=new string[]{"townhall_levels",
				"hints",
				"characters",
				"building_classes",
				"obstacles",
				"decos",// add 0.998
                "traps",
				"spells",
				"animations",
				"experience_levels",
				"alliance_badges",
				"billing_packages",
				"credits",
				"effects",
				"faq",
				"globals",
				"locales",
				"missions",
				"npcs",
				"particle_emitters",
				"projectiles",
				"resource_packs",
				"resources",
				"shields",
				"golden_cup_count",
				"buildings",
				"achievements",
				// dictionaries
				"texts",
                "alliance_portal"
                // and new tables
				,"newbie_guide"
			    ,"huodong"
			    ,"hero"
		        ,"hero_skill"
                ,"Renovate"
		        ,"qudao"
		        ,"god"
		       };
    private string _PlayerUid;
    /// <summary>
    /// Generated on first read when empty or only whitespace: PlayerPrefsEx.generatorUUID() when
    /// is_logined is true, otherwise Utl.uid(). The value is then cached until it is set again.
    /// </summary>
    public string PlayerUid
    {
        set { _PlayerUid = value; }
        get
        {
            if (_PlayerUid == null || "".Equals(_PlayerUid.Trim()))
            {
                if (this.is_logined)
                {
                    _PlayerUid = PlayerPrefsEx.generatorUUID();
                }
                else
                {
                    _PlayerUid = Utl.uid();
                }
            }
            return _PlayerUid;
        }
    }
    /// <summary>
    /// Set to true when a game login starts in OnClickButtonLogin and back to false when the
    /// onLogin or onLoginUser reply arrives.
    /// </summary>
    private bool isStartLoaing = false;
    /// <summary>
    /// Table names that DatabaseUpdate.check reports; checkDataUpdate polls until each has a .pb
    /// file on disk.
    /// </summary>
    private ArrayList needUpdate = new ArrayList();
    /// <summary>
    /// Maps a table name to true once its file has been found, so later polls skip that name.
    /// </summary>
    private Hashtable cfgdataMap = new Hashtable();
    //
    private int lastServerid;

    #region last select server id
    /// <summary>
    /// lastServer1 mirrors the id stored under lastServerid1 and lastServer2 the id under
    /// lastServerid2; selecetedServer is the server that login uses and stays null until
    /// getLastLoginServer or the picker sets it.
    /// </summary>
    public static KocServer lastServer1 = new KocServer();
    public static KocServer lastServer2 = new KocServer();
    public static KocServer selecetedServer = null;
    #endregion
    /// <summary>
    /// Returns the cached instance, or looks up the PanelLoading panel on the first call.
    /// </summary>
    public static UIPLoading self()
    {
        if (_self == null)
        {
            _self = (UIPLoading)NPanelManager.getPanel("PanelLoading");
        }
        return _self;
    }
    public override void showPanel()
    {
        // Cancels Invoke callbacks left from an earlier showing before refreshPanel schedules new
        // ones.
        base.CancelInvoke();
        this.showWithEffect();

        refreshPanel();
    }

    public override void hidePanel()
    {
        this.hideWithEffect(true);

        // Stops the moveRole loop, the repeating progress refresh, pending retries and running
        // coroutines once the panel is hidden.
        base.CancelInvoke();
        base.StopAllCoroutines();
    }

    #region method

    #region server id on QQ Zone
    //On Qzone
    private void saveServer()
    {
        // Rotates the two stored ids only when the selection changed. For example, with
        // lastServer1 id 3 and selected id 5, lastServerid2 becomes 3 and lastServerid1 becomes 5;
        // if the selected id is 3, nothing is written.
        if (UIPLoading.lastServer1 != null && UIPLoading.selecetedServer.id == UIPLoading.lastServer1.id)
        {
            return;
        }
        PlayerPrefs.SetInt("lastServerid2", UIPLoading.lastServer1.id);
        PlayerPrefs.SetInt("lastServerid1", UIPLoading.selecetedServer.id);
    }
    #endregion

    public override void procNetwork(OnNetWorkData netData)
    {
		// Dispatches server replies by interface name; a succ of zero or more means success.
		switch(netData.interfaceName)
		{
            case "onLogin":
            case "onLoginUser":
                // A successful login cancels the 40-second timeout, marks the session logged in,
                // saves the server rotation and switches to normal mode before the town is built.
                if (netData.succ >= 0)
                {
                    //关闭登陆超时计时
                    CancelInvoke("loginTimeOut");
                    Debug.Log("登陆加载成功");
                    GLVar.isLogined = true;
                    saveServer();
                    GLVar.currMode = GLVar.Mode.normal;

                    // A positive value skips town setup here and opens UIPBeFightedNote with this
                    // count. A value of zero or less initialises the town from StorageStruct.my,
                    // which calls onFinishLoading when it is done.
                    int bfi = (int)netData.obj;
                    if (bfi <= 0)
                    {
                        SCfg.self.town.init(StorageStruct.my, this.onFinishLoading);
                    }
                    else
                    {
                        UIPRequestLoading.self.closeRLoadView();
                        UIPBeFightedNote.self.bfiTimes = bfi;
                        NPanelManager.showTopPanel(UIPBeFightedNote.self, true, true);
                    }
                    TaklingData.self.setUserInfor(StorageStruct.my);
                    //初始化个推推送
                    GetuiListener.self.init();
                    //初始化游戏通知推送
                    if (StorageStruct.my.id > 0)
                    {
                        CBPushNotify.self.init();
                    }
                    this.isStartLoaing = false;
                }
                else
                {
                    //关闭请求数据加载页面
                    UIPRequestLoading.self.closeRLoadView();
                    // A succ of -5 sends the player to get a new game version. Any other failure
                    // schedules a single login retry after 5 seconds; the cancel before it keeps
                    // retries from stacking.
                    if (netData.succ == -5)
                    {
                        //升级游戏提示
                        UIDataUtil.goToGetNewVersionGame();
                    }
                    else
                    {
                        CancelInvoke("login");
                        Invoke("login", 5.0f);
                    }

                    this.isStartLoaing = false;
                }
                break;

            #region 渠道平台
            // Channel uid replies close the request loading view and, on success, pass the uid
            // string back to the channel object, which continues its own login.
            case "onGetUIDFor360":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
                    Channel360.self.onGetUid((string)netData.obj);
                }
                break;
            case "onGetUIDForLenovo":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
                    ChannelLenovo.self.OnGetUID((string)netData.obj);
                }
                break;
            #endregion

            #region iphone用户名密码登陆
            case "onForgetUIDForIOS":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
                    // The reply is the uid for the account name. It becomes GLVar.uid and the
                    // stored UUID, the name is kept under u_p_name, any stored password key is
                    // removed, and the account button is refreshed.
                    string hasedUid = (string)netData.obj;
                    GLVar.uid = hasedUid;
                    PlayerPrefsEx.changeUUID(GLVar.uid);
                    PlayerPrefsEx.SetValue("u_p_name", this.login_nmstr);
                    PlayerPrefs.DeleteKey("u_p_pwd");
                    this.initPlayerLoginGameView();
                }
                else
                {
                    UIDataUtil.noticeInfo("TID_mingzicuowu", Color.red);
                }
                break;
            // The list holds CocService.NUser entries; initUserPlayerView filters them by the
            // selected server.
            case "onGetUsersForUid":
                if (netData.succ >= 0)
                {
                    ArrayList userList = (ArrayList)netData.obj;
                    initUserPlayerView(userList);
                }
                break;
            #endregion

            #region 中国移动
            case "onLoingCM":
                if (netData.succ >= 0)
                {
                    ArrayList cmUserList = (ArrayList)netData.obj;
                    initUserPlayerView(cmUserList);
                }
                break;
            // A fast registration shows the new account card and password in an alert whose
            // confirmation logs in with cmUser.id, and keeps the card so it can be reused later.
            case "onFastRegisterCM":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
                    CocService.NCmUser cmUser = (CocService.NCmUser)netData.obj;
                    string usrId = data.DTexts.getStrByTid("TID_帐号") + ": " + cmUser.card;
                    string usrPwd = data.DTexts.getStrByTid("TID_mima") + ": " + cmUser.pass;
                    string alertInfo = data.DTexts.getStrByTid("TID_牢记密码") + "\n" + usrId + "\n" + usrPwd;
                    UIPAlert.self.initView(alertInfo, this.selectPlayerInGame, cmUser.id);
                    this.rememberCMIDPwd(cmUser.card, cmUser.pass);
                }
                break;
            case "onOrdinaryRegisterCM":
                if (netData.succ >= 0)
                {
                    // An ordinary registration logs the new user in right away, without an alert.
                    CocService.NCmUser registeredUser = (CocService.NCmUser)netData.obj;
                    this.selectPlayerInGame(registeredUser.id);
                    this.rememberCMIDPwd(registeredUser.card, registeredUser.pass);
                }
                break;
            #endregion
        }
	}

    void onFinishLoading()
    {
        // Adds one step to the bar, then waits 1.2 seconds before switching panels so the finished
        // bar stays visible.
        this.refreshLoadBarView(true);
        Invoke("showMainPanel", 1.2f);
    }
    void showMainPanel()
    {
        // Stops the repeating tip and bar refresh started by initLoadingBarView.
        CancelInvoke("invokeFunToRefreshLoadBarView");

        NPanelManager.showTopPanel(UIPMyAnchor.self);
        //关闭请求数据加载页面
        UIPRequestLoading.self.closeRLoadView();
    }

    public override void refreshPanel() 
    {
        NGUITools.SetActive(this.UPlayerObj, false);
        NGUITools.SetActive(this.PanelLogin, true);

        // When the stored appVer differs from 0.997, the new version is saved first and the cached
        // pbs folder is deleted, so every table is read again from the StreamingAssets or update
        // copies.
        string last_app_ver = PlayerPrefs.GetString("appVer", "");
        string current_ver = "0.997";
        if (current_ver != last_app_ver)//进行缓存数据清除
        {
            PlayerPrefs.SetString("appVer", current_ver); 

            string persistentDataPath = Application.persistentDataPath + "/pbs/";
            
            //文件夹判断是否存在
            if (Directory.Exists(persistentDataPath))
            {
                System.IO.Directory.Delete(persistentDataPath,true); 
            }
        }
        //1进入时隐藏按钮
        if (string.IsNullOrEmpty(GLVar.uid))
        {
            this.hideLoginButton();
            GLVar.isLogined=false;
        }
//2config配置更新
        if (Utl.checkNetWork())
        {
            // Config is fetched only once per run: while isFinishCfgData is false, the language
            // comes from prefs (Chinese by default) and updateCfg starts.
            if (!GLVar.isFinishCfgData)
            {
                StorageStruct.my.language = PlayerPrefs.GetInt("userLanguage", 
                                    (int)data.Language.Chinese);
                StartCoroutine(updateCfg());
            }
        }
        else
        {
            // With no network, the alert's callback doStart calls refreshPanel again 2 seconds
            // after the alert is closed.
            UIPAlert.self.initView("TID_ERROR_POP_UP_CONNECTION_FAILED", this.doStart, null);
        }

        // Stretches the background to the screen size divided by the current zoom value.
        SpriteBG.transform.localScale = new Vector3(Screen.width / NSetZoom.zoomValue, Screen.height / NSetZoom.zoomValue, 1.0f);

        UIRootCameraScroll.self.hideOffsetChildrensView();
        //进度条
        if (GLVar.isFinishCfgData)
        {
            // Config already loaded: the bar starts at the number of config tables so progress
            // does not restart from zero.
            this.loadSVInt = this.cfgList.Length;
            this.refreshLoadBarView(false);
        }

        //新的登陆方式
        if (GLVar.uid != string.Empty)
        {
            // A known uid logs in at once; otherwise channelProc runs after 1 second to get a uid
            // from the channel.
            login();
        }
        else
        {
            Invoke("channelProc", 1f);
        }
    }

    IEnumerator showProgress()
    {
        this.barbarian.transform.localPosition = new Vector3(-257f, -187f, -1.0f);
        this.TiledSprite_loading_脚印.transform.localScale = new Vector3(0f, 17f, 1f);
        // Picks a random starting character; the guard resets the index to 0 if the result is not
        // a valid position in swfList.
        this.index = Toolkit.NumEx.NextInt(0, this.swfList.Length - 1);
        if (index >= swfList.Length)
        {
            index = 0;
        }
        this.movieClip.setUri("coc/SWF/characters/" + this.swfList[index]);
        this.movieClip.symbolName = "RightRun_1";
        this.movieClip.movieClip.setSymbolName(this.movieClip.symbolName);

        this.movieClip.movieClip.gotoAndPlay(1);
        index = index + 1;
        // Starts the moveRole loop, which keeps rescheduling itself every 0.1 seconds.
        moveRole();
        yield return null;
    }
    /// <summary>
    /// Callback of the unsupported-device alert: it runs channelProc again after 3 seconds, so the
    /// device check repeats.
    /// </summary>
    public void alertInfo(object obj)
    {
        Invoke("channelProc", 3f);
    }

    /// <summary>
    /// Order matters: the device check comes first, then a poll every second until isFinishCfgData
    /// is true, and only then a uid is chosen by platform and channel string.
    /// </summary>
    void channelProc()
    {
        if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
        {
            UIPAlert.self.initView(data.DTexts.getStrByTid("TID_shebeibuzhichi"), alertInfo, null);
            return;
        }
        if(!GLVar.isFinishCfgData)
        {
            Invoke("channelProc", 1.0f);
            return;
        }
        if (string.IsNullOrEmpty(GLVar.uid))
        {
            // On iOS, the default and unknown channels get a generated uuid and log in at once;
            // the other iOS channels initialise their SDK with a method that later starts that
            // channel's login.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (SCfg.channel == "app" || SCfg.channel == "iphone")
                {
                    GLVar.uid = Utl.uuid();
                    this.login();
                }
                else if (SCfg.channel == "91ios")
                {
                    Channel91Ios.self.init(this.doLogin91);
                }
                else if (SCfg.channel == "25pp")
                {
                    UnityEngine.Debug.LogError("-----------doLogin25PP");
                    Channel25PP.self.init(this.doLogin25PP);
                }
                else
                {
                    GLVar.uid = Utl.uuid();
                    this.login();
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // On Android, each known channel initialises its SDK with a method that ends in
                // login; any other channel string falls back to a generated uuid.
                if (SCfg.channel == "mi")
                {
                    ChannelMI.self.init(doLoginMI);
                }
                else if (SCfg.channel == "91and")
                {
                    Channel91And.self.login(this.login);
                }
                else if (SCfg.channel == "downjoy")
                {
                    ChannelDownjoy.self.init(this.doLoginDownjoy);
                }
                else if (SCfg.channel == "ucAnd")
                {
                    ChannelUCAnd.self.init(this.doLoginUC);
                }
                else if (SCfg.channel == "inapppay")
                {
                    ChannelIapppay.self.init(this.login);
                }
                else if (SCfg.channel == "nduoa")
                {
                    ChannelNduoa.self.init(this.login);
                }
                else if (SCfg.channel == "gfanAnd")
                {
                    ChannelGfanAnd.self.init(this.doLoginGfan);
                }
                else if (SCfg.channel == "360")
                {
                    Channel360.self.init(this.doLogin360);
                }
                else if (SCfg.channel == "mumayi")
                {
                    ChannelMumayi.self.init(this.doLoginMumayi);
                }
                else if (SCfg.channel == "lenovo")
                {
                    ChannelLenovo.self.init(this.doLoginLenovo);
                }
                else if (SCfg.channel == "AnZhi")
                {
                    // This channel's SDK is initialised only once, and the IsInvoking check keeps
                    // repeated calls from queueing more than one delayed doLoginAnzhi.
                    if (!ChannelAnZhi.isInitSelf)
                    {
                        ChannelAnZhi._self.initAnZhi();
                    }
                    if (!this.IsInvoking("doLoginAnzhi"))
                    {
                        this.Invoke("doLoginAnzhi", 1.0f);
                    }
                }
                else
                {
                    GLVar.uid = Utl.uuid();
                    this.login();
                }
            }
            else
            {
                // Platforms other than iOS and Android always use a generated uuid.
                GLVar.uid = Utl.uuid();
                this.login();
            }
        }
        else
        {
            GLVar.uid = Utl.uuid();
            login();
        }
    }

    /// <summary>
    /// Completion callbacks handed to a channel's init: each starts that channel's login and passes
    /// login as the final callback.
    /// </summary>
    void doLogin360()
    {
        Channel360.self.login(this.login);
    }

    void doLoginMumayi()
    {
        ChannelMumayi.self.login(this.login);
    }

    void doLoginLenovo()
    {
        ChannelLenovo.self.login(this.login);
    }

    void doLoginMI()
    {
        ChannelMI.self.login(this.login);
    }

    void doLogin25PP() 
    {
        Channel25PP.self.login(this.login);
    }

    void doLoginDownjoy()
    {
        ChannelDownjoy.self.login(this.login);
    }

    void doLogin91()
    {
        // Chooses the Android or iOS channel object by SCfg.channel, so one callback works for
        // both platforms.
        if (SCfg.channel == "91and")
        {
            Channel91And.self.login(this.login);
        }
        else if (SCfg.channel == "91ios")
        {
            Channel91Ios.self.login(this.login);
        }
    }

    void doLoginUC()
    {
        if (SCfg.channel == "ucAnd")
        {
            ChannelUCAnd.self.login(this.login);
        }
    }

    void doLoginGfan()
    {
        if (SCfg.channel == "gfanAnd")
        {
            ChannelGfanAnd.self.login(this.login);
        }
    }

    public void login()
    {
        // Runs first so that is_logined is up to date before any PlayerUid is generated during
        // this login.
        this.initPlayerLoginGameView();
        string mobilePayChannel = UIDataUtil.getChannelForPayMoney();

        // The Mobile_CM pay channel uses its own account wrapper. Otherwise a session not yet
        // logged in gets the login button, and a logged-in session goes straight into the game.
        switch (mobilePayChannel)
        {
            case "Mobile_CM":
                initCMWrapView();
                break;
            
            
            default:
                
                //1如果是当前登陆用户
                if (!GLVar.isLogined)
                {
                    this.ShowLoginButton();
                }
                else//直接进入游戏
                {
                     this.OnClickButtonLogin();
                }
                break;
        }
    }

	private void getLastLoginServer()
	{
		// Resets lastServer1 and fills it from lastServerid1 (-1 when nothing is stored) by
		// matching server_id in serverList.
		UIPLoading.lastServer1.name = string.Empty;
		UIPLoading.lastServer1.state = 0;
		UIPLoading.lastServer1.id = PlayerPrefs.GetInt("lastServerid1", -1);
        
        Hashtable hash = null;
        bool need_reset = false;

        for (int i = 0; i < this.serverList.Count; i++)
        {
            hash = (Hashtable)this.serverList[i];
            int server_id = MapEx.getInt(hash, "server_id");
			if (UIPLoading.lastServer1.id == server_id)
			{
				UIPLoading.lastServer1.name = MapEx.getString(hash, "name");
				UIPLoading.lastServer1.state = MapEx.getInt(hash, "state");
				need_reset = true;
				break;
			}
		}
        // When the stored id is not in a non-empty list, the first server is selected. When it
        // matches, selecetedServer becomes the same object as lastServer1. When the list is empty,
        // it also becomes lastServer1, whose id is -1 with nothing stored, and OnClickButtonLogin
        // rejects a negative id.
        if (!need_reset && this.serverList.Count > 0)
        {
            UIPLoading.selecetedServer = new KocServer();
            hash = (Hashtable)this.serverList[0];
            UIPLoading.selecetedServer.id = MapEx.getInt(hash, "server_id");
            UIPLoading.selecetedServer.name = MapEx.getString(hash, "name");
            UIPLoading.selecetedServer.state = MapEx.getInt(hash, "state");
        }
        else
        {
            UIPLoading.selecetedServer = UIPLoading.lastServer1;
        }
		
		
		UIPLoading.lastServer2.name = string.Empty;
		UIPLoading.lastServer2.state = 0;
		UIPLoading.lastServer2.id = PlayerPrefs.GetInt("lastServerid2", -1);

        hash = null;
        need_reset = false;

        for (int i = 0; i < this.serverList.Count; i++)
        {
            hash = (Hashtable)this.serverList[i];
            int server_id = MapEx.getInt(hash, "server_id");
			if (UIPLoading.lastServer2.id == server_id)
			{
				UIPLoading.lastServer2.name = MapEx.getString(hash, "name");
				UIPLoading.lastServer2.state = MapEx.getInt(hash, "state");
				need_reset = true;
				break;
			}
		}
        // If the second stored id is not found, lastServer2 becomes a new copy of lastServer1's
        // id, name and state.
        if (!need_reset)
        {
            UIPLoading.lastServer2 = new KocServer();
            UIPLoading.lastServer2.id = UIPLoading.lastServer1.id;
            UIPLoading.lastServer2.name = UIPLoading.lastServer1.name;
            UIPLoading.lastServer2.state = UIPLoading.lastServer1.state;
        }
    }
    #endregion
    
    #region Login button 
       
    private void ShowLoginButton()
    {
        NGUITools.SetActive(this.PanelLogin, true);
        if (UIPLoading.selecetedServer == null)
        {
            return;
        }
        // The server state number is used as a text id, so the label reads as the server name
        // followed by the state text in parentheses.
        string state_str = data.DTexts.getStrByID(UIPLoading.selecetedServer.state);
        this.LabelServerName.text = Toolkit.PStr.begin()
            .a(UIPLoading.selecetedServer.name)
                .a("(").a(state_str).a(")").end();
        this.labelLogin.text = data.DTexts.getStrByTid("TID_jinruyouxi");
        this.labelAlert.text = data.DTexts.getStrByTid("TID_dianjiqiehuan");
    }

    private void hideLoginButton()
    {
        NGUITools.SetActive(this.PanelLogin, false);
    }

    private void OnClickButtonLogin()
    {
        // Login stops without a selected server or with a negative id, for example the -1 left
        // when no server was stored and the list was empty.
        if (UIPLoading.selecetedServer == null)
        {
            Debug.Log("lastServer is null");
            return;
        }
        else if (UIPLoading.selecetedServer.id < 0)
        {
            Debug.Log("lastServer is null");
            return;
        }

        // A server state of 1271 shows the TID_fuwuqiweihu alert instead of logging in.
        if (UIPLoading.selecetedServer.state == 1271)
        {
            UIPAlert.self.initView("TID_fuwuqiweihu");
            return;
        }
        this.isStartLoaing = true;

        this.loginGame();


        initLoadingBarView();

        // A 40-second timeout alert is armed; a successful onLogin or onLoginUser reply cancels
        // it.
        CancelInvoke("loginTimeOut");
		Invoke("loginTimeOut", 40f);
		UIPRequestLoading.self.initLoadingView();
    }

    private void OnClickChangServer()
    {
        // Opens the server picker over the panel; OnSelectedServer receives the chosen KocServer.
        UIPServers.self.init(this.serverList, this.OnSelectedServer);
        NPanelManager.showTopPanel(UIPServers.self, true, true);
    }

    void OnSelectedServer(object obj)
    {

        UIPLoading.selecetedServer = (KocServer)obj;

        string mobilePayChannel = UIDataUtil.getChannelForPayMoney();

        // On the Mobile_CM channel the selection is only stored; the login button label is
        // refreshed for every other channel.
        switch (mobilePayChannel)
        {
            case "Mobile_CM":
                break;
            default:
                this.ShowLoginButton();
                break;
        }
    }


    void loginTimeOut()
    {
        // Confirming this alert calls doLoginTimeOut, which hands control to Main.outOfNetWork.
        UIPAlert.self.initView("TID_qiangzhituichu", this.doLoginTimeOut, null);
    }

    void doLoginTimeOut(object obj)
    {
        Main.outOfNetWork(null);
    }
    #endregion

    #region login

    public void loginGame()
    {
        // PlayerUid is regenerated on every game login with the same rule the getter uses, so an
        // earlier cached value is not reused.
        if (this.is_logined)
        {
            this.PlayerUid = PlayerPrefsEx.generatorUUID();
        }
        else
        {
            this.PlayerUid = Utl.uid();
        }

        string uid1 = string.Empty;
        // Clears the loaded-data flag, stops the heartbeat and zeroes the service uid before the
        // new session's request; the reply arrives as onGetUsersForUid.
        GLVar.isLoadedAllData = false;
        UIDataUtil.initTrieMaskWord();
        HeartBeat.stop();
        CocService.CallCocServiceI.__uid = 0;
        uid1 = this.PlayerUid;

        UIPRequestLoading.self.initLoadingView();
        Net.Client().getUsersForUid(uid1);
	}

    void registNewGamePlayer() //注册新玩家到游戏
    {
        string hasedUid = string.Empty;
        string uid1 = string.Empty;
        CocService.CallCocServiceI.__uid = 0;
        // The language is English only when the system language is English; every other language
        // maps to Chinese.
        int lang = (int)data.Language.Chinese;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            lang = (int)data.Language.English;
        }
        hasedUid = Utl.uuid();
        uid1 = this.PlayerUid;
        // A negative server id returns before the loading view opens or any request is sent;
        // otherwise the reply arrives as onLogin.
        if (UIPLoading.selecetedServer.id < 0)
        {
            return;
        }
        UIPRequestLoading.self.initLoadingView();
		Net.Client().login(UIPLoading.selecetedServer.id, hasedUid, uid1, SCfg.channel, SystemInfo.deviceModel, 
		                   lang, Screen.height + "_" + Screen.width, "0.997");
	}

    private void initUserPlayerView(ArrayList list)
    {
        string mobilePayChannel = UIDataUtil.getChannelForPayMoney();
        // Keeps only the roles on the selected server. For example, three roles with two on that
        // server show a list of two; exactly one role logs in directly; none registers a new
        // player, except on Mobile_CM, which shows TID_登陆错误 instead.
        if (list != null && list.Count > 0)
        {

            //服务器中角色️和域名未合并的情况下完善代码
            ArrayList server_uid_list = new ArrayList();
            foreach (CocService.NUser item in list)
            {

                if (item.serverId == UIPLoading.selecetedServer.id)
                {
                    server_uid_list.Add(item);
                }
            }

            int cnt = server_uid_list.Count;
            if (cnt > 1)
            {
                UIPRequestLoading.self.closeRLoadView();
                NGUITools.SetActive(this.UPlayerObj, true);
                NGUITools.SetActive(this.PanelLogin, false);
                // Several roles: the loading view closes and the role list built from the
                // CellUserPlayer prefab replaces the login panel.
                GameObject building_cell = Resources.Load("ui/prefab/CellUserPlayer") as GameObject;
                this.resetList(this.UPlayerUG, building_cell, server_uid_list, typeof(CellUserPlayer), this.initCellUserPlayerView);
            }
            else if (cnt == 1)
            {
                CocService.NUser ourUser = (CocService.NUser)server_uid_list [0];
                this.selectPlayerInGame(ourUser.id);
            }
            else
            {

                if (mobilePayChannel != "Mobile_CM")
                {
                    registNewGamePlayer();//注册新玩家到游戏
                }
                else
                {

                    UIPRequestLoading.self.closeRLoadView();

                    UIPAlert.self.initView("TID_登陆错误");
                }

            }
        }
        else
        {

            // An empty or null list is handled like a list with no role on this server.
            if (mobilePayChannel != "Mobile_CM")
            {
                registNewGamePlayer();//注册新玩家到游戏
            }
            else
            {
                UIPRequestLoading.self.closeRLoadView();
                UIPAlert.self.initView("TID_登陆错误");
            }
        }
    }

    private void initCellUserPlayerView(GameObject obj, object o)
    {

        // Each cell gets its NUser and selectPlayerInGame as its click callback.
        CellUserPlayer mc = obj.GetComponent<CellUserPlayer>();
        mc.intCellPlayerView((CocService.NUser)o, this.selectPlayerInGame);
    }

    private void selectPlayerInGame(object o)
    {

        UIPRequestLoading.self.initLoadingView();

        // The argument must be a boxed int user id; the onLoginUser reply goes through the same
        // success path as onLogin.
        int uid1 = (int)o;
       
        int lang = (int)data.Language.Chinese;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            lang = (int)data.Language.English;
        }


        Net.Client().loginUser(uid1, SystemInfo.deviceModel, lang, Screen.height + "_" + Screen.width, "0.997");
    }
    public static void gohome()
    {
        Net.Client().goHome();
    }

    public void chooseUserLoadGame(object o)
    {
        // Expects the channel at index 0 and the uid at index 1. SCfg.channel is set to none
        // globally, while the request itself sends the channel from the array, with an empty
        // hashed uid.
        string[] str_arr = (string[])o;

        string hasedUid = string.Empty;
        string uid1 = string.Empty;
        string channel = "none";  //强制none
        uid1 = str_arr[1];
        HeartBeat.stop();
        CocService.CallCocServiceI.__uid = 0;

        int lang = (int)data.Language.Chinese;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            lang = (int)data.Language.English;
        }
        SCfg.channel = "none";  //强制none
        channel = str_arr[0];

        Net.Client().login(UIPLoading.selecetedServer.id, hasedUid, uid1, channel, SystemInfo.deviceModel, lang, 
		                   Screen.height + "_" + Screen.width, "0.997");
    }
    #endregion

    #region playing video
    void moveRole()
    {
        // Past x 255 the runner jumps back to -257 and the next character in swfList starts its
        // run animation.
        if (barbarian.transform.localPosition.x >= 255f)
        {
            barbarian.transform.localPosition = new Vector3(-257f, -187f, -1.0f);
            if (index >= swfList.Length)
            {
                index = 0;
            }
            this.movieClip.setUri("coc/SWF/characters/" + this.swfList[index]);
            this.movieClip.symbolName = "RightRun_1";
            this.movieClip.movieClip.setSymbolName(this.movieClip.symbolName);

            this.movieClip.movieClip.gotoAndPlay(1);
            index = index + 1;
        }

        Vector3 v3 = barbarian.transform.localPosition;
        // Speed is Time.deltaTime times 200, taken at the call; for example a deltaTime of 0.016
        // moves the runner 3.2 units on this 0.1-second tick.
        float distPerFrame = Time.deltaTime * 200.0f;
        v3.x += distPerFrame;
        barbarian.transform.localPosition = v3;

        if (TiledSprite_loading_脚印.transform.localScale.x < 525f)
        {
            v3 = TiledSprite_loading_脚印.transform.localScale;
            v3.x += distPerFrame;
            TiledSprite_loading_脚印.transform.localScale = v3;
        }
        // Reschedules itself, so the loop stops only through CancelInvoke or hidePanel.
        Invoke("moveRole", 0.1f);
    }
    #endregion

    #region download update
    void Start()
    {
        // Loads only the texts table at start-up, so text ids can be shown before the full config
        // load.
        StartCoroutine(readLocalTextData());
    }
    void doStart(object obj)
    {
        // Retry path for the connection alerts: refreshPanel runs again 2 seconds after the alert
        // is confirmed.
        Invoke("refreshPanel", 2.0f);
    }
    void showConnectTimeout()
    {
        CancelInvoke("showConnectTimeout");
        UIPAlert.self.initView("服务器连接失败，connect game server  failed！", this.doStart, null);
    }
    private int getHostTimes = 0;
    /// <summary>
    /// Splits the entry host reply on '|': field 0 is the resource host as ip:port, field 1 the
    /// game host as ip:port, field 2 the JSON server list. An entry that is not IPv4 retries by
    /// recursion, up to 8 times counted in getHostTimes, and any exception returns false.
    /// </summary>
    private bool getHostIP()
    {
        try
        {
            //连接服务器获取域名和端口
            byte[] buff = HttpClient.get(SCfg.NetConfig.entryHost, SCfg.NetConfig.entryPort, "/", 5);
            // Arms a 15-second connection alert after each request; updateCfg cancels it once this
            // method returns.
            CancelInvoke("showConnectTimeout");
            Invoke("showConnectTimeout", 15f);
            if (buff == null)
            {
                return false;
            }
            string allStr = System.Text.Encoding.UTF8.GetString(buff);
            Debug.Log("allStr========" + allStr);
            string[] arrstr = allStr.Split('|');
            if (arrstr.Length > 0)
            {
                string[] pair = arrstr[0].Split(':');
                if (StrEx.isIpv4(pair[0]))
                {
                    Debug.Log("[" + pair[0] + "]      [" + pair[1] + "]");
                    // port to number
                    SCfg.NetConfig.URLRes = pair[0];
                    SCfg.NetConfig.portRes = NumEx.stringToInt(pair[1]);
                }
                else
                {
                    Debug.Log("is not Ipv4 str====" + allStr);
                    if (getHostTimes < 8)
                    {
                        getHostTimes += 1;
                        return this.getHostIP();
                    }
                    else
                    {
                        getHostTimes = 0;
                        return false;
                    }
                }

                // Fetches the announcement once the resource host is known, in parallel with the
                // rest of the setup.
                StartCoroutine(notification());

                if (arrstr.Length > 2)
                {

                    Debug.Log("ips [2]===" + arrstr[2]);

                    // The server list is decoded before the game host is parsed, so
                    // getLastLoginServer already has serverList here.
                    object objNext = Toolkit.JSON.JsonDecode(arrstr[2]);
                    this.serverList = objNext as ArrayList;
                    this.getLastLoginServer();
                    Debug.Log("serverList=========" + this.serverList.Count);
                }

                if (arrstr.Length > 1)
                {
                    pair = arrstr[1].Split(':');
                    if (StrEx.isIpv4(pair[0]))
                    {
                        Debug.Log("[" + pair[0] + "]      [" + pair[1] + "]");
                        SCfg.NetConfig.URL = pair[0];
                        //设置端口
                        SCfg.NetConfig.port = NumEx.stringToInt(pair[1]);
                        // Port 80 leaves resDir empty; any other port becomes resDir as its text,
                        // for example 8080 gives "8080".
                        if (SCfg.NetConfig.port == 80)
                        {
                            SCfg.NetConfig.resDir = string.Empty;
                        }
                        else
                        {
                            SCfg.NetConfig.resDir = pair[1];
                        }
                        return true;
                    }
                    else
                    {
                        Debug.Log("is not Ipv4 str====" + allStr);
                        if (getHostTimes < 8)
                        {
                            getHostTimes += 1;
                            return this.getHostIP();
                        }
                        else
                        {
                            getHostTimes = 0;
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                Debug.Log("is not Ipv4 str====" + allStr);
                if (getHostTimes < 8)
                {
                    getHostTimes += 1;
                    return this.getHostIP();
                }
                else
                {
                    getHostTimes = 0;
                    return false;
                }

            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            return false;
        }
    }
    IEnumerator updateCfg()
    {
        // On failure the connection alert offers doStart, which runs refreshPanel again.
        if (!getHostIP())
        {
            getHostIP();
            CancelInvoke("showConnectTimeout");
            UIPAlert.self.initView("服务器连接失败，connect game server  failed！", this.doStart, null);
            yield return null;
        }
        else
        {
            CancelInvoke("showConnectTimeout");
            string cfgdataPath = Application.persistentDataPath + "/pbs/";

            //文件夹判断是否存在
            if (!Directory.Exists(cfgdataPath))
            {
                Directory.CreateDirectory(cfgdataPath);
            }

            //拷贝version作为本地初始版本
            if (!System.IO.File.Exists(cfgdataPath + "version"))
            {
                string vpath = FileEx.StreamingAssets() + "pbs/version";
                byte[] buff = null;
                if (Application.platform == RuntimePlatform.Android)
                {
                    WWW www = new WWW(vpath);
                    yield return www;
                    buff = www.bytes;
                }
                else
                {
                    buff = File.ReadAllBytes(vpath);
                }
                File.WriteAllBytes(cfgdataPath + "version", buff);
            }

            this.needUpdate.Clear();
            this.cfgdataMap.Clear();

            #region new update
            // Only the table names that DatabaseUpdate.check returns are awaited; checkDataUpdate
            // then polls for their files.
            this.needUpdate.AddRange(DatabaseUpdate.check(cfgdataPath).Keys); //check
            this.checkDataUpdate();
            #endregion   
        }
    }

    private void checkDataUpdate()
    {
        string cfgdataPath = Application.persistentDataPath + "/pbs/";
        bool needInvoke = false;
        // Polls once a second until each awaited table has a .pb file in the persistent folder,
        // then starts the full table load.
        foreach (string name in this.needUpdate)
        {
            if (this.cfgdataMap[name] == null)
            {
                if (File.Exists(cfgdataPath + name + ".pb"))
                {
                    this.cfgdataMap[name] = true;
                }
                else
                {
                    needInvoke = true;
                }
            }
        }
        if (needInvoke)
        {
            Invoke("checkDataUpdate", 1f);
        }
        else
        {
            this.CfgData();
        }
    }
    void CfgData()
    {
        StartCoroutine(doCfgData());
    }
   
    IEnumerator doCfgData()
    {
        string cfgdataPath = Application.persistentDataPath + "/pbs/";
        Debug.Log("cfgdataPath=====" + cfgdataPath);
        // Each table prefers the persistent copy and falls back to StreamingAssets. On platforms
        // other than Android, a table missing from both is skipped without a bar step or a dataMap
        // entry.
        foreach (string name in this.cfgList)
        {
            string text = cfgdataPath;
            string fn = text + name + ".pb";
            byte[] buff = null;
            if (System.IO.File.Exists(fn))
            {
                buff = File.ReadAllBytes(fn); 
            }
            else
            {
                text = FileEx.StreamingAssets();
                fn = text + "pbs/" + name + ".pb";

                if (Application.platform == RuntimePlatform.Android)
                {
                    WWW www = new WWW(fn);
                    yield return www;
                    buff = www.bytes;
                }
                else if (File.Exists(fn))
                {
                    buff = File.ReadAllBytes(fn);
                }
                else
                {
                    continue;
                }
            }

            // Each loaded table adds one progress step, which is why refreshPanel presets the
            // count to cfgList.Length.
            this.refreshLoadBarView(true);
            data.SystemDataEntity.dataMap[name] = buff;

        }

        this.checkVersion();
    }

    void checkVersion()
    {
        string cfgdataPath = Application.persistentDataPath + "/pbs/";

        //文件夹判断是否存在
        if (!Directory.Exists(cfgdataPath))
        {
            Directory.CreateDirectory(cfgdataPath);
        }
        //1 从服务器获取版本号
        string newVerStr = string.Empty;
        string oldVerStr = cfgdataPath + "appVersion";
        string url = "http://" + SCfg.NetConfig.URLRes + ":" + SCfg.NetConfig.portRes + "/appVersion";

        // Asks DatabaseUpdate for appVersion, then reads the local appVersion file to compare.
        DatabaseUpdate.downloadVersion("appVersion");

        if (File.Exists(oldVerStr))
        {
            newVerStr = File.ReadAllText(oldVerStr);

        }
        double newVersionCode = 0;
        newVersionCode = NumEx.stringToDouble(newVerStr);
        Debug.Log("newVersionCode ==" + newVersionCode + "    oldVersionCode==");
        // A newer server version than 0.997 sends the player to update and leaves isFinishCfgData
        // false, which keeps channelProc waiting. Otherwise config is marked finished.
        if (newVersionCode > NumEx.stringToDouble("0.997"))
        {
            UIDataUtil.goToGetNewVersionGame();
            GLVar.isFinishCfgData = false;
        }
        else
        {
            GLVar.isFinishCfgData = true;
        }
		StartCoroutine(getDirtyword());
    }
    
    IEnumerator notification()
    {
        // Requests notification.<channel> from the resource host; a non-blank reply is shown as an
        // announcement and errors are only logged.
        string url = "http://" +SCfg.NetConfig.URLRes + ":" + SCfg.NetConfig.portRes + "/notification."+SCfg.channel;
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (!string.IsNullOrEmpty(www.text.Trim()))
            {
                UIPAnnouncement.self.initAnView(www.text);
            }
        }
        else
        {

            Debug.Log(www.error+":"+url);
        }
    }

    IEnumerator getDirtyword()
    {
        byte[] buff = null;
        // The sensitive-word list is read from StreamingAssets only; it is stored in
        // GLVar.SensitiveWolds only when the read returns bytes.
        string cfgdataPath = Application.streamingAssetsPath + "/pbs/";
        string fn = cfgdataPath + "dirtyword.txt";

        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(fn);
            yield return www;
            buff = www.bytes;
        }
        else if (File.Exists(fn))
        {
            buff = File.ReadAllBytes(fn);
        }
        if (buff != null && buff.Length > 0)
        {
            GLVar.SensitiveWolds = System.Text.Encoding.UTF8.GetString(buff);
        }
    }

    IEnumerator readLocalTextData()
    {
        string cfgdataPath = Application.persistentDataPath + "/pbs/";
        string text = cfgdataPath;
        string name_str =  "texts";
        // Same fallback as doCfgData, but for the texts table alone, so texts are available before
        // the config load.
        string fn = text + name_str + ".pb";
        byte[] buff = null;
        if (System.IO.File.Exists(fn))
        {
            buff = File.ReadAllBytes(fn); 
        }
        else
        {
            text = FileEx.StreamingAssets();
            fn = text + "pbs/" + name_str + ".pb";


            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(fn);
                yield return www;
                buff = www.bytes;
            }
            else if (File.Exists(fn))
            {
                buff = File.ReadAllBytes(fn);
            }
        }
        data.SystemDataEntity.dataMap[ name_str] = buff;
    }
	#endregion
	#region init/refresh Loading Bar 
    /// <summary>
    /// loadTSIndex cycles through tip ids 1 to maxIndex; loadSVInt counts completed steps and
    /// loadSVIntMax is the total those steps are measured against.
    /// </summary>
    private int loadTSIndex = 1;
    private int maxIndex = 40;
    private int loadSVInt = 0;
    private int loadSVIntMax = 1;
	private void initLoadingBarView()
    {
        loadSVInt = 0;
    
        int uaMax = GLVar.userAttributeMap.Count;
        
        // A current-language user attribute that differs from SCfg.defaultText adds 9 to
        // userAttrIndex and 2 to uaMax.
        bool isNewUA = !SCfg.defaultText.Equals(GLVar.userAttributeMap[data.DTexts.__lang]);
        int userAttrIndex = 2;
        if (isNewUA)
        {
            userAttrIndex += 9;
            uaMax += 2;
        }
        // For example, 3 attributes and 5 cells give 9+3+5+2=19 steps; with a differing attribute
        // they give 9+5+5+11=30.
        loadSVIntMax = 9 + uaMax + lastServer1.cells.Count + userAttrIndex;
        // After 0.2 seconds, shows a new tip and redraws the bar every 1.5 seconds until
        // showMainPanel cancels it.
        InvokeRepeating("invokeFunToRefreshLoadBarView",0.2f,1.5f);
    }

    private void invokeFunToRefreshLoadBarView()
    {
        this.refreshLoadMSView();

        this.refreshLoadBarView(false);
    }
    private void refreshLoadMSView()
    {
        // Tips run from TID_jiazaitishi1 to TID_jiazaitishi40 and then start again at 1.
        if (loadTSIndex > maxIndex)
        {
            loadTSIndex = 1;
        }
        
        //加载提示id   TID_jiazaitishi1
        string txtIDStr = "";
        
        try
        {
            txtIDStr = "TID_jiazaitishi" + loadTSIndex;
            txtIDStr = data.DTexts.getStrByTid(txtIDStr);
        }
        catch(Exception e)
        {
            // A failed lookup shows the exception text in the tip label.
            txtIDStr = e.ToString();
        }
        
        this.loadMSLab.text = txtIDStr;
        
        loadTSIndex++;
    }

    private void refreshLoadBarView(bool isAdd=false)
    {
        // Only calls with isAdd true count a step; the repeating refresh just redraws the bar.
        if (isAdd)
        {
            loadSVInt++;
        }
        float loadSVInt_f = (float)loadSVInt;
        float loadSVIntMax_F = (float)loadSVIntMax;
        float lbValue_f = loadSVInt_f / loadSVIntMax_F;
        
        // Clamped to 1, so extra steps cannot push the bar past full. For example, 7 of 19 steps
        // gives 0.368 and shows 36%.
        if(lbValue_f >1f)
        {
            lbValue_f= 1f;
        }
        //加载进度
        this.loadBar.sliderValue = lbValue_f;
        int l_i = (int)(lbValue_f * 100);
        this.loadRateLab.text = String.Concat(l_i, "%");
    }
    #endregion
    #region  Pirvate login game by password
    void initPlayerLoginGameView()
    {
        this.login_nmstr = PlayerPrefsEx.GetString("u_p_name");
        this.is_logined_user = this.login_nmstr != null && this.login_nmstr != string.Empty;
        // true_channel is true for any channel outside the listed self-run names; those channels
        // never count as logged in here and never show the account button.
        bool true_channel = SCfg.channel != "app" && SCfg.channel != "iphone" && SCfg.channel != "Self"
                                        && SCfg.channel != "Self_001" && SCfg.channel != "Self_002"
                                        && SCfg.channel != "Self_003" && SCfg.channel != "Self_004"
                                        && SCfg.channel != "Self_005" && SCfg.channel != "Self_GP";
        this.is_logined = this.is_logined_user && !true_channel;
        
        //测试各渠道独立
        this.um_obj.SetActive(false);
        if (true_channel) return;

        string ut = string.Empty;
        if (this.is_logined_user)
        {
            ut = this.login_nmstr;
        }
        else
        {
            ut = data.DTexts.getStrByTid("TID_yiyouzhanghao");
        }
        // The button shows the stored user name, or the TID_yiyouzhanghao text when none is
        // stored.
        this.umBtnLab.text = ut;

        this.um_obj.SetActive(true);

    }

    void clickToLoginGameByPwd()
    {
        // Opens the account dialog; sureToGetHased receives the name and password it returns.
        UIPAnnouncement.self.initAnView(UIPAnnouncement.V_T.LoginPlayer,"TID_yiyouzhanghao",string.Empty,this.sureToGetHased);
    }
    private string login_nmstr = string.Empty;
    private string login_pwdstr = string.Empty;
    void sureToGetHased(object o)
    {
        string[] str_arr = (string[])o;
        // Needs a name and a password. The request's reply arrives as onForgetUIDForIOS, which
        // uses login_nmstr from here.
        if (str_arr.Length >= 2)
        {
            this.login_nmstr = str_arr[0];
            this.login_pwdstr = str_arr[1];
            UIPRequestLoading.self.initLoadingView();
            Net.Client().forgetUIDForIOS(this.login_nmstr, this.login_pwdstr);
        }
    }
    #endregion
    #region China CM  Pirvate login game by password
    private string cm_login_id = string.Empty;
    private string cm_login_pwd = string.Empty;
    private void initCMWrapView()
    {
        // Does nothing when no wrapper object is assigned. Otherwise it is hidden and the stored
        // CM credentials are cleared, and it is shown again only on the Mobile_CM channel.
        if (this.cmWrapObj == null) return;
        
        this.cmWrapObj.SetActive(false);

        this.cm_login_id = string.Empty;
        this.cm_login_pwd = string.Empty;
        
        string mobilePayChannel = UIDataUtil.getChannelForPayMoney();

        if (mobilePayChannel == "Mobile_CM")
        {
            this.hideLoginButton();
            string state_str = data.DTexts.getStrByID(UIPLoading.selecetedServer.state);
            // The label is built the same way as the server label on the login panel.
            this.serverCMLab.text = Toolkit.PStr.begin()
            .a(UIPLoading.selecetedServer.name)
                .a("(").a(state_str).a(")").end();
            this.tipCMLab.text = data.DTexts.getStrByTid("TID_dianjiqiehuan");
            this.cmWrapObj.SetActive(true);
           	Main.changeMusicFun();
        }
    }
    private void rememberCMIDPwd(string id_str, string pwd)
    {
        // Skips when either value is empty; only the id is kept, and any stored password key is
        // removed.
        if(string.IsNullOrEmpty(id_str) || string.IsNullOrEmpty(pwd))
        {
            return;
        }
        PlayerPrefsEx.SetValue("cm_login_id",id_str);
        PlayerPrefs.DeleteKey("cm_login_pwd");
    }
    //点击登陆按钮
    void clickCMToLogin()
    {
        // Opens the CM login dialog; sureToLoginCM receives the id and password.
        UIPAnnouncement.self.initAnView(UIPAnnouncement.V_T.CMLogin,"TID_登陆",string.Empty,this.sureToLoginCM);
    }
    void sureToLoginCM(object o)
    {
        string[] str_arr = (string[])o;
        // Needs two entries; the reply arrives as onLoingCM and goes through initUserPlayerView.
        if (str_arr.Length >= 2)
        {
            UIPRequestLoading.self.initLoadingView();
            this.cm_login_id = str_arr[0];
            this.cm_login_pwd = str_arr[1];
            Net.Client().loingCM(this.cm_login_id, this.cm_login_pwd);
            this.rememberCMIDPwd(cm_login_id,cm_login_pwd);
        }
    }
    //点击注册按钮
    void clickCMToRegist()
    {
        // Opens the CM registration dialog; sureToRegistCM receives the id and password.
        UIPAnnouncement.self.initAnView(UIPAnnouncement.V_T.CMRegist, "TID_注册", string.Empty, this.sureToRegistCM);
    }
    void sureToRegistCM(object o)
    {
        string[] str_arr = (string[])o;
        if (str_arr.Length >= 2)
        {
            this.registCMPlayerFun(str_arr[0],str_arr[1]);
        }
    }
    //界面注册
    void registCMPlayerFun(string loginId, string pwd)
    {
        // Returns before the loading view or any request when the server id is negative or the id
        // or password is empty; the reply arrives as onOrdinaryRegisterCM.
        int lang = (int)data.Language.Chinese;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            lang = (int)data.Language.English;
        }
        if (UIPLoading.selecetedServer.id < 0
                                    || string.IsNullOrEmpty(loginId)
                                    || string.IsNullOrEmpty(pwd))
        {
            return;
        }
        UIPRequestLoading.self.initLoadingView();
        Net.Client().ordinaryRegisterCM(UIPLoading.selecetedServer.id, 
                                        string.Empty, 
                                        string.Empty, 
                                        SCfg.channel, 
                                        SystemInfo.deviceModel, 
                                        lang, 
                                       Screen.height + "_" + Screen.width, 
                                        "0.997", 
                                        loginId, 
                                        pwd);
    }

    //快速登陆按钮
    void clickCMToRegistFast()
    {

        // Registers with the current PlayerUid and no id or password; the reply, onFastRegisterCM,
        // shows the generated account details.
        UIPRequestLoading.self.initLoadingView();

        int lang = (int)data.Language.Chinese;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            lang = (int)data.Language.English;
        }
        Net.Client().fastRegisterCM(UIPLoading.selecetedServer.id, string.Empty
                                    , this.PlayerUid, SCfg.channel
                                    , SystemInfo.deviceModel, lang
                                    , Screen.height + "_" + Screen.width,
                                    "0.997");
    }
    //帮助
    void clickCMToHelp()
    {
        // Shows the help text from the settings panel as an announcement.
        string strContent = UIPSet.self().helpInfoStr();
        UIPAnnouncement.self.initAnView(strContent);
    }

    //设置
    void clickCMToSet()
    {
        // Opens the CM settings view of the announcement panel.
        UIPAnnouncement.self.initAnView(UIPAnnouncement.V_T.CMSet);
    }
    void clickCMToAbout()
    {
        // Passes a text id rather than the text itself to the announcement view.
        string strContent = "TID_关于内容";
        UIPAnnouncement.self.initAnView(strContent);
    }
    void clickCMToMoreGames()
    {
        ChannelMobileCM.viewMoreGames();
    }

    void clickCMToExitGame()
    {
        ChannelMobileCM.exitGame();
    }
    #endregion
   
    private void doLoginAnzhi()
    {
        // Does nothing until the SDK reports it is initialised; nothing here schedules another
        // attempt.
        if (ChannelAnZhi.isInitSelf)
        {
            ChannelAnZhi._self.login(loginCallBack);
        }
    }
    private void loginCallBack(object o)
    {
        string session = (string)o;
        // An empty session shows a failure notice; a valid one becomes GLVar.uid and starts login.
        if (string.IsNullOrEmpty(session))
        {
            UIDataUtil.noticeInfo("登陆失败!!!", Color.red);
            return;
        }
        GLVar.uid = session;
        this.login();
    }
}
#endregion
