/*
 * Runs the attack menu. The left side offers multiplayer search by gold, by diamonds or by medals,
 * and the right side lists the single-player NPC stages. Searches check the balance, ask for
 * confirmation when a shield is up, deduct the cost locally and open the fight view. rightView
 * binds each stage cell in pveBtnBoxObj to an NPC in order. changePVEChooseView keeps at most one
 * cell chosen, tracked in choosedCSP.
 */
using UnityEngine;
using System.Collections;
using CocService;

public class UIPAttackMap : UIPBase {
	public static UIPAttackMap self;
	public UILabel ltLab1,
		ltLab2,
		ltLab3,
		ltPoint,
		ltNmBtnLab,
		ltNmBtnCostVal,
		ltSpBtnLab,
		ltSpBtnCostVal,
        ltMedalBtnLab,
        ltMedalCostVal,
		rtLab1,
		rtLab2,
		rtLab3;
	public GameObject spBtnObj,
	pveBtnBoxObj;

    /// <summary>
    /// The chosen NPC cell, or null. getPVEAttactObject reads its attack button.
    /// </summary>
    CellSiglePlayer choosedCSP;

    public UIPAttackMap():base(){
		self = this;
	}
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView();
		leftView();
		rightView();
		UIPGuide.self.setNextArrow();
	}
	
	void leftView()
	{
		ltLab1.text = data.DTexts.getStrByTid("TID_MULTIPLAYER_POINTS");
		ltPoint.text = StorageStruct.my.points+"";
		ltLab2.text = data.DTexts.getStrByTid("TID_MULTIPLAYER");
		ltLab3.text = data.DTexts.getStrByTid("TID_MULTIPLAYER_COST");
		ltNmBtnLab.text = data.DTexts.getStrByTid("TID_PVP_BUTTON");
		ltNmBtnCostVal.text = UIDataUtil.getMatchCost()+"";
		if(UIDataUtil.isCanSpecialMatch())
		{
			ltSpBtnLab.text = data.DTexts.getStrByTid("TID_PVP_BUTTON_senior");
			ltSpBtnCostVal.text = UIDataUtil.getSpecialMatchCost()+"";
			spBtnObj.SetActive(true);
		}
		else
		{
			spBtnObj.SetActive(false);
		}

        ltMedalBtnLab.text = data.DTexts.getStrByTid("TID_zhidinggongji");
        // The medal cost is global value 125, the same value clickLtMedalBtn checks against.
        ltMedalCostVal.text = string.Empty + UIDataUtil.getGlobalNumValById(125);
	}
	
	void clickLtNormalBtn()
	{
		GLVar.isSpecialSearchPlayer = false;
		
		int needCost = UIDataUtil.getMatchCost();
		int leftGold = StorageStruct.my.gold-needCost;
		// An exact balance is accepted: leftGold can be 0.
		if(leftGold >= 0)
		{
			//when has shield, alert the player whether can search next enemy with the shield
			if(StorageStruct.my.shield > 0)
			{
				// With a shield up, the search runs only if the player confirms the alert.
				UIPAlert.self.initView("TID_POPUP_SHIELD_REMOVAL_TITLE", "TID_POPUP_SHIELD_REMOVAL", exceFunToSearchPlayer, null, 0);
			}
			else
			{
				exceFunToSearchPlayer();
			}
		}
		else
		{
			UIDataUtil.noteNotEnoughGold();
		}
	}
	
	void exceFunToSearchPlayer(object o = null)
	{
		int needCost = UIDataUtil.getMatchCost();
		int leftGold = StorageStruct.my.gold-needCost;
		// The cost is read again and taken off locally before the fight view opens. For example,
		// 1000 gold at a cost of 250 leaves 750.
		StorageStruct.my.gold = leftGold;
		UIDataUtil.goToFightView(true);
	}
	
	void clickLtSpecialBtn()
	{
		UIPAlert.self.initView(string.Empty, "TID_zuanshishouditishi", sureExceWhenSpecial, null, 0);
	}
	
	void sureExceWhenSpecial(object o = null)
	{
		// The special flag is set before the diamond check, so it stays true even when diamonds
		// are short.
		GLVar.isSpecialSearchPlayer = true;
		
		int needCost = UIDataUtil.getSpecialMatchCost();
		int leftDiamond = StorageStruct.my.diamond-needCost;		
		if(leftDiamond >= 0)
		{
			//when has shield, alert the player whether can search next enemy with the shield
			if(StorageStruct.my.shield > 0)
			{
				UIPAlert.self.initView("TID_POPUP_SHIELD_REMOVAL_TITLE", "TID_POPUP_SHIELD_REMOVAL", exceFunToSpecialSearchPlayer, null, 0);
			}
			else
			{
				exceFunToSpecialSearchPlayer();
			}
		}
		else
		{
			// When diamonds are short, a buy-diamonds alert opens instead.
			UIDataUtil.costMoneyBuyDiaAlertView(this.uide);
		}
	}
	
	void exceFunToSpecialSearchPlayer(object o = null)
	{
		int needCost = UIDataUtil.getSpecialMatchCost();
		int leftDiamond = StorageStruct.my.diamond-needCost;
		StorageStruct.my.diamond = leftDiamond;

		UIDataUtil.goToFightView(true);
	}
	
	void clickGoPepTops()
	{
		UIPMyAnchor.self.clickTops();
	}

    void clickLtMedalBtn()
    {
        bool isCanBtn = true;

        int needScore = UIDataUtil.getGlobalNumValById(125);

        // The cost must be positive and the player's medals at least equal to it.
        isCanBtn = (needScore > 0 && StorageStruct.my.medal >= needScore) ? true : false;

        if (isCanBtn)
        {
            UIPAlert.self.viewType = UIPAlert.AlertViewType.AssignSearchArmy;
            // The alert's AssignSearchArmy view later calls sureSearchArmy with a string army ID.
            UIPAlert.self.initView(string.Empty, string.Empty, sureSearchArmy, null, (CallbackWithParam)null, null, 0);
        }
        else
        {
            UIDataUtil.noticeInfo("TID_xundixunzhangbuzu", Color.red);
        }
    }

    void sureSearchArmy(object o)
    {
        string armyId = (string)o;
        UIDataUtil.goToFightView(false, armyId);
    }
	
	void rightView()
	{
		rtLab1.text = data.DTexts.getStrByTid("TID_STARS_TOTAL");
		rtLab3.text = data.DTexts.getStrByTid("TID_SINGLEPLAYER");
        
        ArrayList npcLst = data.DNpcs.getAll();
        int len = npcLst.Count;
		
        // Each NPC can give at most 3 stars, so 10 NPCs give 30.
        int maybeStarNum = (len) * 3;
		int startNum = 0;
        
        choosedCSP = null;
		foreach(NNpc mynpc in StorageStruct.my.npcs)
		{
			startNum += mynpc.star;
		}
		rtLab2.text = startNum+"/"+maybeStarNum;
		
        int lockOrOpen = 0;
		// pveBtnBoxObj must have at least as many children as there are NPCs, and child i shows
		// NPC i.
		for(int i=0; i<len; i++)
		{
			lockOrOpen = 0;
			Transform tf = pveBtnBoxObj.transform.GetChild(i);
            CellSiglePlayer csp = tf.GetComponent<CellSiglePlayer>();
			csp.localNpc = (Database.Npc)npcLst[i];
            csp.myNpc = StorageStruct.my.getMyNPCById(csp.localNpc.ID);
            if (csp.myNpc != null)
			{
                lockOrOpen = 1;
			}
            // The last NPC fought is marked chosen with type 2, even if the player has no record
            // for it.
            if (StorageStruct.my.lastNpc == csp.localNpc.ID)
            {
                lockOrOpen = 2;
                csp.isChoosed = true;
                choosedCSP = csp;
            }
            csp.initView(lockOrOpen, changePVEChooseView);
		}
	}

    /// <summary>
    /// For example, with A chosen, clicking B chooses B, unchooses A and stores B. Clicking B again
    /// unchooses it and stores null.
    /// </summary>
    void changePVEChooseView(object o)
    {
        CellSiglePlayer csp = (CellSiglePlayer)o;
        csp.changeChooseState();
        if (choosedCSP != null && choosedCSP != csp)
        {
            choosedCSP.changeChooseState();
        }
        if (csp.isChoosed)
        {
            choosedCSP = csp;
        }
        else
        {
            choosedCSP = null;
        }
    }

    public GameObject getPVEAttactObject()
    {
        GameObject attActObj = null;
        // Returns null when no stage is chosen.
        if (choosedCSP != null)
        {
            attActObj = choosedCSP.attackBtnObj;
        }

        return attActObj;
    }
}
