/*
 * Runs a step-by-step tutorial overlay keyed by the integer StorageStruct.my.newbie, looking up
 * each step's row in data.DNewbieGuides to choose the dialogue, portrait or black-screen caption
 * to show and the object the player must click next. OnClick either advances dialogue steps
 * directly or closes the dialogue and places the shared twpos arrow on a target through setArrow;
 * setNextArrow then walks that arrow along a chain of targets as each guided click reports back.
 * While a step row exists and clickBut is set, isOnClick lets through only clickBut and a few
 * fixed buttons. Progress goes out through endSend, which posts steps below 100 to the server and
 * ends the guide when a nonzero step has no row. At step 21 a naming panel collects name, password
 * and invite code, and the guide waits for the onSetNameBack reply before moving on.
 */
using UnityEngine;
using System.Collections;

public class UIPGuide : UIPBase
{
    /// <summary>
    /// Assigned in the constructor, so every static self reference reaches the most recently
    /// constructed instance.
    /// </summary>
    public static UIPGuide self;
    public GameObject skip;
    public UILabel skipLabel;
    public GameObject people;
    public GameObject spriteLeft;
    public GameObject spriteRight;
    public UISprite spriteIcon;
    public UISprite Sprite_shadow;
    public UILabel labelContext;
    public UIPanel panelContext;
    public UILabel blackLabel;
    public UISprite background;
    public GameObject nextArrow;

    /// <summary>
    /// Troop row picked from the step's ActionData in steps 6 and 8; the delayed deploy callbacks
    /// read it when they fire, so it must stay the same between scheduling and firing.
    /// </summary>
    private Database.Character character;
    /// <summary>
    /// Troop housing chosen in step 8 to fit the character's HousingSpace; public_deployCharacter
    /// places each troop into it and does nothing while it is null.
    /// </summary>
    private SFUnit sfUnit;
    /// <summary>
    /// Troops placed so far in step 8; reset to zero when step 8 starts and compared with
    /// maxCount_public_deployCharacter to decide when to advance.
    /// </summary>
    private int count_public_deployCharacter;
    /// <summary>
    /// Set to the step's ActionCount only when a housing was found, so it also bounds how many
    /// delayed deploys were scheduled.
    /// </summary>
    private int maxCount_public_deployCharacter;


    public UIPGuide()
    {
        self = this;
    }

    public void init()
    {
        open = true;
    }

    public MyTypewriter blTypeWriter;
    public TweenColor blTweenColor;

    private bool _open = true;
    /// <summary>
    /// False while a black-screen caption (title types 3 and 4) is still animating; OnClick reads
    /// it through isFinishShowTalk to turn the first click into a skip of the animation.
    /// </summary>
    private bool _isFinishShowTalk = true;

    //-引导点击的按钮
    private GameObject _clickBut;
    public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
    {
        base.handleNetwork(netData);
        switch (netData.interfaceName)
        {
            // The loading view opened by updateUserName is closed whatever the result, so a failed
            // reply also unblocks the screen.
            case "onSetNameBack":
                // 角色名更新成功
                UIPRequestLoading.self.closeRLoadView();
                // Results 0, 1 and 2 count as success; any other value leaves the naming panel as
                // it is so the player can try again.
                if (netData.succ >= 0 && netData.succ <= 2)
                {
                    // 这里用的值 是 和后端 沟通的结果
                    StorageStruct.my.name = nameLabel.text.Trim();
                    UIPMyAnchor.self.initVisitSelfView();
                    clickCloseView();
                    // The step is 21 here, so nextClick moves the guide to 22 and reports it.
                    nextClick();
                }
                break;
            // Reply to randomName; the server's suggestion replaces whatever the player typed.
            case "onRandomNameBack":
                string _sIcon = netData.obj.ToString();
                nameLabel.text = _sIcon;
                break;
        }
    }

    public bool open
    {
        get { return _open; }
        set { _open = value; }
    }

    /// <summary>
    /// Writes come from setArrow, OnClick, OnSkip, returnArrow and endGuide; setting null makes
    /// isOnClick accept any object during a step.
    /// </summary>
    public GameObject clickBut
    {
        get { return _clickBut; }
        set { _clickBut = value; }
    }

    public GameObject _twpos;
    /// <summary>
    /// The arrow is created on first read: the prefab is cloned and STown.cloneRes places it under
    /// this panel, so every method that moves or hides the arrow also creates it when needed.
    /// </summary>
    public GameObject twpos
    {
        get
        {
            if (_twpos == null)
            {
                GameObject twpos = Utl.cloneRes("ui/prefab/Twpos");

                STown.cloneRes(twpos, transform);
                _twpos = twpos;
                return twpos;
            }
            else
            {
                return _twpos;
            }
        }
        set
        {
            _twpos = value;
        }
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    //对新手引导步骤和免费武力进行检测
    public void showGuide()
    {
        // Steps 13, 14, 16 and 17 each wait on one building: a cooldown of 0 moves to the
        // following step and reshows the anchor guide, otherwise the building is selected and
        // clicked so its panel opens with the guide pointing at it. Example: at step 13 with an
        // elixir pump whose cooldown is 0, newbie becomes 14 and UIPMyAnchor shows that step.
        if (StorageStruct.my.newbie == 13 &&
            GLVar.elixirPump != null)
        {
            if (GLVar.elixirPump.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 14;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.elixirPump;
                self.clickBut = GLVar.elixirPump.gameObject;
                GLVar.elixirPump.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 14 &&
                  GLVar.elixirStorage != null)
        {
            if (GLVar.elixirStorage.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 15;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.elixirStorage;
                self.clickBut = GLVar.elixirStorage.gameObject;
                GLVar.elixirStorage.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 16 &&
                  GLVar.goldStorage != null)
        {
            if (GLVar.goldStorage.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 17;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.goldStorage;
                self.clickBut = GLVar.goldStorage.gameObject;
                GLVar.goldStorage.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 17 &&
                  GLVar.barrack != null)
        {
            if (GLVar.barrack.stBuilding.cooldown == 0)
            {
                StorageStruct.my.newbie = 18;
                UIPMyAnchor.self.showGuide();
            }
            else
            {
                GLVar.selectedUnit = GLVar.barrack;
                self.clickBut = GLVar.barrack.gameObject;
                GLVar.barrack.clickUnit(true);
            }
        }
        else if (StorageStruct.my.newbie == 18)
        {
            // Step 18 treats its row's ActionCount as the number of owned characters required;
            // when the player owns at least that many the step becomes 19 before the anchor guide
            // is shown, otherwise step 18 is shown again.
            Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(18);

            int iNum = StorageStruct.my.getOwnCharacterAllNum();
            if (iNum >= dNewbieGuide.ActionCount)
            {
                StorageStruct.my.newbie = 19;
            }
            UIPMyAnchor.self.showGuide();
        }
        else if (StorageStruct.my.newbie == 110)
        {
            // Step 110 is passed straight through nextClick, which advances to 111 and shows it if
            // its row exists.
            nextClick();
        }
        else
        {
            // Also reached by steps 13, 14, 16 and 17 when their building reference is null, so
            // those steps fall back to the plain anchor guide.
            UIPMyAnchor.self.showGuide();
        }
    }

    /// <summary>
    /// A step counts as part of the guide only when its number has a row; any exception from the
    /// lookup is logged and treated as not in a guide.
    /// </summary>
    public bool isGuide()
    {
        bool bRes = false;
        try
        {
            int iState = StorageStruct.my.newbie;
            Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(iState); //get newbieGuide from iState;

            if (dNewbieGuide != null)
            {
                bRes = true;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
        return bRes;
    }

    public void nextClick()
    {
        int iState = StorageStruct.my.newbie;

        // Step 7 plays the talk sound before the step advances, on every call that starts from 7.
        if (iState == 7)
        {
            Utl.playBackSound("fem_talk");
        }


        Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(iState); //get newbieGuide from iState;
        // Outside the guide (no row for the current step) the call changes nothing.
        if (dNewbieGuide == null)
        {
            return;
        }
        // The step being left is kept because moving into step 9 reports the old step instead of
        // the new one.
        int iTempState = StorageStruct.my.newbie;

        StorageStruct.my.newbie += 1;

        // Steps run up to 116; advancing from 116 gives 117, which wraps to 1.
        if (StorageStruct.my.newbie > 116)
        {
            StorageStruct.my.newbie = 1;
        }

        iState = StorageStruct.my.newbie;

        // Reporting depends on the new step: moving into 4, 10, 11 or 20 reports nothing, moving
        // into 9 reports the step left (8), and every other step reports itself. Example: from 6
        // the step becomes 7 and endSend(7) is sent; from 116 it wraps to 1 and endSend(1) is
        // sent.
        if (iState != 4 && iState != 9
         && iState != 10 && iState != 11 && iState != 20)
        {
            endSend(iState);
        }
        else if (iState == 5 || iState == 9)
        {
            endSend(iTempState);
        }

        // If endSend found no row it has already ended the guide, so the anchor guide is shown
        // only when the new step has a row.
        dNewbieGuide = data.DNewbieGuides.getById(iState);
        if (dNewbieGuide != null)
        {
            UIPMyAnchor.self.showGuide();
        }
    }

    public bool isFinishShowTalk
    {
        get
        {
            // Dialogue and narration types are always finished; only black-screen types 3 and 4
            // wait for their animation, and a missing row or any other type counts as finished.
            int iState = StorageStruct.my.newbie;
            Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(iState); //get newbieGuide from iState;
            if (dNewbieGuide != null)
            {
                int iType = dNewbieGuide.Title;

                switch (iType)
                {
                    //旁白
                    case 1:
                        return true;
                    //npc
                    case 2:
                        return true;
                    //黑屏文字
                    case 3:
                    case 4:
                        return _isFinishShowTalk;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Click handler of the guide panel. While a black-screen caption is animating the first click
    /// only completes it; the next click does the step's work.
    /// </summary>
    private void OnClick()
    {
        if (!isFinishShowTalk)
        {
            quickFinishTalk();
            return;
        }

        int iState = StorageStruct.my.newbie;

        Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(iState); //get newbieGuide from iState;

        if (dNewbieGuide != null)
        {
            // Action 1 is a pure dialogue step: the step moves up by one and the panel redraws
            // with the next row; unlike nextClick there is no wrap, and steps 8, 11, 13, 14, 16,
            // 17 and 20 are not reported here.
            if (dNewbieGuide.Action == 1)
            {
                StorageStruct.my.newbie += 1;
                iState = StorageStruct.my.newbie;

                if (iState != 11 && iState != 13 && iState != 14 && iState != 8 && iState != 16 && iState != 17 && iState != 20)
                {
                    endSend(iState);
                }
                dNewbieGuide = data.DNewbieGuides.getById(iState);
                initSelfView();
            }
            else
            {
                // Any other action ends the dialogue and hands control to the game; step 21
                // instead opens the naming panel and keeps the guide view.
                open = false;
                if (iState == 21)
                {
                    initPlayNameView();
                    return;
                }
                // Steps 100 and 111 keep the view open because goToFightView receives
                // clickCloseView as its callback.
                if (iState != 100 && iState != 111)
                {
                    clickCloseView();
                }
                switch (iState)
                {
                    case 3:
                        // setArrow negates the x and z of the offset, so (80, 0, 20) puts the
                        // arrow at local (-80, 0, -20) on the shop button, turned 90 degrees
                        // around z.
                        setArrow(UIPMyAnchor.self.shopBtnObj, new Vector3(80, 0, 20), true, new Vector3(0, 0, 90));
                        break;
                    case 5:
                        //点击该按钮是用来选中建筑物，弹出界面
                        if (GLVar.selectedUnit != null && GLVar.selectedUnit is SMapUnit)
                        {
                            SMapUnit panelAdd = (SMapUnit)GLVar.selectedUnit;
                            panelAdd.clickUnit(true);
                        }
                        break;
                    case 6:
                        #region
                        if (GLVar.selectedUnit != null && GLVar.selectedUnit is SMapUnit)
                        {
                            SMapUnit panelAdd = (SMapUnit)GLVar.selectedUnit;
                            panelAdd.loseFocusCallback(null);
                        }
                        // A scripted attack: ActionData names the troop and ActionCount how many
                        // to deploy. Each deploy is delayed (i+1)/2 seconds, so for a count of 3
                        // they land at 0.5, 1.0 and 1.5 seconds.
                        character = data.DCharacters.getById(dNewbieGuide.ActionData);
                        if (character != null)
                        {
                            SCfg.self.battle.begain();
                            GLVar.currMode = GLVar.Mode.playBack;
                            SCfg.self.battle.offense.characters = 0;
                            FData.init();
                            int iCount = dNewbieGuide.ActionCount;
                            Utl.playBackSound("gob_attack");

                            for (int i = 0; i < iCount; i++)
                            {
                                Invoke("battle_deployCharacter", ((float)(i + 1)) / 2);
                            }
                        }
                        // The guide panel itself becomes the click target, so only a click on this
                        // panel is accepted while the attack plays.
                        clickBut = gameObject;
                        #endregion
                        break;
                    case 8:
                        #region
                        count_public_deployCharacter = 0;
                        character = data.DCharacters.getById(dNewbieGuide.ActionData);
                        if (character != null)
                        {
                            GLVar.currMode = GLVar.Mode.normal;

                            int iCount = dNewbieGuide.ActionCount;
                            // When no housing fits the troop, no deploys are scheduled and
                            // public_deployCharacter never advances the guide, yet the troops are
                            // still added to the stored army below.
                            sfUnit = STown.getMinTroopHousings2(character.HousingSpace);

                            if (sfUnit != null)
                            {
                                maxCount_public_deployCharacter = iCount;
                                self.clickBut = gameObject;
                                for (int i = 0; i < iCount; i++)
                                {
                                    //调用public_deployCharacter
                                    Invoke("public_deployCharacter", ((float)(i + 1)) / 2);
                                }
                            }
                            StorageStruct.my.addStChaByGid(character.GID, iCount);
                        }
                        #endregion
                        break;
                    case 9:
                        // Arrows on anchor buttons switch twpos to layer 10 first; targets such as
                        // the barrack in step 18 use layer 0 instead.
                        NGUITools.SetLayer(twpos, 10);
                        setArrow(UIPMyAnchor.self.attackBtnObj, new Vector3(-80, 0, 20), true, new Vector3(0, 0, -90));
                        break;
                    case 11:
                    case 20:
                        NGUITools.SetLayer(twpos, 10);
                        setArrow(UIPAttackTarget.self.getArmyObject(), new Vector3(0, 100, 10), true, Vector3.one);
                        break;
                    case 13:
                    case 14:
                    case 16:
                    case 17:
                        NGUITools.SetLayer(twpos, 10);
                        setArrow(UIPMyAnchor.self.shopBtnObj, new Vector3(80, 0, 20), true, new Vector3(0, 0, 90));
                        break;
                    case 15:
                        NGUITools.SetLayer(twpos, 10);
                        setArrow(UIPMyAnchor.self.addOrderBtnObj, new Vector3(0, -50, 20), true, new Vector3(180, 0, 0));
                        break;
                    // Only the first barrack in GLVar.barracks gets the arrow, because the loop
                    // breaks after one pass; an empty list places no arrow.
                    case 18:
                        {
                            System.Collections.ArrayList list = GLVar.barracks;
                            NGUITools.SetLayer(twpos, 0);
                            foreach (SBarrack sBarrack in list)
                            {
                                setArrow(sBarrack.gameObject, new Vector3(0, 120, 20), true, Vector3.one);
                                break;
                            }
                        }
                        break;
                    case 19:
                        NGUITools.SetLayer(twpos, 10);
                        setArrow(UIPMyAnchor.self.attackBtnObj, new Vector3(-80, 0, 20), true, new Vector3(0, 0, -90));
                        break;
                    case 22:
                        NGUITools.SetLayer(twpos, 10);
                        setArrow(UIPMyAnchor.self.taskBtnObj, new Vector3(80, 0, 20), true, new Vector3(0, 0, 90));
                        break;
                    // CancelInvoke drops every pending delayed call on this component, including
                    // scheduled deploys, before the heroes are unhidden and the fight view opens.
                    case 100:
                        UnityEngine.Debug.Log("------------------新加新手任务----------------");
                        this.CancelInvoke();
                        SCfg.self.town.hideHero105(false);
                        SCfg.self.town.hideHero110(false);
                        SCfg.self.town.hideHero111(false);
                        UIDataUtil.goToFightView(true, string.Empty, 67075, true, clickCloseView);
                        break;
                    // Starts the bot-attack step and checks for the hero deploy after 10 seconds;
                    // deployHero then either points at the army or resumes the battle.
                    case 105:
                        UIPAttackTarget.self.sendInfoWhenBeginAttacking();
                        UIPAttackTarget.self.guid_bot_none_view();
                        SCfg.self.town.hideHero105(false);
                        SCfg.self.battle.regain();
                        Debug.Log("deployHero deployHero deployHero===");
                        Invoke("deployHero", 10);
                        break;
                    case 110:
                        UIPAttackTarget.self.guid_bot_none_view();
                        SCfg.self.town.hideHero110(false);
                        SCfg.self.battle.regain();
                        break;
                    case 111:
                        UIDataUtil.goToFightView(true, string.Empty, 30899, true, clickCloseView);
                        break;
                    case 114:
                        UIPAttackTarget.self.guid_bot_none_view();
                        SCfg.self.town.hideHero111(false);
                        SCfg.self.battle.regain();
                        Invoke("deployGnomeEngineer", 10);
                        break;
                    case 115:
                        UIDataUtil.goToSelfView(null);
                        break;
                    // Calling nextClick at step 116 wraps the guide to step 1 and reports it.
                    case 116:
                        nextClick();
                        break;
                    default: break;
                }

            }

        }
    }

    /// <summary>
    /// If the bot still has an army the battle pauses and the arrow points at it; otherwise the
    /// battle resumes and addDafashi is scheduled for 8 seconds, guarded by IsInvoking so repeated
    /// calls schedule it once.
    /// </summary>
    void deployHero()
    {
        if (UIPAttackTarget.self.guid_bot_has_army())
        {
            SCfg.self.battle.pause();
            NGUITools.SetLayer(twpos, 10);
            setArrow(UIPAttackTarget.self.getArmyObject(), new Vector3(0, 100, 20), true, Vector3.one);
        }
        else
        {
            SCfg.self.battle.regain();
            if (!IsInvoking("addDafashi"))
            {
                Invoke("addDafashi", 8);
            }
        }
    }
    
    /// <summary>
    /// Same check as deployHero for step 114, but with nothing scheduled when the army is gone.
    /// </summary>
    void deployGnomeEngineer()
    {
        if (UIPAttackTarget.self.guid_bot_has_army())
        {
            SCfg.self.battle.pause();
            NGUITools.SetLayer(twpos, 10);
            setArrow(UIPAttackTarget.self.getArmyObject(), new Vector3(0, 100, 20), true, Vector3.one);
        }
        else
        {
            SCfg.self.battle.regain();
        }
    }

    /// <summary>
    /// Runs 8 seconds after deployHero finds no army.
    /// </summary>
    void addDafashi()
    {
        SCfg.self.town.initGuidCharacterGuidid105();
    }

    /// <summary>
    /// Jumps both caption animations to their end and shows the next arrow; it does not set
    /// _isFinishShowTalk itself, which becomes true when finishTwColor or finishTypewriter runs.
    /// </summary>
    private void quickFinishTalk()
    {
        if (blTweenColor.enabled)
        {
            // The tween's color is set to its target first so the caption shows its final color
            // even before quickFinish completes.
            blTweenColor.color = blTweenColor.to;
            blTweenColor.quickFinish();
        }
        if (blTypeWriter.enabled)
        {
            blTypeWriter.quickFinish();
        }
        NGUITools.SetActive(nextArrow, true);
    }

    /// <summary>
    /// Redraws the panel for the current step. Every call first resets the backdrop to
    /// semi-transparent white (alpha 150), shows the skip button and hides the next arrow; a
    /// missing row or an unknown title type leaves only that reset.
    /// </summary>
    public override void initSelfView()
    {
        base.initSelfView();
        int iState = StorageStruct.my.newbie;
        isReShowMainBot = false;
        Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(iState); //get newbieGuide from iState;
        background.color = Utl.newColor(255, 255, 255, 150);
        NGUITools.SetActive(skip.gameObject, true);
        NGUITools.SetActive(nextArrow, false);
        if (dNewbieGuide != null)
        {
            int iIconId = dNewbieGuide.HeadIcon;
            int iType = dNewbieGuide.Title;
            string sText = data.DTexts.getStrByTid(dNewbieGuide.TID);

            // The text row may reference the player's name through the "name" key that StrEx.make
            // fills in.
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
            hashtable.Add("name", StorageStruct.my.name);
            sText = Toolkit.StrEx.make(sText, hashtable);


            switch (iType)
            {
                // Narration layout: the portrait sits on the right at x 429.97 and is mirrored by
                // a 180 degree y rotation; the icon is placed at z -1 so it stays in front of its
                // shadow at z 0.
                case 1:
                    NGUITools.SetActive(people, true);
                    NGUITools.SetActive(blackLabel.gameObject, false);
                    NGUITools.SetActive(spriteRight.gameObject, true);
                    NGUITools.SetActive(spriteLeft.gameObject, false);
                    labelContext.text = sText;
                    setIconSzieAndCoordinate(dNewbieGuide.HeadIcon);
                    spriteIcon.transform.localEulerAngles = new Vector3(0, 180, 0);
                    Sprite_shadow.transform.localEulerAngles = new Vector3(0, 180, 0);
                    Sprite_shadow.transform.localPosition = new Vector3(429.97f, 27.4f, 0);
                    spriteIcon.transform.localPosition = new Vector3(429.97f, 27.4f, -1f);
                    NGUITools.SetActive(inputNamePanel, false);
                    // Skip is hidden for narration steps 21 to 99, while steps below 21 and from
                    // 100 keep it.
                    if (iState >= 21 && iState < 100)
                    {
                        NGUITools.SetActive(skip.gameObject, false);
                    }
                    // This channel list must match the one in updateUserName, which demands a
                    // password only for these channels; the password field is shown for exactly
                    // the same set.
                    if (SCfg.channel != "app" && SCfg.channel != "iphone" && SCfg.channel != "Self" && SCfg.channel != "Self_001" && SCfg.channel != "Self_002" && SCfg.channel != "Self_003" && SCfg.channel != "Self_004" && SCfg.channel != "Self_005" && SCfg.channel != "Self_GP")
                    {
                        NGUITools.SetActive(passInput.gameObject, false);
                    }
                    else
                    {
                        NGUITools.SetActive(passInput.gameObject, true);
                    }
                    break;
                // NPC layout mirrors type 1: the portrait sits unrotated on the left at x -386.7.
                case 2:
                    NGUITools.SetActive(people, true);
                    NGUITools.SetActive(blackLabel.gameObject, false);
                    NGUITools.SetActive(spriteRight.gameObject, false);
                    NGUITools.SetActive(spriteLeft.gameObject, true);
                    labelContext.text = sText;
                    setIconSzieAndCoordinate(dNewbieGuide.HeadIcon);
                    spriteIcon.transform.localEulerAngles = new Vector3(0, 0, 0);
                    Sprite_shadow.transform.localEulerAngles = new Vector3(0, 0, 0);
                    Sprite_shadow.transform.localPosition = new Vector3(-386.7f, 27.4f, 0);
                    spriteIcon.transform.localPosition = new Vector3(-386.7f, 27.4f, -1f);
                    break;
                // Type 3 fades the caption on a black backdrop; _isFinishShowTalk stays false
                // until the tween's onFinished callback runs.
                case 3:
                    background.color = Color.black;
                    _isFinishShowTalk = false;
                    blTypeWriter.enabled = false;
                    blTweenColor.enabled = true;
                    NGUITools.SetActive(people, false);
                    NGUITools.SetActive(blackLabel.gameObject, true);
                    blackLabel.text = sText;
                    blTweenColor.Reset();
                    blTweenColor.Play(true);
                    blTweenColor.onFinished = finishTwColor;
                    break;
                // Type 4 types the caption out on the current backdrop and finishTypewriter clears
                // the wait.
                case 4:
                    _isFinishShowTalk = false;
                    blTweenColor.enabled = false;
                    blTypeWriter.enabled = true;
                    NGUITools.SetActive(people, false);
                    NGUITools.SetActive(blackLabel.gameObject, true);
                    blTypeWriter.setText(sText, finishTypewriter);
                    break;
            }
        }
        if (skipLabel != null)
        {
            skipLabel.text = data.DTexts.getStrByTid("TID_tiaoguo");
        }
    }

    private void finishTwColor(UITweener tw)
    {
        _isFinishShowTalk = true;
        NGUITools.SetActive(nextArrow, true);
    }

    private void finishTypewriter(object obj)
    {
        _isFinishShowTalk = true;
        NGUITools.SetActive(nextArrow, true);
    }

    //箭头引导到指定对象
    public void setArrow(GameObject parent, Vector3 offset, bool isParent, Vector3 localRotation)
    {
        clickBut = parent;
        if (isParent)
        {
            // Unity keeps the world transform on reparenting, so local rotation, position and
            // scale are all set again afterwards.
            twpos.transform.parent = parent.transform;
        }
        else
        {
            twpos.transform.parent = parent.transform.parent;
        }
        Vector3 resPos = Vector3.zero;
        twpos.transform.localEulerAngles = localRotation;
        // x and z of the offset are negated and y is kept: an offset of (200, 100, 10) gives local
        // position (-200, 100, -10).
        resPos.x -= offset.x;
        resPos.y += offset.y;
        resPos.z -= offset.z;
        twpos.transform.localPosition = resPos;
        twpos.transform.localScale = Vector3.one;
        UIPanel panel = twpos.GetComponent<UIPanel>();
        panel.enabled = true;
        NGUITools.SetActive(twpos.gameObject, true);
    }

    //设置箭头指向另外一个目标
    public void setNextArrow()
    {
        int iState = StorageStruct.my.newbie;
        if (clickBut == null && iState != 5)
            return;
        Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(iState); //get newbieGuide from iState;
        if (dNewbieGuide == null)
            return;
        NGUITools.SetLayer(twpos, 10);
        switch (iState)
        {
            case 3:
                if (clickBut == UIPMyAnchor.self.shopBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Def), new Vector3(0, 100, 20), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Def))
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData), new Vector3(0, 100, 20), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData))
                {
                    // The last shop link of step 3 advances to step 4, which nextClick does not
                    // report, then points at the add sprite of the placement panel.
                    nextClick();
                    SMapUnit panelAdd = (SMapUnit)GLVar.selectedUnit;
                    NGUITools.SetLayer(twpos, 0);
                    setArrow(((PanelAddScript)(STown.self.panelAdd)).addSprite.transform.parent.gameObject, new Vector3(0, 60, 20), true, Vector3.one);
                }
                break;
            case 5:
                setArrow(UIMainBotAnchor.self.getChildObject(8), new Vector3(0, 100, 20), true, Vector3.one);
                break;
            case 9:
            case 19:
                if (clickBut == UIPMyAnchor.self.attackBtnObj)
                {
                    // Attack button leads to the PVE entry, and a click there advances the step
                    // through nextClick.
                    setArrow(UIPAttackMap.self.getPVEAttactObject(), new Vector3(0, 50, 10), true, Vector3.one);
                }
                else if (clickBut == UIPAttackMap.self.getPVEAttactObject())
                {
                    nextClick();
                }
                break;
            case 11:
            case 20:
                if (clickBut == UIPAttackTarget.self.getArmyObject())
                {
                    NGUITools.SetLayer(twpos, 0);
                    // With isParent false the arrow hangs under the background's parent at local
                    // (-200, 100, -10), while clicks on the background itself are accepted.
                    setArrow(SCfg.self.background.gameObject, new Vector3(200, 100, 10), false, Vector3.one);
                }
                else if (clickBut == SCfg.self.background.gameObject)
                {
                    setArrow(UIPAttackEnd.self.btnGoHomeObj, new Vector3(0, 70, 10), true, Vector3.one);
                }
                break;
            case 13:
            case 14:
            case 16:
                // Steps 13, 14 and 16 run shop button, resource tab, item from ActionData, then
                // the placement panel's add sprite; a click on the selected building sends the
                // arrow to bottom-bar child 8.
                if (clickBut == UIPMyAnchor.self.shopBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Res), new Vector3(0, 50, 10), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Res))
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData), new Vector3(0, 100, 20), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData))
                {
                    SMapUnit panelAdd = (SMapUnit)GLVar.selectedUnit;
                    NGUITools.SetLayer(twpos, 0);
                    setArrow(((PanelAddScript)(STown.self.panelAdd)).addSprite.transform.parent.gameObject, new Vector3(0, 60, 20), true, Vector3.one);
                }
                else if (GLVar.selectedUnit != null && clickBut == GLVar.selectedUnit.gameObject)
                {
                    setArrow(UIMainBotAnchor.self.getChildObject(8), new Vector3(0, 100, 20), true, Vector3.one);
                }
                break;
            case 15:
                // Step 15 starts from the add-order button and skips the tab link.
                if (clickBut == UIPMyAnchor.self.addOrderBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData), new Vector3(0, 100, 20), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData))
                {
                    SMapUnit panelAdd = (SMapUnit)GLVar.selectedUnit;
                    NGUITools.SetLayer(twpos, 0);
                    setArrow(((PanelAddScript)(STown.self.panelAdd)).addSprite.transform.parent.gameObject, new Vector3(0, 60, 20), true, Vector3.one);
                }

                break;
            case 17:
                if (clickBut == UIPMyAnchor.self.shopBtnObj)
                {
                    setArrow(UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Army), new Vector3(0, 50, 10), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInFirst(UIPShop.TagType.Army))
                {
                    setArrow(UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData), new Vector3(0, 100, 20), true, Vector3.one);
                }
                else if (clickBut == UIPShop.self.getOneChirldInSecond(dNewbieGuide.ActionData))
                {
                    SMapUnit panelAdd = (SMapUnit)GLVar.selectedUnit;
                    NGUITools.SetLayer(twpos, 0);
                    setArrow(((PanelAddScript)(STown.self.panelAdd)).addSprite.transform.parent.gameObject, new Vector3(0, 50, 10), true, Vector3.one);
                }
                else if (GLVar.selectedUnit != null && clickBut == GLVar.selectedUnit.gameObject)
                {
                    setArrow(UIMainBotAnchor.self.getChildObject(8), new Vector3(0, 100, 20), true, Vector3.one);
                }
                break;
            case 18:
                {
                    // The barrack link is matched by object name rather than reference; the chain
                    // then runs through bottom-bar child 4, the training item, finish, close
                    // (arrow flipped 180 degrees around x), town hall, bottom-bar child 15 and the
                    // buy-hero button.
                    if (clickBut.name == "Barrack(Clone)")
                    {
                        setArrow(UIMainBotAnchor.self.getChildObject(4), new Vector3(0, 100, 20), true, Vector3.one);
                    }
                    else if (clickBut == UIMainBotAnchor.self.getChildObject(4))
                    {
                        setArrow(UIBarrackTrain.self.getChildObjectInMid(dNewbieGuide.ActionData), new Vector3(0, 100, 20), true, Vector3.one);
                    }
                    else if (clickBut == UIBarrackTrain.self.getChildObjectInMid(dNewbieGuide.ActionData))
                    {
                        setArrow(UIBarrackTrain.self.finishBtn, new Vector3(0, 60, 20), true, Vector3.one);
                    }
                    else if (clickBut == UIBarrackTrain.self.finishBtn)
                    {
                        setArrow(UIBarrackTrain.self.closeBtnObj, new Vector3(0, -50, 20), true, new Vector3(180, 0, 0));
                    }
                    else if (clickBut == UIBarrackTrain.self.closeBtnObj)
                    {
                        Debug.LogError("---------------------------1");
                        NGUITools.SetLayer(twpos, 0);
                        setArrow(GLVar.town_Hall.gameObject, new Vector3(0, 50, 10), true, Vector3.one);
                    }
                    else if (clickBut == GLVar.town_Hall.gameObject)
                    {
                        Debug.LogError("---------------------------2");
                        setArrow(UIMainBotAnchor.self.getChildObject(15), new Vector3(0, 100, 20), true, Vector3.one);
                    }
                    else if (clickBut == UIMainBotAnchor.self.getChildObject(15))
                    {
                        setArrow(UIPHero.self.getBuyHeroBtnGameObj(), new Vector3(0, 100, 20), true, Vector3.one);
                    }
                }
                break;
            case 105:
                {
                    if (clickBut == UIPAttackTarget.self.getArmyObject())
                    {
                        NGUITools.SetLayer(twpos, 0);
                        // Offset (327.1, -412, 0) puts the arrow at local (-327.1, -412, 0) under
                        // the background's parent; the next background click goes to deployHero.
                        setArrow(SCfg.self.background.gameObject, new Vector3(327.1f, -412, 0), false, Vector3.one);
                    }
                    else if (clickBut == SCfg.self.background.gameObject)
                    {
                        deployHero();
                    }
                }
                break;
            case 114:
                {
                    if (clickBut == UIPAttackTarget.self.getArmyObject())
                    {
                        NGUITools.SetLayer(twpos, 0);
                        setArrow(SCfg.self.background.gameObject, new Vector3(327.1f, -412, 0), false, Vector3.one);
                    }
                    else if (clickBut == SCfg.self.background.gameObject)
                    {
                        SCfg.self.battle.regain();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Skip, random-name, alert, announcement and login buttons are always allowed. Inside a guide,
    /// a set clickBut admits only that object and a null clickBut admits anything; outside a guide
    /// everything passes. go is read for its name, so callers pass a real object.
    /// </summary>
    public bool isOnClick(GameObject go)
    {
        if (go == skip || go == btnRandom || go == UIPAlert.self.alertBtnOkObj || go == UIPAnnouncement.self.okBtnObj || go.name == "ButtonLogin" ||
            go == UIPAlert.self.alertBtnCancelObj)
            return true;
        if (this.isGuide())
        {
            if (clickBut != null)//clickBut是每一步引导的箭头指向的事件
            {
                if (clickBut == go)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    public GameObject inputNamePanel;
    public UILabel nameLabel;
    public UILabel passLabel;
    public GameObject okbtn;
    public GameObject btnRandom;
    public GameObject passInput;

    /// <summary>
    /// With the naming panel hidden, steps from 100 jump back to 21, report it, hide the extra
    /// heroes and return home, while earlier steps jump to 21 and open the naming panel with the OK
    /// button as the only target. With the panel already shown, skipping ends the whole guide and
    /// sets the step to 0.
    /// </summary>
    public void OnSkip()
    {
        if (!inputNamePanel.gameObject.activeSelf)
        {
            //已经通过主线任务
            if (StorageStruct.my.newbie >= 100)
            {
                StorageStruct.my.newbie = 21;
                endSend(StorageStruct.my.newbie);
                SCfg.self.town.hideHero105(true);
                SCfg.self.town.hideHero110(true);
                SCfg.self.town.hideHero111(true);
                UIDataUtil.goToSelfView(null);
            }
            else
            {
                open = false;
                self.twpos.transform.parent = this.transform;
                NGUITools.SetActive(self.twpos.gameObject, false);
                StorageStruct.my.newbie = 21;
                NGUITools.SetActive(skip.gameObject, false);
                NGUITools.SetActive(inputNamePanel, true);
                nameLabel.text = StorageStruct.my.randomName;
                passLabel.text = data.DTexts.getStrByTid("TID_mima");
                inp_invite.label.text = data.DTexts.getStrByTid("TID_yaoqingma");
                NGUITools.SetActive(people, false);
                clickBut = okbtn;
            }
        }
        else
        {
            open = false;
            GLVar.currMode = GLVar.Mode.normal;
            endGuide();
            StorageStruct.my.newbie = 0;
            clickCloseView();
        }
    }

    /// <summary>
    /// Steps 105 and 114 move the arrow to its next link instead of hiding it; otherwise the arrow
    /// is parked under this panel and hidden, and isReturnButton makes the guide panel the next
    /// accepted click.
    /// </summary>
    public void returnArrow(bool isReturnButton = false)
    {
        if (StorageStruct.my.newbie == 105 || StorageStruct.my.newbie == 114)
        {
            setNextArrow();
            return;
        }
        if (isReturnButton)
        {
            clickBut = gameObject;
        }
        self.twpos.transform.parent = this.transform;
        NGUITools.SetActive(self.twpos.gameObject, false);
    }

    //新手或者免费引导完成时，向新手引导结束计数器提交数据
    public void submitGuide()
    {
        if (this.isGuide())
        {
            // Reports the following step number without changing StorageStruct.my.newbie.
            int iState = StorageStruct.my.newbie + 1;
            endSend(iState);
        }
    }

    public void submitNowGuide()
    {
        int iState = StorageStruct.my.newbie;
        // Steps 14 to 17 are never reported here.
        if (this.isGuide() && iState != 14 && iState != 15 && iState != 16 && iState != 17)
        {
            endSend(StorageStruct.my.newbie);
        }
    }

    /// <summary>
    /// Clears the click filter, sets the step to 0 and reports it; endSend(0) does not call
    /// endGuide again because a missing row is ignored for id 0.
    /// </summary>
    public void endGuide()
    {
        if (this.isGuide())
        {
            clickBut = null;
            StorageStruct.my.newbie = 0;
            endSend(StorageStruct.my.newbie);
            self.twpos.transform.parent = this.transform;
            NGUITools.SetActive(self.twpos.gameObject, false);
            Utl.playBackSound("home_music");
            // 1 + string.Empty yields the string "1".
            TaklingData.self.OnBeginTask(1 + (string.Empty));
        }
    }

    //新手引导部分的放兵
    #region
    public void battle_deployCharacter()
    {
        // Places one troop into the battle's offense at a fixed point; scheduled by step 6 once
        // per ActionCount.
        if (character != null)
        {
            SCfg.self.battle.deployCharacter(character.Name, character.Lvl, new Vector3(0.7f, -1.6f, 0.6f), SCfg.self.battle.offense, null);
        }
    }

    /// <summary>
    /// Each delayed call from step 8 places one troop in the chosen housing and counts it; the call
    /// that brings the count up to maxCount advances the guide. Example: with ActionCount 3 the
    /// third call, at 1.5 seconds, reaches 3 and calls nextClick.
    /// </summary>
    public void public_deployCharacter()
    {
        if (character != null && sfUnit != null)
        {
            STown.characters.Add(FPublic.deployCharacter(character.Name, character.Lvl, new Vector3(0.7f, -1.6f, 0.6f), null, null, -1, sfUnit));
            count_public_deployCharacter++;
        }
        if (count_public_deployCharacter >= maxCount_public_deployCharacter)
        {
            nextClick();
        }
    }

    #endregion

    /// <summary>
    /// A nonzero id without a row ends the guide instead of being reported. Every other id is
    /// logged as a completed task, and only ids below 100 reach the server, so for example 105
    /// stays local.
    /// </summary>
    public void endSend(int id)
    {
        Database.NewbieGuide dNewbieGuide = data.DNewbieGuides.getById(id);
        if (dNewbieGuide == null && id != 0)
        {
            this.endGuide();
            return;
        }

        TaklingData.self.OnCompletedTask("Guide : " + id);

        if (id < 100)
        {
            Net.Client().guide(id);
        }

    }

    /// <summary>
    /// Icons 1 to 7 map to portrait sprite names; any other value passes an empty name to
    /// setSpriteFit.
    /// </summary>
    public void setIconSzieAndCoordinate(int icon)
    {
        Vector3 SpriteIcon_sizeAndScale = Vector3.zero;
        Vector3 SpriteIcon_position = Vector3.zero;
        string spirte_name = string.Empty;
        switch (icon)
        {
            case (1):
                spirte_name = "guide_renwu_01";
                break;
            case (2):
                spirte_name = "guide_renwu_03";
                break;
            case (3):
                spirte_name = "hero_king";
                break;
            case (4):
                spirte_name = "hero_queen";
                break;
            case (5):
                spirte_name = "hero_GanDov";
                break;
            case (6):
                spirte_name = "hero_Blasting";
                break;
            case (7):
                spirte_name = "hero_pika";
                break;
            default:
                break;
        }
        Utl.setSpriteFit(spriteIcon, spirte_name);
    }

    /// <summary>
    /// 玩家起名的面板显示与否
    /// </summary>
    private void initPlayNameView()
    {
        // Filling the panel only when it is hidden means a repeated step-21 click does not
        // overwrite what the player typed.
        if (!inputNamePanel.gameObject.activeSelf)
        {
            NGUITools.SetActive(inputNamePanel, true);
            nameLabel.text = StorageStruct.my.randomName;
            passLabel.text = data.DTexts.getStrByTid("TID_mima");
            inp_invite.label.text = data.DTexts.getStrByTid("TID_yaoqingma");
            NGUITools.SetActive(people, false);
            clickBut = okbtn;
        }
    }


    /// <summary>
    /// //发送个人角色名称
    /// </summary>
    private void updateUserName()
    {
        // Checks run in order and the first failure shows a red notice and stops: empty name,
        // illegal characters, then for the listed channels the password.
        string sName = nameLabel.text.Trim();
        if (string.Empty == sName)
        {
            UIDataUtil.noticeInfo("TID_bunengweikong", Color.red);
            return;
        }

        bool b = UIDataUtil.isLicitOftenFont(sName);
        if (!b)
        {
            UIDataUtil.noticeInfo("TID_feifazhufu", Color.red);
            return;
        }

        string sPwd = string.Empty;
        if (SCfg.channel == "app" || SCfg.channel == "iphone" || SCfg.channel == "Self" || SCfg.channel == "Self_001" || SCfg.channel == "Self_002" || SCfg.channel == "Self_003" || SCfg.channel == "Self_004" || SCfg.channel == "Self_005" || SCfg.channel == "Self_GP")
        {
            sPwd = passLabel.text.Trim();
            // Text still equal to the placeholder counts as no password.
            if (sPwd == data.DTexts.getStrByTid("TID_mima"))
            {
                UIDataUtil.noticeInfo("TID_mimayaoqiu", Color.red);
                return;
            }

            int pwdlen = sPwd.Length;
            // Length must be 4 to 16 characters inclusive: "abc" is rejected and "abcd" passes.
            if (pwdlen < 4 || pwdlen > 16)
            {
                UIDataUtil.noticeInfo("TID_mimayaoqiu", Color.red);
                return;
            }
            // The name is stored locally and any stored password entry is deleted before the
            // request goes out.
            PlayerPrefsEx.SetValue("u_p_name", sName);
            PlayerPrefs.DeleteKey("u_p_pwd");
            PlayerPrefsEx.changeUUID(UIPLoading.self().PlayerUid);
        }

        UIPRequestLoading.self.initLoadingView();
        // Other channels send an empty password; the reply arrives in handleNetwork as
        // onSetNameBack.
        Net.Client().setName(sName, sPwd);

        string _sTip = inp_invite.text.Trim();
        // The invite code is sent only when something was typed.
        if (_sTip.Length > 0)
            Net.Client().saveMyInviter(_sTip);
    }
    public UIInput inp_invite;

    private static System.Collections.Generic.Dictionary<string, int> ed;

    /// <summary>
    /// 随机产生一个名称
    /// </summary>
    private void randomName()
    {
        // The suggested name comes back through handleNetwork as onRandomNameBack and fills the
        // name label.
        Net.Client().randomName();
    }

}
