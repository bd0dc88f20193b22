/*
 * A single dialog panel that serves three purposes. It can be a text alert with OK and optional
 * Cancel buttons, an id/password form for player login, account login or registration, or a menu
 * that switches music and sound effects on and off. Every caller goes through the initAnView
 * overloads. These store the title, content, callbacks, callback arguments, type and button count,
 * then show the panel. During that show the base class calls initSelfView, which builds the view
 * from the stored fields. The OK and Cancel handlers run the stored callback and then hide the
 * panel again.
 */
using System;
using UnityEngine;
using Toolkit;
using data;
public class UIPAnnouncement : UIPBase
{
    /// <summary>
    /// Set by the constructor to the latest instance and passed to NPanelManager by initAnView and
    /// clickHideThisView, so all callers share this one panel.
    /// </summary>
    public static UIPAnnouncement self;

    public enum V_T //這個類型其實只是帳號才有
    {
        Alert , //警告
        LoginPlayer , //玩家登入
        CMRegist , //註冊
        CMLogin , //登入
        CMSet ,//設置
    }
    /// <summary>
    /// Starts as Alert and is overwritten by every initAnView call, so a value only lasts until the
    /// next call.
    /// </summary>
    private V_T  _vType = V_T.Alert;
    public V_T vType
    {
        get
        {
            return _vType;
        }

        set
        {
            _vType = value;
        }
    }

    public  UIPAnnouncement()
    {
        self = this;
    }

    #region 組件
    public GameObject cmSetObj;
    public GameObject anWrapObj;

    //警告框
    public UILabel titLab;
    public UILabel conLab;
    public UILabel okBtnLab;
    public UILabel cancelBtnLab;
    //帳號登入註冊框
    public UILabel idLab;
    public UILabel pwdLab;
    //公共
    public GameObject okBtnObj;
    public GameObject cancelBtnObj;
    public GameObject managerObj;
    public GameObject txtObj;

    public UIInput inp_ID;
    public UIInput inp_PWD;
    #endregion
    #region 全局參數

    private string _titStr = string.Empty;                  //标题
    private string _contStr = string.Empty;                 //内容

    /// <summary>
    /// Each callback is called with its matching stored argument (sureO or cancelO). When a
    /// callback is null, its button only hides the panel.
    /// </summary>
    private CallbackWithParam exceFunClickSure;            //执行 确定按钮回调方法
    private CallbackWithParam exceFunClickCancel;          //执行 取消按钮回调方法

    /// <summary>
    /// In the id/password modes, clickSureBtn replaces this with a string array, so the okO given
    /// by the caller is never passed on there.
    /// </summary>
    private object sureO;
    private object cancelO;

    /// <summary>
    /// Decides the layout in initBtnViewPos. The initAnView(contStr, ...) overload passes false,
    /// giving a single OK button.
    /// </summary>
    private bool _isTwo = true;                             //是否添加了sure和cancel的按钮
    /// <summary>
    /// Recomputed on every initSelfView. It is true only for Alert, and it chooses both the
    /// text-or-form layout and whether clickSureBtn checks the inputs.
    /// </summary>
    private bool _isTxtAlert = false;                        //是否是特殊的Alert只有按钮
    #endregion
    #region 菜單設置
    public UILabel musicMs;
    public UILabel btnMusicLab;
    public UILabel soundMs;
    public UILabel btnSoundLab;
    public UISlicedSprite btnMusicSSpr;
    public UISlicedSprite btnSoundSSpr;

    private string offStr = string.Empty;
    private string onStr = string.Empty;

    /// <summary>
    /// Sprite names that initCMSetView and the two toggle handlers put on the setting buttons, one
    /// for off and one for on.
    /// </summary>
    private string offSSprStr = "icon_anniu_01";
    private string onSSprStr = "icon_anniu_02";

    #endregion
    #region view Method

    /// <summary>
    /// Inits the self view.
    /// </summary>
    public override void initSelfView()
    {
        base.initSelfView();
      
        //按钮文字
        cancelBtnLab.text = UIDataUtil.getCancelStr();
        okBtnLab.text = UIDataUtil.getOkayStr();
         //标题
        if (_titStr.IndexOf("TID_") == 0)
        {
            // A title that starts with "TID_" is treated as a text id and replaced by its
            // looked-up string, while any other title is shown as it is. The field itself is
            // overwritten, so a later refresh without a new initAnView shows the looked-up text
            // directly.
            _titStr = DTexts.getStrByTid(_titStr);
        }
        titLab.text = _titStr;

        _isTxtAlert = vType == V_T.Alert;
        switch (vType)
        {
        	case V_T.Alert:
                // The content gets the same "TID_" lookup as the title, but only in Alert mode.
                // The form modes fill their labels with fixed text ids instead.
                if (_contStr.IndexOf("TID_") == 0)
                {
                    _contStr = DTexts.getStrByTid(_contStr);
                }
                conLab.text = _contStr;
                break;
        	case V_T.LoginPlayer:
                idLab.text = DTexts.getStrByTid("TID_mingzi") + ": ";
                pwdLab.text = DTexts.getStrByTid("TID_mima") + ": ";
                break;
            case V_T.CMLogin:
                idLab.text = DTexts.getStrByTid("TID_帐号") + ": ";
                pwdLab.text = DTexts.getStrByTid("TID_mima") + ": ";
                // Account login fills the id from the value stored in PlayerPrefs under
                // "cm_login_id", with empty text when nothing is stored; the password is not
                // stored and is typed each time. Registration clears both fields instead.
                inp_ID.text = PlayerPrefs.GetString("cm_login_id", string.Empty);
                inp_PWD.text = string.Empty;
                break;
            case V_T.CMRegist:
                idLab.text = DTexts.getStrByTid("TID_帐号") + ": ";
                pwdLab.text = DTexts.getStrByTid("TID_mima") + ": ";
                inp_ID.text = string.Empty;
                inp_PWD.text = string.Empty;
                break;
            case V_T.CMSet:

                break;
        }

        // The settings menu has its own wrapper object. For CMSet the alert wrapper is hidden and
        // neither the text/form state nor the button layout is applied.
        bool isCMSet = vType == V_T.CMSet;
        if (isCMSet)
        {
            initCMSetView();
        }
        else 
        {
            initViewState(_isTxtAlert);
            initBtnViewPos(_isTwo);
        }
        cmSetObj.SetActive(isCMSet);
        anWrapObj.SetActive(!isCMSet);
        // A text alert puts a collider on the content label and moves the collider's center to z =
        // -5.
        if (_isTxtAlert)
        {
            NGUITools.AddWidgetCollider(conLab.gameObject);
            BoxCollider box = NGUITools.AddWidgetCollider(conLab.gameObject);
            Vector3 cen = box.center;
            cen.z = -5;
            box.center = cen;
        }

    }
    #endregion

    #region 数据接口
    /// <summary>
    /// 显示alert告警面板
    /// </summary>
    /// <param name="contStr">Cont html.</param>
    /// <param name="exceFunOK">Exce fun ok.</param>
    /// <param name="okO">Ok o.</param>
    public void initAnView(string contStr ,CallbackWithParam exceFunOK = null ,object okO = null)
    {
        // Short form: no title, one OK button and no cancel callback.
        initAnView(string.Empty, contStr, exceFunOK, okO, false);
    }

	public void initAnView(string titStr ,string contStr ,CallbackWithParam exceFunOK ,object okO ,bool isTwoBtn = true)
	{
        initAnView(V_T.Alert, titStr, contStr, exceFunOK, okO, null, null, isTwoBtn);
	}
    /// <summary>
    /// 显示指定类型的alert告警面板
    /// </summary>
    /// <param name="tp">告警类型， 有 登入 告警 帐号菜单</param>
    /// <param name="titStr">Tit string.</param>
    /// <param name="contStr">Cont html.</param>
    /// <param name="exceFunOK">Exce fun ok.</param>
    /// <param name="okO">Ok o.</param>
    /// <param name="isTwoBtn">If set to <c>true</c> is two button.</param>
    public void initAnView(V_T tp ,string titStr = "" ,string contStr = "" ,CallbackWithParam exceFunOK = null ,object okO = null ,bool isTwoBtn = true)
    {
        initAnView(tp, titStr, contStr, exceFunOK, okO, null, null, isTwoBtn);
    }
    /// <summary>
    /// 指定类型的告警类型，0 登入 警告 1 账号菜单
    /// </summary>
    /// <param name="tp">Tp.</param>
    /// <param name="titStr">Tit string.</param>
    /// <param name="contStr">Cont html.</param>
    /// <param name="exceFunOK">Exce fun ok.</param>
    /// <param name="okO">Ok o.</param>
    /// <param name="exceFunCn">Exce fun cn.</param>
    /// <param name="cnO">Cn o.</param>
    /// <param name="isTwoBtn">If set to <c>true</c> is two button.</param>
    public void initAnView(V_T tp ,string titStr ,string contStr , CallbackWithParam exceFunOK , object okO , CallbackWithParam exceFunCn , object cnO ,bool isTwoBtn = true)
    {
        // Everything is stored before showPanel because showing runs showPanel, then refreshPanel,
        // then initBaseView, then initSelfView, and that last step reads these fields.
        _titStr = titStr;
        _contStr = contStr;
        _isTwo = isTwoBtn;
        exceFunClickSure = exceFunOK;
        exceFunClickCancel = exceFunCn;
        sureO = okO;
        cancelO = cnO;
        vType = tp;
        NPanelManager.showPanel(self);
    }
    #endregion
    #region Button 回应 方法
    /// <summary>
    /// 点击隐藏告警
    /// </summary>
    public void clickHideThisView()
    {
        // Hides only while the panel is active, so a second click after it has closed does
        // nothing.
        if (gameObject.activeSelf)
        {
            NPanelManager.hidePanel(self);
        }
    }
    /// <summary>
    /// 设置 显示组件的状态
    /// </summary>
    /// <param name="isTxtAlert">If set to <c>true</c> is text alert.</param>
    private void initViewState(bool isTxtAlert)
    {
        managerObj.SetActive(!isTxtAlert);
        txtObj.SetActive(isTxtAlert);
    }

    /// <summary>
    /// 设置按钮显示状态
    /// </summary>
    /// <param name="isTwoBtn">If set to <c>true</c> 显示两个按钮， ok跟cancel.</param>
    private void initBtnViewPos(bool isTwoBtn = true)
    {
        // Sets the flag again after initBaseView has set it, so closing the dialog shows the
        // bottom buttons.
        isReShowMainBot = true;//关闭本界面时，显示底部按钮界面
        Vector3 btnPos = Vector3.zero;
        btnPos.y = -155;
        btnPos.z = -1;
        okBtnObj.SetActive(true);
        // With two buttons OK sits at (150, -155, -1) and Cancel is shown. With one button OK sits
        // at (0, -155, -1) and Cancel is hidden.
        if (isTwoBtn)
        {
            btnPos.x = 150;
        }
        okBtnObj.transform.localPosition = btnPos;

        cancelBtnObj.SetActive(isTwoBtn);
    }
    /// <summary>
    /// 点击取消按钮.
    /// </summary>
    private void clickCancelBtn()
    {
        // Runs the cancel callback, if one was given, before the panel hides.
        if (exceFunClickCancel != null)
        {
            exceFunClickCancel(cancelO);
        }
        clickHideThisView();
    }
    /// <summary>
    /// 点击确定按钮
    /// </summary>
    private void clickSureBtn()
    {
        // Every mode except Alert that reaches this handler is treated as a form, and its trimmed
        // id and password are checked before any callback runs.
        if (!_isTxtAlert)
        {
            string idStr = inp_ID.text.Trim();
            string pwStr = inp_PWD.text.Trim();
            // An id or password that is empty after trimming shows the "TID_mingzicuowu" notice.
            // The method then returns, so the callback is not run and the dialog stays open.
            if (idStr.Length <= 0 || pwStr.Length <= 0)
            {
                UIDataUtil.noticeInfo("TID_mingzicuowu", Color.red);
                return;
            }
            else 
            {
                // Both values are checked with UIDataUtil.isRegexMatch against the same pattern.
                // Either failure shows the same notice and keeps the dialog open.
                string regexStr = "[a-zA-Z0-9]+";
                bool isId = UIDataUtil.isRegexMatch(idStr, regexStr);
                bool isPw = UIDataUtil.isRegexMatch(pwStr, regexStr);
                if (!isId || !isPw)
                {
                    UIDataUtil.noticeInfo("TID_mingzicuowu", Color.red);
                    return;
                }
            }
            sureO = new string[] { idStr,pwStr };
        }

        if (exceFunClickSure != null)
        {
            exceFunClickSure(sureO);
        }
        clickHideThisView();
    }
    #endregion
    #region 帳號菜單方法
    /// <summary>
    /// Reads the current music and sound switches from UIDataUtil to set the on/off text and
    /// sprites. It also copies the sound switch into StorageStruct.my.soundEffect.
    /// </summary>
    private void initCMSetView()
    {
        offStr = DTexts.getStrByTid("TID_SETTINGS_OFF");
        onStr = DTexts.getStrByTid("TID_SETTINGS_ON");
        soundMs.text = DTexts.getStrByTid("TID_SETTINGS_SFX") + ":";
        musicMs.text = DTexts.getStrByTid("TID_SETTINGS_MUSIC") + ":";
        bool canMusic = false;
        bool canSoundE = false;
        canMusic = UIDataUtil.isCanPlayerMusic();
        canSoundE = UIDataUtil.isCanPlayerSoundEffect();

        btnMusicLab.text = canMusic ? onStr : offStr;
        btnMusicSSpr.spriteName = canMusic ? onSSprStr : offSSprStr;
        btnSoundLab.text = canSoundE ? onStr : offStr;
        btnSoundSSpr.spriteName = canSoundE ? onSSprStr : offSSprStr;

        StorageStruct.my.soundEffect = canSoundE;
    }
    /// <summary>
    /// 点击设置音乐
    /// </summary>
    private void clickSetMusic()
    {
        // The new state is the opposite of what UIDataUtil reports now, not of the button text.
        // "musicSwitch" is written as 0 for on and 1 for off, and then Main.changeMusicFun is
        // called.
        bool canMusic = UIDataUtil.isCanPlayerMusic();
        canMusic = !canMusic;

        btnMusicLab.text = canMusic ? onStr : offStr;
        //存储设置数据
        if (canMusic)
        {
            PlayerPrefs.SetInt("musicSwitch", 0);
        }
        else 
        {
            PlayerPrefs.SetInt("musicSwitch", 1);
        }

        btnMusicSSpr.spriteName = canMusic ? onSSprStr : offSSprStr;
        Main.changeMusicFun();

    }
    /// <summary>
    /// 点击设置音效
    /// </summary>
    private void clickSetSound()
    {
        // Same toggle as the music button, stored under "soundEffect" with 0 for on and 1 for off.
        // No further call follows the write here.
        bool canSoundEffect = UIDataUtil.isCanPlayerSoundEffect();
        canSoundEffect = !canSoundEffect;

        btnSoundLab.text = canSoundEffect ? onStr : offStr;
        btnSoundSSpr.spriteName = canSoundEffect ? onSSprStr : offSSprStr;
        //存储设置数据
        if (canSoundEffect)
        {
            PlayerPrefs.SetInt("soundEffect", 0);
        }
        else
        {
            PlayerPrefs.SetInt("soundEffect", 1);
        }
    }
    #endregion
}
