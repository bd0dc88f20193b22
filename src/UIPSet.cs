/*
 * Drives the settings panel: on each open, initSelfView fills every label from the localized text
 * table, picks the social-link texts and channel-specific buttons from the channel id, and shows
 * or hides the rename/account area. The button handlers toggle music and sound, change language,
 * rename or switch account, open help, quit, and open channel account pages. Settings changes are
 * sent to the server through Net.Client().systemSet, and rename or account-switch requests are
 * answered in handleNetwork. StorageStruct.my holds the shared player state. login_nmstr carries
 * the typed name from updateUserName to the reply handler.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;

public class UIPSet : UIPBase
{
	/// <summary>
	/// Set by the constructor, so self() returns the most recently constructed instance.
	/// </summary>
	public static UIPSet _self;
	public UILabel titleLab, btnSoundLab, btnMusicLab, soundMs, musicMs;
	public UILabel zhglLab;
	public UILabel qqWeiboLab,versionLab, btnQuitLab, languageMSLab;
	public UILabel sinaWeiboLab, qqQunLab, renameLab, zhuxiaoLab, helpLab;
	public UILabel unameLab, upwdLab, labAnZhi;
	public UISlicedSprite btnMusicSSpr, btnSoundSSpr;
	public GameObject mainLanguageWrapObj, chooseLGViewObj, prefabeLanguage;
	public GameObject btnBackObj, renameObj, renameViewObj, quitObj;
	public GameObject channelObj, helpViewObj, pwdObj, randomBtnObj;
	public UIInput renameInp, inpPWD;
	public UITable languageTable, helpTable;
	
	/// <summary>
	/// Empty until initSelfView loads them from the text table; the toggle handlers rely on that
	/// having run first.
	/// </summary>
	private string offStr = string.Empty;
	private string onStr = string.Empty;
	/// <summary>
	/// Toggle button sprites: the _02 sprite marks "on" and the _01 sprite marks "off".
	/// </summary>
	private string offSSprStr = "icon_anniu_01";
	private string onSSprStr = "icon_anniu_02";
	/// <summary>
	/// The one cell showing the current language; initLanguage creates it once, and later opens
	/// only refresh it.
	/// </summary>
	private CellLanguage curLanguage;
	/// <summary>
	/// Set in updateUserName and read in handleNetwork when the account-switch reply arrives, so it
	/// must survive between request and reply; initSelfView clears both strings.
	/// </summary>
	private string login_nmstr = string.Empty;
	private string login_pwdstr = string.Empty;
	
	public UIPSet()
	{
		_self = this;
	}
	
	public static UIPSet self()
	{
		return _self;
	}
	
	/// <summary>
	/// Built once per type; the order of the entries in this list is the order of the rows in the
	/// language picker.
	/// </summary>
	public static ArrayList langs = getLanguage();
	public static Hashtable langImgs = getLanguageImgs();
	
	public override void operateWhenCloseView()
	{
		base.operateWhenCloseView();
	}
	
	public override void handleNetwork(OnNetWorkData netData)
	{
		base.handleNetwork(netData);
		switch(netData.interfaceName)
		{
		// Any succ from 0 to 2 counts as success; the stored name is taken from the input field
		// when the reply arrives, not from the request.
		case "onSetNameBack":
			if(netData.succ >= 0 && netData.succ <= 2)
			{
				StorageStruct.my.name = renameInp.text;
				UIPMyAnchor.self.initVisitSelfView();
				clickCloseView();	
			}
			break;
		case "onRandomNameBack":
			renameInp.text = netData.obj.ToString();
			break;
		// The loading overlay is closed on both outcomes. On success the uid is replaced, the
		// typed name is saved under u_p_name, the saved password key is removed, and the loading
		// panel is shown.
		case "onForgetUIDForIOS":
			UIPRequestLoading.self.closeRLoadView();
			if(netData.succ >= 0)
			{
				GLVar.uid = (string)netData.obj;
				PlayerPrefsEx.changeUUID(GLVar.uid);
				PlayerPrefsEx.SetValue("u_p_name", login_nmstr);
				PlayerPrefs.DeleteKey("u_p_pwd");
				NPanelManager.showTopPanel(UIPLoading.self());
			}
			else
			{
				UIDataUtil.noticeInfo("TID_mingzicuowu", Color.red);
			}
			break;
		}
	}
	
	public override void initSelfView()
	{
		base.initSelfView();
		login_nmstr = string.Empty;
		login_pwdstr = string.Empty;
		renameObj.SetActive(false);
		// Re-read on every open, so a language change shows up the next time the panel opens.
		offStr = data.DTexts.getStrByTid("TID_SETTINGS_OFF");
		onStr = data.DTexts.getStrByTid("TID_SETTINGS_ON");
		titleLab.text = data.DTexts.getStrByTid("TID_SETTINGS_SCREEN_TITLE");
		versionLab.text = data.DTexts.getStrByTid("TID_banben") + "0.997";
		soundMs.text = data.DTexts.getStrByTid("TID_SETTINGS_SFX") + ":";
		musicMs.text = data.DTexts.getStrByTid("TID_SETTINGS_MUSIC") + ":";
		
		string channelQQQun = string.Empty, channelQQWeiBo = string.Empty;
		string channelSina = string.Empty;
		
		string sChannel = UIDataUtil.getChannelForPayMoney();
		channelQQWeiBo = data.DTexts.getStrByTid("TID_QQ_weibo");
		channelSina = data.DTexts.getStrByTid("TID_sina_weibo");
		// A blank string empties a label rather than hiding it; the link handlers below skip the
		// same channels whose labels are blanked here.
		switch(sChannel)
		{
		case "mi":
		case "none":
			channelQQQun = data.DTexts.getStrByTid("TID_QQQUN");
			break;
		case "91and":
		case "91ios":
			channelQQWeiBo = string.Empty;
			channelSina = string.Empty;
			break;
		case "25pp":
			channelQQWeiBo = string.Empty;
			channelSina = string.Empty;
			break;
		// Besides blanking both links, this case overwrites the stored music and sound flags from
		// UIDataUtil before the toggle buttons are drawn below, so the buttons show the
		// overwritten values.
		case "Mobile_CM":
			channelQQWeiBo = string.Empty;
			channelSina = string.Empty;
			StorageStruct.my.soundEffect = UIDataUtil.isCanPlayerSoundEffect();
			StorageStruct.my.music = UIDataUtil.isCanPlayerMusic();
			break;
		default:
			channelQQQun = data.DTexts.getStrByTid("TID_QQQUN2");
			break;
		}
		qqQunLab.text = channelQQQun;
		qqWeiboLab.text = channelQQWeiBo;
		sinaWeiboLab.text = channelSina;
		
		string renameStr = string.Empty;
		string pwdstr = string.Empty;
		zhuxiaoLab.text = data.DTexts.getStrByTid("TID_zhuxiao");
		Vector3 quitLocalP = quitObj.transform.localPosition;
		// The area is shown for a name that starts with that prefix, is blank after trimming (for
		// example "   "), or fails isLicitOftenFont.
		bool isInputRenameView = (StorageStruct.my.name.IndexOf("玩家")==0)
							|| string.Empty.Equals(StorageStruct.my.name.Trim());
		if(!isInputRenameView)
		{
			isInputRenameView = !UIDataUtil.isLicitOftenFont(StorageStruct.my.name);
		}
		// For these channels the area always appears as an account switch: the label changes, the
		// password field is filled from the stored u_p_pwd, and the random-name button is hidden.
		// updateUserName repeats this list, so both must change together.
		bool istyclient = SCfg.channel == "app"
						|| SCfg.channel == "iphone"
						|| SCfg.channel == "Self"
						|| SCfg.channel == "Self_001"
						|| SCfg.channel == "Self_002"
						|| SCfg.channel == "Self_003"
						|| SCfg.channel == "Self_004"
						|| SCfg.channel == "Self_005"
						|| SCfg.channel == "Self_GP";
		
		if(istyclient)
		{
			isInputRenameView = true;
			renameStr = data.DTexts.getStrByTid("TID_qiehuanzhanghao");
			pwdstr = PlayerPrefsEx.GetString("u_p_pwd");
		}
		else
		{
			renameStr = data.DTexts.getStrByTid("TID_gaiming");
		}
		renameLab.text = renameStr;
		
		if(isInputRenameView)
		{
			unameLab.text = data.DTexts.getStrByTid("TID_mingzi") + ":";
			upwdLab.text = data.DTexts.getStrByTid("TID_mima") + ":";
			renameInp.text = StorageStruct.my.name;
			inpPWD.text = pwdstr;
			// The quit button moves to x 115 when the area is visible and to 0 otherwise. The
			// position is a struct copy, so it is written back after the branch.
			quitLocalP.x = 115.0f;
			randomBtnObj.SetActive(!istyclient);
			renameObj.SetActive(true);
		}
		else
		{
			quitLocalP.x = 0.0f;
			renameObj.SetActive(false);
		}
		quitObj.transform.localPosition = quitLocalP;
		
		btnMusicLab.text = StorageStruct.my.music?onStr:offStr;
		btnMusicSSpr.spriteName = StorageStruct.my.music?onSSprStr:offSSprStr;
		btnSoundLab.text = StorageStruct.my.soundEffect?onStr:offStr;
		btnSoundSSpr.spriteName = StorageStruct.my.soundEffect?onSSprStr:offSSprStr;
		
		string strOut = string.Empty;
		if(sChannel == "AnZhi")
		{
			strOut = data.DTexts.getStrByTid("TID_tuichu");//退出
		}
		else
		{
			strOut = data.DTexts.getStrByTid("TID_tuichu");//退出
		}
		btnQuitLab.text = strOut;
		
		// Sets up the current-language cell, then rebuilds the picker table with one cell for each
		// entry in langs.
		initLanguage();
		UIScrollList.reListForTable(languageTable, prefabeLanguage, langs, typeof(CellLanguage), cellLanguageView);
		
		helpInfoView();
		
		// Closes every sub-view so the panel opens on its main page; initChannelView then shows
		// the channel's own button.
		clicBackBtn();
		initChannelView();
	}
	
	void cellLanguageView(GameObject obj, object o)
	{
		// o is one int language value from langs.
		CellLanguage cl = obj.GetComponent<CellLanguage>();
		cl.initCellLanguageView((int)o, exceFunClickChooseLanguage);
	}
	//设置界面语言
	void exceFunClickChooseLanguage(object o)
	{
		// The current cell is updated before the user confirms. The server is told only in
		// sureSetLanguage, which gets the chosen type through the alert's argument.
		CellLanguage cl = (CellLanguage)o;
		curLanguage.languageType = cl.languageType;
		curLanguage.refreshLanguage();
		chooseLangueView(false);
		
		string title = data.DTexts.getStrByTid("TID_POPUP_CHANGE_LANGUAGE_TITLE");
		string context = data.DTexts.getStrByTid("TID_POPUP_CHANGE_LANGUAGE");
		UIPAlert.self.initView(title, context, sureSetLanguage, cl.languageType, 0);
		clickCloseView();
	}
	void sureSetLanguage(object o)
	{
		// Sends the current music and sound flags unchanged together with the new language, then
		// shows the loading panel.
		int language = (int)o;
		Net.Client().systemSet(StorageStruct.my.music, StorageStruct.my.soundEffect, language);
		NPanelManager.showTopPanel(UIPLoading.self());
	}
	void clicBackBtn()
	{
		chooseLangueView(false);
		renameView(false);
		helpViewObj.SetActive(false);
	}
	void chooseLangueView(bool isShow)
	{
		btnBackObj.SetActive(isShow);
		chooseLGViewObj.SetActive(isShow);
	}
	void clickToShowHelp()
	{
		resetHelpStateView(true);
		
		// A collider is added to the help label each time help opens, with its center moved to z
		// -5 in local space.
		BoxCollider bk = NGUITools.AddWidgetCollider(helpLab.gameObject);
		Vector3 center = bk.center;
		center.z = -5.0f;
		bk.center = center;
	}
	void resetHelpStateView(bool isShow)
	{
		btnBackObj.SetActive(isShow);
		helpViewObj.SetActive(isShow);
	}
	void clickSetMusic()
	{
		// The saved int is inverted: musicSwitch is 1 when music is off and 0 when it is on. All
		// three settings are sent, and then Main.changeMusicFun applies the change.
		StorageStruct.my.music =  !StorageStruct.my.music;
		btnMusicLab.text = StorageStruct.my.music?onStr:offStr;
		if(!StorageStruct.my.music)
		{
			PlayerPrefs.SetInt("musicSwitch",1);
		}else
		{
			PlayerPrefs.SetInt("musicSwitch",0);
		}
		
		btnMusicSSpr.spriteName = StorageStruct.my.music?onSSprStr:offSSprStr;
		
		//发送包到服务器
		Net.Client().systemSet(StorageStruct.my.music, StorageStruct.my.soundEffect, StorageStruct.my.language);
		Main.changeMusicFun();
	}
	void clickSetSound()
	{
		// Same pattern as music, stored under soundEffect (1 means off), but no apply call
		// follows.
		StorageStruct.my.soundEffect = !StorageStruct.my.soundEffect;
		btnSoundLab.text = StorageStruct.my.soundEffect?onStr:offStr;
		if(!StorageStruct.my.soundEffect)
		{
			PlayerPrefs.SetInt("soundEffect",1);
		}else
		{
			PlayerPrefs.SetInt("soundEffect",0);
		}
		btnSoundSSpr.spriteName = StorageStruct.my.soundEffect?onSSprStr:offSSprStr;
		//发送包到服务器
		Net.Client().systemSet(StorageStruct.my.music, StorageStruct.my.soundEffect, StorageStruct.my.language);
	}
	void clickQuitGame()
	{
		// One channel exits through its own SDK with no confirmation; all other channels confirm
		// through an alert, with the text id passed as the content.
		string sChannel = UIDataUtil.getChannelForPayMoney();
		if(sChannel == "Mobile_CM")
		{
			ChannelMobileCM.exitGame();
		}
		else
		{
			UIPAlert.self.initView(string.Empty, "TID_tuichuqueren", sureQuitGame, null, 0);
		}
	}
	void sureQuitGame(object o)
	{
		string sChannel = UIDataUtil.getChannelForPayMoney();
		// These two channels hand the exit to their SDK, whose callback ends in quitGame; the
		// returns stop quitGame from also running right away.
		if(sChannel == "91and")
		{
			Channel91And.self.exit(quitGame);
			return;
		}
		else if(sChannel == "AnZhi")
		{
			ChannelAnZhi._self.loginOut(quitGameWithParam);
			return;
		}
		quitGame();
	}
	void quitGameWithParam(object o)
	{
		quitGame();
	}
	void quitGame()
	{
		// Cleared before quitting; Application.Quit has no effect in the Unity editor.
		UIPAlert.self.isReShowMainBot = false;
		Application.Quit();
	}
	
	public string helpInfoStr()
	{	
		// Nine title/text pairs, each written as title, newline, text, with a blank line between
		// pairs; the last pair gets no trailing separator.
		string t_fenghuo = data.DTexts.getStrByTid("TID_FAQ_TITLE_SHIELD");
		string c_fenghuo = data.DTexts.getStrByTid("TID_FAQ_TEXT_SHIELD");
		string t_hufu = data.DTexts.getStrByTid("TID_FAQ_TITLE_DESTROYED");
		string c_hufu = data.DTexts.getStrByTid("TID_FAQ_TEXT_DESTROYED");
		string t_shibing = data.DTexts.getStrByTid("TID_FAQ_TITLE_CLAN");
		string c_shibing = data.DTexts.getStrByTid("TID_FAQ_TEXT_CLAN");
		string t_zhaomu = data.DTexts.getStrByTid("TID_FAQ_TITLE_RECRUIT");
		string c_zhaomu = data.DTexts.getStrByTid("TID_FAQ_TEXT_RECRUIT");
		string t_zhuji = data.DTexts.getStrByTid("TID_FAQ_TITLE_CONTROL");
		string c_zhuji = data.DTexts.getStrByTid("TID_FAQ_TEXT_CONTROL");
		string t_jingji = data.DTexts.getStrByTid("TID_FAQ_TITLE_TROOPS");
		string c_jingji = data.DTexts.getStrByTid("TID_FAQ_TEXT_TROOPS");
		string t_zuji = data.DTexts.getStrByTid("TID_FAQ_TITLE_TROPHIES");
		string c_zuji = data.DTexts.getStrByTid("TID_FAQ_TEXT_TROPHIES");
		string t_bushu = data.DTexts.getStrByTid("TID_FAQ_TITLE_SPELLS");
		string c_bushu = data.DTexts.getStrByTid("TID_FAQ_TEXT_SPELLS");
		string t_youhua = data.DTexts.getStrByTid("TID_FAQ_TITLE_UPGRADES");
		string c_youhua = data.DTexts.getStrByTid("TID_FAQ_TEXT_UPGRADES");
		
		StringBuilder sb = new StringBuilder(string.Empty);
		sb.Append(t_fenghuo).Append("\n").Append(c_fenghuo).Append("\n\n");
		sb.Append(t_hufu).Append("\n").Append(c_hufu).Append("\n\n");
		sb.Append(t_shibing).Append("\n").Append(c_shibing).Append("\n\n");
		sb.Append(t_zhaomu).Append("\n").Append(c_zhaomu).Append("\n\n");
		sb.Append(t_zhuji).Append("\n").Append(c_zhuji).Append("\n\n");
		sb.Append(t_jingji).Append("\n").Append(c_jingji).Append("\n\n");
		sb.Append(t_zuji).Append("\n").Append(c_zuji).Append("\n\n");
		sb.Append(t_bushu).Append("\n").Append(c_bushu).Append("\n\n");
		sb.Append(t_youhua).Append("\n").Append(c_youhua).Append(string.Empty);
		return sb.ToString();
	}
	void helpInfoView()
	{
		helpLab.text = helpInfoStr();
	}
	
	public static ArrayList getLanguage()
	{
		// Two entries. langImgs must use the same keys, because its sprite names are looked up by
		// these values.
		return new ArrayList(){(int)LanguageTypes.HK, (int)LanguageTypes.CN};
	}
	public static Hashtable getLanguageImgs()
	{
		Hashtable t = new Hashtable();
		t.Add((int)LanguageTypes.HK, "language_guoqi_07");
		t.Add((int)LanguageTypes.CN, "language_guoqi_01");
		return t;
	}
	void clickSetLanguage(object o)
	{
		chooseLangueView(true);
	}
	void initLanguage()
	{
		languageMSLab.text = data.DTexts.getStrByTid("TID_SETTINGS_LANGUAGE");
		if(curLanguage == null)
		{
			// Created once under the wrapper at z -1 with clickSetLanguage as its click, which
			// opens the picker.
			GameObject o = NGUITools.AddChild(mainLanguageWrapObj, prefabeLanguage);
			o.name = "LanguageCell";
			o.transform.localPosition = new Vector3(0,0,-1);
			curLanguage = o.GetComponent<CellLanguage>();
			curLanguage.initCellLanguageView(StorageStruct.my.language, clickSetLanguage);
		}
		if(curLanguage != null)
			curLanguage.refreshLanguage();
	}
	void clickQQQun()
	{
		string url = string.Empty;
		string sChannel = UIDataUtil.getChannelForPayMoney();
		// The same channels whose link labels were blanked in initSelfView make these links do
		// nothing.
		if(sChannel == "91and" || 
			sChannel == "91ios" ||
			sChannel == "25pp" ||
			sChannel == "Mobile_CM")
			return;
		// The page is chosen with the same channel test that picked the group label in
		// initSelfView.
		if(sChannel == "mi" || sChannel == "none")
		{
			url = "http://qun.example/group/10001/home";
		}
		else
		{
			url = "http://qun.example/group/10002/home";
		}
		Application.OpenURL(url);
	}
	void clickQQWeiBo()
	{
		string sChannel = UIDataUtil.getChannelForPayMoney();
		if(sChannel == "91and" ||
			sChannel == "91ios" ||
			sChannel == "25pp"||
			sChannel == "Mobile_CM")
			return;
		string url = "http://microblog.example/game-page";
		Application.OpenURL(url);
	}
	void clickSinaWeiBo()
	{
		string sChannel = UIDataUtil.getChannelForPayMoney();
		if(sChannel == "91and" || 
			sChannel == "91ios" ||
			sChannel == "25pp"||
			sChannel == "Mobile_CM")
			return;
		string url ="http://weibo.example/u/10003";
		Application.OpenURL(url);
	}
	void clickToReName()
	{
		renameView(true);
	}
	void renameView(bool isShow)
	{
		btnBackObj.SetActive(isShow);
		renameViewObj.SetActive(isShow);
	}
	void updateUserName()
	{
		// The name is checked in order: empty, then invalid characters or starting with the
		// prefix; each failure shows a notice and stops.
		login_nmstr = renameInp.text.Trim();
		if(login_nmstr.Length <= 0)
		{
			UIDataUtil.noticeInfo("TID_bunengweikong", Color.red);
			return;
		}
		
		bool isLicitOften = UIDataUtil.isLicitOftenFont(login_nmstr);
		bool isDefaultName = login_nmstr.IndexOf("玩家")==0
							|| string.Empty.Equals(login_nmstr.Trim());
		if(!isLicitOften || isDefaultName)
		{
			UIDataUtil.noticeInfo("TID_feifazhufu", Color.red);
			return;
		}
		
		// For these channels a different name with a non-empty password sends an account-switch
		// request; otherwise the view just closes. Either way setName is not sent.
		if(SCfg.channel == "app" 
			|| SCfg.channel == "iphone"
			|| SCfg.channel == "Self"
			|| SCfg.channel == "Self_001"
			|| SCfg.channel == "Self_002"
			|| SCfg.channel == "Self_003"
			|| SCfg.channel == "Self_004"
			|| SCfg.channel == "Self_005"
			|| SCfg.channel == "Self_GP")
		{
			login_pwdstr = inpPWD.text.Trim();
			if(login_nmstr != StorageStruct.my.name && login_pwdstr.Length>0)
			{
				UIPRequestLoading.self.initLoadingView();
				Net.Client().forgetUIDForIOS(login_nmstr,login_pwdstr);
			}
			else
			{
				renameView(false);
			}
			return;
		}
		
		// The result arrives as onSetNameBack in handleNetwork.
		Net.Client().setName(login_nmstr, string.Empty);
		
	}
	void randomName()
	{
		// The generated name arrives as onRandomNameBack and replaces the input text.
		Net.Client().randomName();
	}
	void initChannelView()
	{
		// The child name is "Ch" plus a suffix, for example "ucAnd" gives "ChUC"; channels without
		// a suffix look up "Ch" itself. A matching child is only activated, never deactivated
		// here.
		string objName = "Ch";
		string sChannel = UIDataUtil.getChannelForPayMoney();
		switch (sChannel)
		{
		case "360":
			break;
		case "91and":
		case "91ios":
			objName += "91";
			break;
		case "app":
			break;
		case "iphone":
			break;
		case "downjoy":
			objName += "DownLe";
			break;
		case "mi":
			break;
		case "ucAnd":
			objName += "UC";
			break;
		case "25pp":
			objName += "25PP";
			break;
		case "gfanAnd":
			objName += "GF";
			break;
		case "mumayi":
			objName += "mumayi";
			break;
		case "lenovo":
			objName += "ZHGL";
			zhglLab.text = data.DTexts.getStrByTid("TID_zhanghaoguanli");
			break;
		case "AnZhi":
			objName += "AnZhi";
			labAnZhi.text = data.DTexts.getStrByTid("TID_zhanghaoguanli");
			break;
		default:
			break;
		}
		Transform t = channelObj.transform.FindChild(objName);
		if(t != null)
			t.gameObject.SetActive(true);
		
	}
	void clickTo91()
	{
		// Tests SCfg.channel rather than the pay channel used elsewhere in this class.
		if("91and" == SCfg.channel)
			Channel91And.self.enterCenter();
		if("91ios" == SCfg.channel)
			Channel91Ios.self.enter91();
	}
	void clickTo183()
	{
		if("91and" == SCfg.channel)
			Channel91And.self.enterBBS();
		if("91ios" == SCfg.channel)
			Channel91Ios.self.enter18183();
	}
	
	void clickToDownLe()
	{
		ChannelDownjoy.self.enterCenter();
	}
	void clickToUC()
	{
		ChannelUCAnd.self.enterUCCenter();
	}
	void clickTo25PP()
	{
	}
	void clickToMuMaYi()
	{
		ChannelMumayi.self.enterCenter();
	}
	void clickToZhuXiao()
	{
		// The uid is cleared before Main.outOfNetWork runs.
		GLVar.uid = string.Empty;
		Main.outOfNetWork(null);
	}
	void clickToLenovoUserCenter()
	{
		ChannelLenovo.self.showAccountPage();
	}
	void clickToAnZhiUserCenter()
	{
		ChannelAnZhi._self.visitUserCenter();
	}
}
