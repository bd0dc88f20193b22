/*
 * Drives the hero panel, which switches between a scrolling list of owned and buyable heroes and a
 * detail view of one owned hero, steered by isHeroList and CurCell. List cells call back into the
 * panel when clicked. The detail view reads everything from uade, which initOneHeroInfoView copies
 * from the chosen cell, so the detail refreshes and skill handlers assume that method has already
 * run. Purchases and defence toggles are requested through the current cell's data. Their replies,
 * and those for life and skill restores, arrive in handleNetwork, which patches local hero state
 * and redraws. While a hero is hurt or has spent skill uses, a repeating one-minute invoke
 * recomputes recovery and stops itself once nothing is left to recover.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Database;
using Toolkit;
using data;


public class UIPHero : UIPBase
{
    /// <summary>
    /// Set by the constructor, so it points at the most recently built instance; other panels reach
    /// this one through it.
    /// </summary>
    public static UIPHero self;
    public UILabel goldVLab;
    public UILabel elixrVLab;
    public UILabel diaVLab;
    public UILabel titLab;

    public GameObject lfScObj;
    public GameObject rtScObj;
    public GameObject prefableObj;


    public GameObject backBtnObj;
    public GameObject oneHeroObj;

    //hero
    private CellHero _CurCell;
    public UILabel heroTitLab;
    public UILabel heroMsLab;
    public UILabel heroRemark;
    public UILabel atackLab;
    public UILabel bloodLab;
    public UILabel expLab;
    public UILabel sk1Name;
    public UILabel sk1NumLab;
    public UILabel sk1MS;
    public UILabel sk2Name;
    public UILabel sk2NumLab;
    public UILabel sk2MS;
    public UILabel bloodTimeVal;

    public GameObject sk1ANBtnObj;
    public GameObject sk2ANBtnObj;

    public GameObject sk1ImgsObj;
    public GameObject sk2ImgsObj;

    public UISprite sk1Spr;
    public UISprite sk1InfoSpr;
    public UISprite sk1GradeSpr;
    public UISprite sk1NunSpr;

    public UISprite sk2Spr;
    public UISprite sk2InfoSpr;
    public UISprite sk2GradeSpr;
    public UISprite heroSpr;
    public UISprite sk2NunSpr;

    public UISlider expBar;
    public UISlider bldBar;
    public UISlider ataBar;
    public UISlider sk1NumBar;
    public UISlider sk2NumBar;

    private static Dictionary<string, int> ee;

    /// <summary>
    /// Each construction overwrites self.
    /// </summary>
    public UIPHero()
    {
        self = this;
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }


    #region " network "

    /// <summary>
    /// Dispatches server replies by interface name. Every handled case first closes the
    /// request-loading overlay; unknown names only reach the base handler.
    /// </summary>
    public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
    {
        base.handleNetwork(netData);

        switch (netData.interfaceName)
        {
            case "onBuyHero":
                UIPRequestLoading.self.closeRLoadView();
                switch(netData.succ)
                {
                    // The empty case 0 falls into case 1, so a result of 0 or 1 counts as a
                    // completed purchase; any other result leaves hero data untouched.
                    case 0:
                 
                    case 1:
                            int hid = CurCell.uade.hero.GID;
                            StorageStruct.my.addNewHero(hid);
                            // Diamonds are deducted locally by HeroCost, matching the check made
                            // before the purchase was confirmed.
                            UIDataUtil.changeResAndResetAllocation("Diamonds", -CurCell.uade.hero.HeroCost);
                            StHero shero = StorageStruct.my.getStHeroByGid(hid);
                            CurCell.uade.stHero = shero;
                            // If the new hero is found in storage, a state-change request follows
                            // at once; otherwise the cell is only redrawn as owned.
                            if (shero != null) {
                                CurCell.uade.sendRequestChangeHeroState();
                            } else {
                                CurCell.refreshCellView(1);
                            }
                    break;
                }
                break;

            case "onDefendHero":
                UIPRequestLoading self =  UIPRequestLoading.self;
                self.closeRLoadView();
                // On success the defence flag is flipped: a hero that was defending is sent home,
                // and one that was not is created in the town.
                if (netData.succ >= 0) {
                    bool oldState = CurCell.uade.stHero.isDefense;
                    CurCell.uade.stHero.isDefense = !oldState;
                    if (oldState) {
                        GLVar.town_Hall.goHome(CurCell.uade.stHero);
                    } else {
                        GLVar.town_Hall.createHero(CurCell.uade.stHero, true);
                    }
                }
                // Runs whatever the result. At tutorial step 18 the panel closes and the guide
                // advances instead of redrawing the cell.
                if (StorageStruct.my.newbie == 18) {
                    clickCloseView();
                    UIPGuide.self.nextClick();
                } else {
                    CurCell.refreshCellView(1);
                }
                break;

              case "onRestoreHeroLife":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0) {
                    StHero curHero = CurCell.uade.stHero;
                    // Whether the hero could fight is read before life is refilled, so
                    // initiativeUpdate runs only for a hero that was out of action.
                    bool flag111 = UIDataUtil.isHeroCanFight(curHero);
                    curHero.life = UIDataUtil.getHeroFullHitpoints(curHero);
                    curHero.supHHTime = 0;
                    if (!flag111) {
                         GLVar.town_Hall.initiativeUpdate(curHero);
                    }
                    // isHeroList is false here, so initSelfView redraws the detail view with full
                    // life.
                    initSelfView();
                }
                break;

              case "onRestoreHeroSkill":
                UIPRequestLoading.self.closeRLoadView();
                if(netData.succ >= 0) {
                    // addCount was set by exceFunClickAddSkillNum. For example, useCount 3 and
                    // addCount 2 leave useCount 1, so a 5-use skill then shows 4/5.
                    uade.stHSkill.useCount -= uade.stHSkill.addCount;
                    refreshHeroSkillView();
                }
                    break;
        }
    }

    #endregion

    /// <summary>
    /// Resets to list mode so the next opening shows the list, and stops the recovery timer so it
    /// cannot update a hidden view.
    /// </summary>
    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        isHeroList = true;
        closeInvoke();
        UIRootCameraScroll.self.hideOffsetChildrensView();
    }

    #region " get set "

    public CellHero CurCell
    {
        get { return _CurCell; }
        set { _CurCell = value; }
    }

    private bool _isHeroList = true;
    public bool isHeroList
    {
        get { return _isHeroList; }
        set { _isHeroList = value; }
    }

    #endregion

    #region " init view "

    /// <summary>
    /// Resource labels are always refreshed; then either the list is rebuilt with the selection
    /// cleared, or the selected hero's detail is redrawn.
    /// </summary>
    public override void initSelfView()
    {
        base.initSelfView();
        goldVLab.text = StorageStruct.my.gold + "";
        elixrVLab.text = StorageStruct.my.elixir + "";
        diaVLab.text = StorageStruct.my.diamond + "";
        titLab.text = DTexts.getStrByTid("TID_hero");
        if(isHeroList)
        {
            CurCell = null;
            heroObjState(false);
            refreshListView();
        }
        else
        {
            if (CurCell != null)
                CurCell.uade.curDT = UIDataUtil.DataType.Hero;
            initOneHeroInfoView();
        }
        UIPGuide.self.setNextArrow();
    }

    /// <summary>
    /// Owned heroes fill the scroll first, and unowned heroes are appended after them starting at
    /// index listH.Count. With no owned heroes, the unowned list alone builds the scroll.
    /// </summary>
    private void refreshListView()
    {
        int startTid = 0;
        Vector4 vCoord = new Vector4(920, 450, 0, 20);
        ArrayList listH = StorageStruct.my.heroList();
        ArrayList listN = StorageStruct.my.getHeroNoneList();
        if (listH != null && listH.Count > 0)
        {
            UIRootCameraScroll.self.initCScrollXView(vCoord, listH, prefableObj, typeof(CellHero), lfScObj, rtScObj, SCfg.self.uiCamera, cellHasHeroView, "");
            if (listN.Count > 0)
            {
                startTid = listH.Count;
                UIRootCameraScroll.self.appendListToCurTableCell(listN, startTid, cellNotHasHeroView);
            }
        }
        else {
            UIRootCameraScroll.self.initCScrollXView(vCoord, listN, prefableObj, typeof(CellHero), lfScObj, rtScObj, SCfg.self.uiCamera, cellNotHasHeroView, "");
        }
    }

    private void clickBackTo()
    {
        isHeroList = true;
        refreshListView();
        heroObjState(false);
    }

    /// <summary>
    /// true shows detail mode (back button, hero panel, hero title), and false shows the list title
    /// instead.
    /// </summary>
    private void heroObjState(bool bo)
    {
        backBtnObj.SetActive(bo);
        oneHeroObj.SetActive(bo);
        titLab.gameObject.SetActive(!bo);
        heroTitLab.gameObject.SetActive(bo);
    }

    /// <summary>
    /// Owned-hero cells get their storage record and mode 1; unowned cells get the database hero
    /// and mode 0. Both share the same click callbacks.
    /// </summary>
    private  void cellHasHeroView(GameObject obj, object o)
    {
        CellHero cH1 = obj.GetComponent<CellHero>();
        cH1.uade.stHero = (StHero)o;
        cH1.initCellHeroView(1, exceFunWhenClickCell, exceFunWhenClickCellBtn);
    }

    private void cellNotHasHeroView(GameObject obj, object o)
    {
        CellHero cH2 = obj.GetComponent<CellHero>();
        cH2.uade.hero = (Database.Hero)o;
        cH2.initCellHeroView(0, exceFunWhenClickCell, exceFunWhenClickCellBtn);
    }

    #endregion

    #region " hero click "

    //点击了当前英雄
    private void exceFunWhenClickCell(object o)
    {
        // initOneHeroInfoView returns early when the cell has no storage hero, so clicking an
        // unowned hero changes nothing but CurCell.
        CurCell = (CellHero)o;
        initOneHeroInfoView();
    }

    /// <summary>
    /// 表示购买英雄后英雄的状态改变
    /// </summary>
    /// <param name="o"></param>
    private void exceFunWhenClickCellBtn(object o)
    {
        // CurCell must be set here, because sureBuyHero and the network replies read it rather
        // than their argument.
        CurCell = (CellHero)o;
        Database.Hero hero = CurCell.uade.hero;
        switch (CurCell.HeroType)
        {
            // HeroType 1 marks an owned hero; its button requests a state change instead of a
            // purchase.
            case 1:
                CurCell.uade.sendRequestChangeHeroState();
                break;

            default:
                // During the new-player guide the purchase is sent at once, skipping the level
                // check, the diamond check and the confirmation.
                if (UIDataUtil.isInNewGuid())
                {
                    sureBuyHero(o);
                    return;
                }
                bool flag = true;
                int needLvl = hero.RequiredTownHallLevel;
                int curLvl = StorageStruct.my.getTownHallLvl();
                flag = curLvl >= needLvl;
                if (flag)
                {
                    flag = UIDataUtil.isEnoughResourse("Diamonds", hero.HeroCost);
                    if (flag)
                    {
                        string title = DTexts.getStrByTid(hero.TID);
                        string ms = UIDataUtil.getRepleaseStr("TID_BUY_SHIELD_TEXT", title);
                        UIPAlert.self.initView("", ms, sureBuyHero, o);
                    }
                    else
                    {
                        // Without enough diamonds, the panel closes without restoring the main
                        // bottom bar and the buy-diamonds prompt opens instead.
                        isReShowMainBot = false;
                        clickCloseView();
                        UIDataUtil.costMoneyBuyDiaAlertView(uide);
                    }
                }
                else
                {
                    UIDataUtil.noticeNeedTwonHallLvl(needLvl);
                }
                break;
        }
    } 

    private void sureBuyHero(object o)
    {
        CurCell.uade.sendRequestBuyOneHero();
    }

    /// <summary>
    /// Scans the current scroll, only when it holds CellHero cells, for the first unowned hero the
    /// player can afford now. Returns that cell's buy button, or null if none qualifies.
    /// </summary>
    public GameObject getBuyHeroBtnGameObj()
    {
        GameObject g = null;
        if (UIRootCameraScroll.self.curListTable != null && UIRootCameraScroll.self.iType == typeof(CellHero))
        {
            Transform tsf = UIRootCameraScroll.self.curListTable.transform;
            int cc = tsf.childCount;
            for (int i = 0; i < cc; i++)
            {
                Transform tsf1 = tsf.GetChild(i);
                CellHero cH = tsf1.GetComponent<CellHero>();
                if (cH.uade.stHero == null && cH.uade.hero != null && cH.uade.hero.HeroCost <= StorageStruct.my.diamond)
                {
                    g = cH.getBuyBtnGameObj();
                    break;
                }
            }
        }
        return g;
    }

    #endregion

    #region " 初始化单个英雄的基本信息 "

    /// <summary>
    /// 显示某1个英雄基本信息
    /// </summary>
    private void initOneHeroInfoView()
    {
        // Unowned heroes have no storage record and cannot be shown in detail.
        if (CurCell == null || CurCell.uade.stHero == null) {
            return;
        }
        // Switching the flag here lets later initSelfView calls, such as after a life restore,
        // redraw this detail view instead of the list.
        isHeroList = false;
        UIRootCameraScroll.self.hideOffsetChildrensView();
        // uade is shared from the cell, so the refresh methods, skill clicks and alert panels all
        // work on the same hero data.
        uade = CurCell.uade;
        heroObjState(true);

        string str = DTexts.getStrByTid(uade.hero.TID);
        str = UIDataUtil.getRepleaseStr("TID_ITEM_LEVEL", str, uade.stHero.lvl + "");
        heroTitLab.text = str;

        //atack view
        string tsr1 = DTexts.getStrByTid("TID_DPS");
        float ataF = 0f;
        // Attack shown is base Damage plus the skills' attack bonus; the bar is always full
        // because ataF is set to 1.
        int dem = uade.hero.Damage + UIDataUtil.getHeroSkillAddAttack(uade.stHero);
        tsr1 = UIDataUtil.getRepleaseStr(tsr1, dem);
        ataF = 1f;
        atackLab.text = tsr1;
        ataBar.sliderValue = ataF;

        //blood
        refreshHeroBloodView();

        //exp
        string st2 = DTexts.getStrByTid("TID_jingyan");
        float epcF = 0;
        string s2 = st2 + uade.stHero.exp + "/" + uade.hero.UpgradeExperience;
        // A zero UpgradeExperience would divide by zero, so the bar is set empty. For example, exp
        // 30 of 120 gives 0.25.
        if (uade.hero.UpgradeExperience > 0) {
            epcF = (float)uade.stHero.exp / (float)uade.hero.UpgradeExperience;
        } else {
            epcF = 0f;
        }
        expLab.text = s2;
        expBar.sliderValue = epcF;

        //hero info
        UIDataUtil.setUIImgAutoScale(heroSpr, uade.hero.Icon, 0f, 0f);
        heroMsLab.text = DTexts.getStrByTid(uade.hero.InfoTID);
        heroRemark.text = DTexts.getStrByTid("TID_HERO_INSTRUCTIONS");

        //skill
        refreshHeroSkillView();

        //英雄血量。技能数量
        initInvokeForHero();
    }

    /// <summary>
    /// 刷新英雄血量
    /// </summary>
    private void refreshHeroBloodView()
    {
        string bld = DTexts.getStrByTid("TID_HITPOINTS");
        float bldF = 0;
        // Life is shown against full hitpoints. For example, 450 of 600 shows 450/600 with the bar
        // at 0.75.
        int fHit = UIDataUtil.getHeroFullHitpoints(uade.stHero);
        bld = UIDataUtil.getRepleaseStr(bld, (uade.stHero.life + "/" + fHit));
        bldF = (float)uade.stHero.life / (float)fHit;
        bloodLab.text = bld;
        bldBar.sliderValue = bldF;
    }

    /// <summary>
    /// The text variables are reused for both skills; skill 2 clears numLab again, so a count left
    /// from skill 1 cannot leak into it.
    /// </summary>
    private void refreshHeroSkillView()
    {
        StHeroSkill s01 = uade.stHero.skill1;
        StHeroSkill s02 = uade.stHero.skill2;
        string def_img = UIDataUtil.NONE_IMG;

        string hMS = string.Empty;
        string sName = string.Empty;
        string numLab = string.Empty;
        float numF = 1f;
        float numF1 = 1f;
        bool isHSK1NumH = false;

        #region " sk 01 "

        if (s01 != null)
        {
            hMS = DTexts.getStrByTid(s01.heroSkill.InfoTID);
            sName = DTexts.getStrByTid(s01.heroSkill.TID);
            sName += " [FF99FF]LV" + s01.lvl + "[-]";
            // Only skills with an AttackCount show a count. For example, AttackCount 5 with
            // useCount 2 shows 3/5 and the bar at 0.6; skills without a count keep the bar at 1.
            if (s01.heroSkill.AttackCount > 0)
            {
                int yu01 = (s01.heroSkill.AttackCount - s01.useCount);
                numLab = yu01 + "/" + s01.heroSkill.AttackCount;
                numF = (float)yu01 / (float)s01.heroSkill.AttackCount;
                isHSK1NumH = true;
            }
            UIDataUtil.setUIImgAutoScale(sk1Spr, s01.heroSkill.Icon, 0, 0);
            sk1GradeSpr.color = UIDataUtil.getHeroSkillColor(s01.heroSkill.IconLV);
        }
        else
        {
            // With no skill in this slot, placeholder text, the default image and grade colour 1
            // are shown.
            hMS = DTexts.getStrByTid("TID_jineng1");
            sName = "";
            numLab = "";
            UIDataUtil.setArmyImgView(sk1Spr, def_img, 0f, 0f);
            sk1GradeSpr.color = UIDataUtil.getHeroSkillColor(1);
        }
        sk1MS.text = hMS;
        sk1Name.text = sName;
        sk1NumLab.text = numLab;
        sk1NumBar.sliderValue = numF;


        bool sk01Hb = (s01 != null);
        // Add buttons are hidden on every redraw; resetSliderWhenChange shows them when the slider
        // is dragged above the remaining uses.
        sk1ANBtnObj.SetActive(false);
        sk1ImgsObj.SetActive(sk01Hb);
        sk1NunSpr.gameObject.SetActive(sk01Hb && isHSK1NumH);
        #endregion

        #region " sk 02 "

        bool isHSK2NumH = false;
        if (s02 != null)
        {
            hMS = DTexts.getStrByTid(s02.heroSkill.InfoTID);
            sName = DTexts.getStrByTid(s02.heroSkill.TID);
            sName += " [FF99FF]LV" + s02.lvl + "[-]";
            numLab = string.Empty;
            if (s02.heroSkill.AttackCount > 0)
            {
                int yu02 = (s02.heroSkill.AttackCount - s02.useCount);
                numLab = yu02 + "/" + s02.heroSkill.AttackCount;

                numF1 = (float)yu02 / (float)s02.heroSkill.AttackCount;
                isHSK2NumH = true;
            }
            UIDataUtil.setUIImgAutoScale(sk2Spr, s02.heroSkill.Icon, 0f, 0f);
            sk2GradeSpr.color = UIDataUtil.getHeroSkillColor(s02.heroSkill.IconLV);
        }
        else
        {
            hMS = DTexts.getStrByTid("TID_jineng2");
            sName = "";
            numLab = "";
            UIDataUtil.setArmyImgView(sk2Spr, def_img, 0f, 0f);
            sk2GradeSpr.color = UIDataUtil.getHeroSkillColor(1);
        }
        sk2MS.text = hMS;
        sk2Name.text = sName;
        sk2NumLab.text = numLab;
        sk2NumBar.sliderValue = numF1;


        bool sk02Hb = (s02 != null);
        sk2ImgsObj.SetActive(sk02Hb);
        sk2ANBtnObj.SetActive(false);
        sk2NunSpr.gameObject.SetActive(isHSK2NumH && sk02Hb);
        #endregion
    }

    //click
    /// <summary>
    /// click to add blood
    /// </summary>
    private void clickToAddBlood()
    {
        uade.costDiaBuyHPView();
    }

    private void clickToAddLvl()
    {
        UIPHeroAlert.self.HAType = UIPHeroAlert.ViewType.UpHero;
        UIPHeroAlert.self.uade = uade;
        NPanelManager.showTopPanel(UIPHeroAlert.self, true, true);
    }

    private void clickSkill1()
    {
        initClickSkillView(true, uade.stHero.skill1);
    }

    private void clickSkill2()
    {
        initClickSkillView(false, uade.stHero.skill2);
    }

    /// <summary>
    /// An existing skill opens the upgrade alert for its slot. A missing second skill opens the
    /// random-skill panel, and a missing first skill does nothing.
    /// </summary>
    private void initClickSkillView(bool isSkill1, StHeroSkill s_s)
    {
        bool flag = (s_s != null);
        if (flag)
        {
            UIPHeroAlert.self.HAType = isSkill1 ? UIPHeroAlert.ViewType.UpHeroSkill1 : UIPHeroAlert.ViewType.UpHeroSkill2;
            UIPHeroAlert.self.uade = uade;
            UIPHeroAlert.self.uade.stHSkill = s_s;
            NPanelManager.showTopPanel(UIPHeroAlert.self, true, true);
        }
        else if(!isSkill1)
        {
            UIPHeroSkillRandom.self.uade = uade;
            NPanelManager.showTopPanel(UIPHeroSkillRandom.self, true, true);
        }
    }

    private void clickAddSkill1Num()
    {
        exceFunClickAddSkillNum(uade.stHero.skill1, sk1NumBar);
    }
    private void clickAddSkill2Num()
    {
        exceFunClickAddSkillNum(uade.stHero.skill2, sk2NumBar);
    }
    /// <summary>
    /// Turns the slider position into a number of uses to buy. For example, AttackCount 5 with
    /// useCount 3 leaves 2; a slider at 0.8 targets ceil(4.0)=4, so addCount becomes 2 and the
    /// diamond prompt opens. If nothing needs buying, addCount stays 0 and nothing opens.
    /// </summary>
    private void exceFunClickAddSkillNum(StHeroSkill s_s, UISlider bar)
    {
        bool flag = (s_s != null && s_s.heroSkill.AttackCount > 0 && bar != null);
        if (flag)
        {
            int db = s_s.heroSkill.AttackCount;
            int euer = s_s.useCount;
            int yu = db - euer;
            int shu = (int)Math.Ceiling(db * bar.sliderValue);
            int y = shu - yu;
            s_s.addCount = 0;
            if (y > 0)
            {
                s_s.addCount = y;
                uade.stHSkill = s_s;
                uade.costDiaBuySkillNumView();
            }
        }
    }

    #endregion

    #region " hero blood and skill recovery "

    private void closeInvoke()
    {
        // CancelInvoke matches by method name, so this string must stay equal to exceInvokeFun's
        // name.
        CancelInvoke("exceInvokeFun");
    }

    /// <summary>
    /// Starts the timer only if it is not already running and there is something to recover:
    /// missing life, or spent uses on either skill. The first tick runs at once, then every 60
    /// seconds.
    /// </summary>
    private void initInvokeForHero()
    {
        bool ish = IsInvoking("exceInvokeFun");
        if (!ish)
        {
            bool isBeg = false;
            isBeg = uade.stHero.life < UIDataUtil.getHeroFullHitpoints(uade.stHero);
            if (!isBeg && uade.stHero.skill1 != null)
            {
                isBeg = uade.stHero.skill1.useCount > 0;
            }
            if (!isBeg && uade.stHero.skill2 != null)
            {
                isBeg = uade.stHero.skill2.useCount > 0;
            }
            if (isBeg)
            {
                float rTime = 60f;
                InvokeRepeating("exceInvokeFun", 0, rTime);
            }
        }
    }

    private void exceInvokeFun()
    {
        // Dividing by 60000 turns the time value into a minute count, the unit the recovery
        // helpers compare against.
        long val = DateEx.newDateLong() / 60000;//分钟
        bool isPH = changeHeroPHInInvoke(val);
        bool isSK = changeHeroSkillNumInInvoke(val);
        // Both updates run each tick. When neither reports ongoing recovery, the timer stops after
        // a final redraw; otherwise only the parts still changing are redrawn.
        bool isBeg = (!isPH && !isSK);
        if (isBeg)
        {
            closeInvoke();
            refreshHeroBloodView();
            refreshHeroSkillView();
        }
        else
        {
            if(isPH){
                refreshHeroBloodView();
            }
            if (isSK)
            {
                refreshHeroSkillView();
            }
        }
    }

    /// <summary>
    /// 改变英雄当前血量
    /// </summary>
    /// <param name="nwTimes">当前时间值,分钟级</param>
    /// <returns></returns>
    private bool changeHeroPHInInvoke(long nwTimes)
    {
        bool isBeg = false;
        UIDataUtil.refreshHeroCurHP(uade.stHero, nwTimes);
        // Recovery counts as ongoing while supHHTime, which refreshHeroCurHP updates, stays above
        // zero.
        isBeg = (uade.stHero.supHHTime > 0);
        return isBeg;
    }

    /// <summary>
    /// 改变英雄技能当前数量
    /// </summary>
    /// <param name="nwTimes">当前时间值,分钟级</param>
    /// <returns></returns>
    private bool changeHeroSkillNumInInvoke(long nwTimes)
    {
        bool isBeg = false;
        // Both skills are evaluated before they are combined, so a true result for skill 1 does
        // not skip updating skill 2.
        bool isBeg1 = changeHeroSkillNum(nwTimes, uade.stHero.skill1);
        bool isBeg2 = changeHeroSkillNum(nwTimes, uade.stHero.skill2);
        isBeg = (isBeg1 || isBeg2);
        return isBeg;
    }

    //每1分钟为单位来增加
    private bool changeHeroSkillNum(long nwTimes, StHeroSkill stHS)
    {
        bool isBeg = false;
        // Only a skill with spent uses and recovery time left is processed; otherwise false
        // reports nothing to recover.
        if (stHS != null && stHS.remainTimes > 0 && stHS.useCount > 0 && stHS.heroSkill.AttackCount >= 0)
        {
            long addT = stHS.heroSkill.SkillTimeM;
            long diffT = stHS.diffTime();
            long reT = stHS.remainTimes - diffT;
            // f_d is the minutes per restored use. For example, SkillTimeM 60 with a divisor of 4
            // gives 15, so 32 elapsed minutes restore 2 uses.
            double f_d = (double)addT / UIDataUtil.getHDValForHeroHPSkill();
            int newAdd = (int)(diffT / f_d);
            int num = stHS.useCount;
            // While time remains, restored uses are taken off useCount only when at least one is
            // due. The remaining time then shrinks by the elapsed minutes and the start time moves
            // to now.
            if (reT > 0)
            {
                if(newAdd > 0){
                    num -= newAdd;
                    stHS.remainTimes = reT;
                    stHS.begTime = nwTimes;
                }
            }
            else
            {
                // Once the remaining time runs out, every use is restored and both timers are
                // cleared.
                num = 0;
                stHS.remainTimes = 0;
                stHS.begTime = 0;
            }

            stHS.useCount = num;
            // Returns true even on the tick where recovery just finished, so one more redraw
            // happens; the next tick sees remainTimes 0 and reports false.
            isBeg = true;
        }
        return isBeg;
    }

    private void Skill01SliderChange()
    {
        resetSliderWhenChange(true, uade.stHero.skill1, sk1NumBar);
    }

    private void Skill02SliderChange()
    {
        resetSliderWhenChange(false, uade.stHero.skill2, sk2NumBar);
    }
    /// <summary>
    /// Keeps the slider at or above the current remaining fraction. For example, AttackCount 5 with
    /// useCount 2 gives a floor of 0.6. A drag to 0.7 shows ceil(3.5)=4 as 4/5 and enables the add
    /// button, while a drag to 0.5 snaps back to 0.6. With no uses spent, or no count, the slider
    /// is pinned at 1.
    /// </summary>
    private void resetSliderWhenChange(bool isSkill1, StHeroSkill s_s, UISlider bar)
    {
        bool flag = (s_s != null && s_s.heroSkill.AttackCount > 0);
        if (flag)
        {
            int dd = s_s.useCount;
            int db = s_s.heroSkill.AttackCount;
            int yu = db - dd;

            int shu = 0;
            if (dd > 0)
            {
                float sliF = bar.sliderValue;
                float jianQu = (float)yu / (float)db;
                if (sliF > jianQu)
                {
                    shu = (int)Math.Ceiling(sliF * db);
                    string reStr = shu + "/" + db;
                    if (isSkill1) {
                        sk1NumLab.text = reStr;
                        sk1ANBtnObj.SetActive(true);
                    } else {
                        sk2NumLab.text = reStr;
                        sk2ANBtnObj.SetActive(true);
                    }
                }
                else
                {
                    bar.sliderValue = jianQu;
                }
            }
            else
            {
                bar.sliderValue = 1f;
            }
        }
        else
        {
            bar.sliderValue = 1f;
        }
    }
    #endregion
}
