/*
 * Drives the hero popup in two modes chosen by HAType: upgrading the hero, or showing, upgrading
 * and replacing its skill. initSelfView checks uade, shows one of two object groups and fills
 * labels and bars from the current, next and top hero or skill records. Button handlers send
 * requests through uade, and handleNetwork applies each successful reply to the local hero data
 * before redrawing. The new-skill candidate lives in _curNewSkill. It is fed back from
 * UIPHeroSkillRandom through refreshNewSkillView and cleared on every redraw and on close.
 */
using UnityEngine;
using pumpkin.events;
using Database;
using pumpkin.display;

public class UIPHeroAlert : UIPBase 
{
    /// <summary>
    /// Set in the constructor so other panels, such as UIPHeroSkillRandom, can reach the live
    /// instance; the last instance created wins.
    /// </summary>
    public static UIPHeroAlert self;
    private ViewType _HAType = ViewType.UpHero;

	//升级界面
	public GameObject heroSkillObj;
	public GameObject upHeroObj;
	
	public UILabel titLab;
	public UILabel atackLab;
	public UILabel bloodLab;
	public UILabel expLab;
	
	public UILabel upBtnLab;
	public UILabel needLvlLab;
	public UISprite heroSpr;
	public UISlider bloodBar;
    public UISlider expBar;
	public UISlider ataBar;


	/// <summary>
	/// Glow sprites whose TweenAlpha components resetHeroEffect replays after a successful hero
	/// upgrade.
	/// </summary>
	public UISprite ata_effict_spr;
	public UISprite bld_effect_spr;
	public UISprite exp_effect_spr;	
	private GameObject bloodAdd;	
	private GameObject atackAdd;
	private GameObject expAdd;

	//英雄技能

	public GameObject hasSkillObj;
	public GameObject reSkillObj;
	public GameObject btnReplaceObj;
	

	public UISprite hasSkillSpr;
	public UISprite hasGradeSpr;
	public UISprite reSkillSpr; 
	public UISprite reGradeSpr;
	

	public UILabel hasSkillName;
	public UILabel hasSkillMS;
	public UILabel reSkillName;
	public UILabel reSkillMS;		
	public UILabel btnUpSkillLab;
	public UILabel btnReplaceLab;
	public UILabel btnNewSkillLab;			

	public MovieClipBehaviour mcb_upskill;
	public MovieClipBehaviour mcb_newskill;
	
	/// <summary>
	/// Skill rolled but not yet applied; the replace button and the onUpdateHeroSkill reply commit
	/// it to skill2.
	/// </summary>
	private StHeroSkill _curNewSkill;

	public UIPHeroAlert()
    {
        self = this;
    }

    //外界操作的英雄类型alert标记，"0:升英雄"，"1:升技能"，"2:英雄换技能"
    public ViewType HAType
    {
        get { return _HAType; }
        set { _HAType = value; }
    }    

    //界面关闭时操作
    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        // Cancels pending Invoke calls and drops the candidate on both this panel and
        // UIPHeroSkillRandom, so an earlier roll cannot be applied after reopening.
        CancelInvoke();
		_curNewSkill = null;
		UIPHeroSkillRandom.self.curNewSkill = null;
    }

    //返回服务器发送的数据参数,“接口名字，返回成功与否，返回参数”
    public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
    {
        base.handleNetwork(netData);
		switch (netData.interfaceName)
        {
            case "onUpgradeHero":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
                    // The level-up spends the required experience and keeps the rest, clamped at
                    // zero: exp 120 with UpgradeExperience 100 leaves 20, and exp 80 leaves 0.
                    if (uade.stHero.exp >= uade.hero.UpgradeExperience)
                        uade.stHero.exp -= uade.hero.UpgradeExperience;
                    else
                        uade.stHero.exp = 0;
                    ++uade.stHero.lvl;
                    uade.stHero = uade.stHero;

                    // Fight state is read before life is reset to full hitpoints, so it reflects
                    // the hero as it was before; only a hero that could not fight gets the town
                    // hall update.
                    bool isAttack = UIDataUtil.isHeroCanFight(uade.stHero);
                    uade.stHero.life = UIDataUtil.getHeroFullHitpoints(uade.stHero);

                    // The selected cell in UIPHero is given the same uade object so it shows the
                    // new level.
                    if (UIPHero.self.CurCell != null)
                    {
                        UIPHero.self.CurCell.uade = uade;
                    }
                    if (!isAttack)
                        GLVar.town_Hall.initiativeUpdate(uade.stHero);
                    UIPHero.self.initSelfView();

					//效果播放
					resetHeroEffect(ata_effict_spr);
					resetHeroEffect(bld_effect_spr);
					resetHeroEffect(exp_effect_spr);
                }
				
                break;

			case "onUpgradeHeroSkill":
				UIPRequestLoading.self.closeRLoadView();
				if (netData.succ >= 0)
                {
                    // Same rule as the hero: leftover skill experience is kept and the result is
                    // clamped at zero.
                    if (uade.stHSkill.curExp >= uade.heroSkill.UpgradeExperience)
                        uade.stHSkill.curExp -= uade.heroSkill.UpgradeExperience;
                    else
                        uade.stHSkill.curExp = 0;
					
					++uade.stHSkill.lvl;

					uade.stHSkill = uade.stHSkill;
					uade.stHSkill.useCount = 0;

					showUpSkillSwfEffect();
					
					// Hero data is refreshed before initSelfView so the redraw reads the new skill
					// level.
					uade.exceFunRefreshHeroData();

					initSelfView();
                }
				break;
			case "onRefreshHeroSkill":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
                    // The reply carries the rolled skill id; the diamond cost is deducted before
                    // the lookup, so it is charged even when the id has no record.
                    int skillID = (int)netData.obj;
                    UIDataUtil.changeResAndResetAllocation("Diamonds", -uade.costDiaForGetNewSkill());
					
					Database.HeroSkill hSkill = data.DHeroSkills.getById(skillID);
					if(hSkill != null)
					{
						// Only level, group id and id are copied; the drawing code reads the
						// candidate through _curNewSkill.heroSkill.
						_curNewSkill = new StHeroSkill();
						_curNewSkill.lvl = hSkill.LV;
						_curNewSkill.gid = hSkill.GID;
						_curNewSkill.id = skillID;
					
						//刷新技能
						refreshNewSkillView(_curNewSkill);
					}
                }
                break;
			case "onUpdateHeroSkill":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
					// Commits the candidate as the hero's second skill; this needs _curNewSkill
					// still set, and initSelfView below clears it.
					uade.stHero.skill2 = _curNewSkill;
					uade.stHSkill = uade.stHero.skill2;
					
					uade.exceFunRefreshHeroData();
					initSelfView();
                }
                break;
        }
    }

    //面板特效--打开/关闭--返回，确认是否增加界面的缩放效果
    public override bool isAddScaleEffect()
    {
        return false;
    }    

    //初始化界面
    public override void initSelfView()
    {        
        // Without data the panel closes at once; the upgrade mode also needs both the current and
        // the next hero records.
        if(uade == null)
        {
            clickCloseView();
            return;
        }

        bool isHero = (_HAType == ViewType.UpHero);
		if (isHero)
        {
			if (uade.hero == null || uade.nextHero == null)
			{
				clickCloseView();
				return;
			}
        }
        base.initSelfView();      
		
        // Any candidate is dropped on every redraw, including the redraws that follow successful
        // replies.
        _curNewSkill = null;
		initObjState(isHero);
		
        // UpHeroSkill1 and UpHeroSkill2 share the skill layout; any other value falls back to the
        // hero upgrade view.
        switch (_HAType)
        {
            case ViewType.UpHeroSkill1:
            case ViewType.UpHeroSkill2:
				initUpHeroSkillView();
                break;
            default:
                initUpHeroView();
                break;
        }
    }

	private void initObjState(bool isHero)
	{
		heroSkillObj.SetActive(!isHero);
		upHeroObj.SetActive(isHero);
	}
	
	private void initUpHeroView()
	{
		//显示升级按钮
		bool showUpBtn = (uade.MaxHero.ID != uade.hero.ID);
		// A hero whose record equals MaxHero is at the top level, so there is nothing to upgrade
		// and the panel closes.
		if(!showUpBtn)
		{
			//已满级，关闭界面
			clickCloseView();
			return;
		}
		
		string tit = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE");
		tit = UIDataUtil.getRepleaseStr(tit,uade.nextHero.LV);
		titLab.text = tit;
		upBtnLab.text = data.DTexts.getStrByTid("TID_BUTTON_UPGRADE");		
		upBtnLab.transform.parent.gameObject.SetActive(showUpBtn);

		string ata_str = data.DTexts.getStrByTid("TID_DPS");
		
		float ata_f = 0;
		float ata_add_f = 0;		
		// Bars show fractions of the top-level value: Damage 40, next 50 and MaxHero 100 give a
		// filled part of 0.4 and a preview step of 10/100 = 0.1.
		ata_add_f = uade.nextHero.Damage - uade.hero.Damage;
		// The label adds the skill bonus to the base damage, but the bar uses base damage only.
		int sklD = uade.hero.Damage + UIDataUtil.getHeroSkillAddAttack(uade.stHero);
		ata_str = UIDataUtil.getRepleaseStr(ata_str,sklD + "+" + ata_add_f);
		ata_f = (float)uade.hero.Damage/(float)uade.MaxHero.Damage;
		atackLab.text = ata_str;
		ataBar.sliderValue = ata_f;
        addUISliderNextView(atackAdd, ataBar, "ataAddSpr", ata_f, ata_add_f / uade.MaxHero.Damage);
		

		
		string blood_str = data.DTexts.getStrByTid("TID_HITPOINTS");
		
		float blood_f = 0;
		float blood_add_f = 0;		
		blood_add_f = uade.nextHero.Hitpoints - uade.hero.Hitpoints;
		blood_str = UIDataUtil.getRepleaseStr(blood_str,uade.hero.Hitpoints + "+" + blood_add_f);
		blood_f = (float)uade.hero.Hitpoints/(float)uade.MaxHero.Hitpoints;
		bloodLab.text = blood_str;
        bloodBar.sliderValue = blood_f;
        addUISliderNextView(bloodAdd, bloodBar, "bloodAddSpr", blood_f, blood_add_f / uade.MaxHero.Hitpoints);
		
        string exp_str = data.DTexts.getStrByTid("TID_jingyan");
		float exp_f = 0;
		exp_str += uade.stHero.exp + "/" + uade.hero.UpgradeExperience;
		// The fill is experience over the requirement, for example 30/120 = 0.25.
		exp_f = (float)uade.stHero.exp/(float)uade.hero.UpgradeExperience;
		expLab.text = exp_str;
		expBar.sliderValue = exp_f;		

		needLvlLab.text = uade.getStrForUpHeroNeedTownLvl();
		
        UIDataUtil.setUIImgAutoScale(heroSpr, uade.hero.Icon);
	}
	
    private void clickUpHeroBtn()
    {
        //进行升级，判断当前经验是否达到升级要求
		if(uade.nextHero == null)
			return;
		
		// The upgrade is tried only once the town hall reaches the next level's required level;
		// below that the click does nothing.
		int lvl = uade.nextHero.RequiredTownHallLevel;
		int now_lvl = StorageStruct.my.getTownHallLvl();
		if(now_lvl >= lvl)
		{
			//进行升级
			UseExpToUp(uade.stHero.exp, uade.hero.UpgradeExperience);
		}
    }

	/// <summary>
	/// Shared by the hero and skill upgrade clicks. With enough experience,
	/// uade.sendRequestUpHeroSkill is called. Otherwise a diamond purchase dialog opens, and its
	/// confirm goes to sureGoToShop.
	/// </summary>
	private void UseExpToUp(int curExp,int needExp)
    {
        bool r = true;
        r = curExp >= needExp;
        if (r)
        {
            uade.sendRequestUpHeroSkill();

        }else
        {            
            //金币购买           
            uade.costDiaBuyExpView(null, new CallbackWithParam(sureGoToShop));
        }
    }

	/// <summary>
	/// Plays the sprite's TweenAlpha forward over 0.6 s. The chain continues through
	/// exceFunWhenHeroEffect and exceFunWhenOver, which are found by the names stored in
	/// callWhenFinished, so renaming them breaks it. A sprite without TweenAlpha is skipped.
	/// </summary>
	private void resetHeroEffect(UISprite u_i_s)
	{
		TweenAlpha ta = (TweenAlpha)u_i_s.GetComponent<TweenAlpha>();
		if(ta != null)
		{
			ta.enabled = true;
			ta.gameObject.SetActive(true);
			ta.callWhenFinished = "exceFunWhenHeroEffect";
			ta.duration = 0.6f;
			ta.Reset();
			ta.Play(true);			
		}		
	}

	/// <summary>
	/// Second stage: plays the same tween backward and moves the finish callback to
	/// exceFunWhenOver.
	/// </summary>
	private void exceFunWhenHeroEffect(TweenAlpha a)
	{		
		a.callWhenFinished = "exceFunWhenOver";
		a.Play(false);
	}
	/// <summary>
	/// Final stage: hides the glow and redraws the panel from the upgraded data.
	/// </summary>
	private void exceFunWhenOver(TweenAlpha a)
	{
		a.enabled = false;
		a.gameObject.SetActive(false);
		initSelfView();
	}

	/// <summary>
	/// Draws the owned skill when stHSkill exists, as name, level and current/required experience,
	/// for example "LV3 (40/100)". The upgrade button hides once heroSkill equals MaxHeroSkill.
	/// </summary>
	private void initUpHeroSkillView()
	{
		string tit = string.Empty;
		if (uade.stHSkill != null)
        {
			string skillName = data.DTexts.getStrByTid(uade.heroSkill.TID);
			tit = skillName + " LV" + uade.stHSkill.lvl + " ";

			//拥有技能为不为空
			hasSkillName.text = tit + "(" + uade.stHSkill.curExp + "/" + uade.heroSkill.UpgradeExperience + ")";
			hasSkillMS.text = data.DTexts.getStrByTid(uade.heroSkill.InfoTID);
			
			bool showUpBtn = (uade.MaxHeroSkill.ID != uade.heroSkill.ID);
			btnUpSkillLab.text = data.DTexts.getStrByTid("TID_BUTTON_UPGRADE");
			//状态控制
			btnUpSkillLab.transform.parent.gameObject.SetActive(showUpBtn);

            UIDataUtil.setUIImgAutoScale(hasSkillSpr, uade.heroSkill.Icon);
			
			//技能边颜色调整
			hasGradeSpr.color = UIDataUtil.getHeroSkillColor(uade.heroSkill.IconLV);
        }
		else
		{
			//没有英雄技能
			tit = data.DTexts.getStrByTid("TID_huodejineng");
		}
				
		hasSkillObj.SetActive((uade.stHSkill != null));
		titLab.text = tit;


		refreshNewSkill();
	}
	private void refreshNewSkill()
	{
		// The candidate section exists only in UpHeroSkill2.
		bool isNewSkill = (_HAType == ViewType.UpHeroSkill2);
		reSkillObj.SetActive(isNewSkill);		
		if(!isNewSkill)
			return;		
		
		string str_img = string.Empty;
		string str_skillMS = string.Empty;
		string str_skillName = string.Empty;

		// Level 1 sets the frame colour for the question-mark placeholder; a candidate uses its
		// own IconLV.
		int skillLvl = 1;
		if (_curNewSkill == null)
        {
            //新技能为空，显示问号
            str_img = UIDataUtil.getArmyImgStr(UIDataUtil.NONE_IMG);
			str_skillMS = data.DTexts.getStrByTid("TID_jineng2");
        }
		else
		{
			str_skillMS = data.DTexts.getStrByTid(_curNewSkill.heroSkill.InfoTID);
			str_skillName = data.DTexts.getStrByTid(_curNewSkill.heroSkill.TID);
			str_img = _curNewSkill.heroSkill.Icon;
			skillLvl = _curNewSkill.heroSkill.IconLV;
		}
		
		btnNewSkillLab.text = data.DTexts.getStrByTid("TID_huodejineng");
		btnReplaceLab.text = data.DTexts.getStrByTid("TID_tihuan");
		
		reSkillMS.text = str_skillMS;
		reSkillName.text = str_skillName;
		UIDataUtil.setUIImgAutoScale(reSkillSpr, str_img);

		// Replace is offered only while a candidate exists.
		btnReplaceObj.SetActive((_curNewSkill != null));
		
		reGradeSpr.color = UIDataUtil.getHeroSkillColor(skillLvl);
	}
	/// <summary>
	/// Takes the same path as the hero upgrade, using the skill's experience and requirement.
	/// </summary>
	private void clickUpSkillBtn()
	{
		//升级技能，判断当前经验是可以升级
		UseExpToUp(uade.stHSkill.curExp,uade.stHSkill.heroSkill.UpgradeExperience);
	}

	private void clickNewSkillBtn()
	{
		//使用新技能
		//进入技能弹框，不用发送服务器消息
		UIPHeroSkillRandom.self.uade = uade;
		NPanelManager.showTopPanel(UIPHeroSkillRandom.self,true,true);
	}

	public void refreshNewSkillView(StHeroSkill ns_hs)
	{
		// Called by UIPHeroSkillRandom on close. It does nothing while this panel is hidden.
		// Otherwise it takes the passed skill as the candidate, redraws that section, and plays
		// the glow, or hides it for null.
		bool isShow = self.gameObject.activeSelf;
		if(!isShow)
			return;

		//刷新
		_curNewSkill = ns_hs;
		refreshNewSkill();
		
		if(_curNewSkill != null)
		{
			//播放特效
			showNewSkillSwfEffect();
		}else
		{
			mcb_newskill.gameObject.SetActive(false);
		}
	}

    private void sureGoToShop(object o)
    {
        //进入商店，购买资源
		isReShowMainBot = false;
        // Closes this panel and then UIPHero, clearing isReShowMainBot on each one first.
        clickCloseView();
		UIPHero.self.isReShowMainBot = false;
        UIPHero.self.clickCloseView();
    }

	private void sureRefreshNewSkill(object o)
	{
		//消耗钻石刷新随机新技能
		uade.sendRequestRefreshNewSkill();
	}
	
	private void clickReplaceSkillBtn()
	{
		//立即替换技能
		if(_curNewSkill != null)
		{
			// Asks for confirmation with the skill name; the confirm runs sureReplaceSkill, and
			// the local change happens only in the onUpdateHeroSkill reply.
			string skillName = data.DTexts.getStrByTid(_curNewSkill.heroSkill.TID);
			string MS = UIDataUtil.getRepleaseStr("TID_tihuanjineng",skillName);
			UIPAlert.self.initView("TID_tihuan", MS, new CallbackWithParam(sureReplaceSkill),this);
		}
	}

	private void sureReplaceSkill(object o)
	{
		// Checked again because closing the panel clears the candidate while the dialog may still
		// be open.
		if(_curNewSkill != null)
			uade.sendRequestReplaceNewSkill(_curNewSkill);
	}

	///播放升级特效
	private void showUpSkillSwfEffect()
	{
		// Both effects load the same clip and label, and everFarme turns looping off on the clip
		// that raises the event.
		mcb_upskill.gameObject.SetActive(true);
		UIDataUtil.initMovieClipBehaviour("up_skill_swf", mcb_upskill, 
		                                  "coc/SWF/effect/jinengguang.swf", 
		                                  "Idle_1", 
		                                  new EventDispatcher.EventCallback(everFarme), 
		                                  string.Empty);
	}
	private void showNewSkillSwfEffect()
	{
		mcb_newskill.gameObject.SetActive(true);
		UIDataUtil.initMovieClipBehaviour("new_skill_swf", mcb_newskill, 
		                                  "coc/SWF/effect/jinengguang.swf", 
		                                  "Idle_1", 
		                                  new EventDispatcher.EventCallback(everFarme), 
		                                  string.Empty);
	}
	
	private void everFarme(CEvent e)
	{
		MovieClip mc = e.toTarget<MovieClip>();
		mc.looping = false;
	}

	/// <summary>
	/// Values match the 0/1/2 flags noted on HAType: UpHeroSkill1 shows only the owned skill, and
	/// UpHeroSkill2 adds the candidate section.
	/// </summary>
	public enum ViewType
	{
		UpHero = 0,
		UpHeroSkill1 = 1,
		UpHeroSkill2 = 2,
	}
}
