/*
 * Shows the result panel after an attack, built from StorageStruct.attLoot. isFightPVE and
 * isHeroJoinFight must be set before initSelfView runs, because both flags are read there. Success
 * means at least one star was earned, but a PvE fight against the player's own ID counts as a
 * caravan fight and inverts it. A caravan fight shows only a result line. Other fights fill the
 * loot labels, the stars and a grid of used troops. The result sound plays once per run of the
 * program, guarded by a static flag.
 */
using UnityEngine;
using System.Collections;
using CocService;

public class UIPAttackEnd : UIPBase {
	public GameObject starsObj;
	public UILabel topMs,
		topPer,
		topEndTit,
		boxGetTit,
		boxGet1,
		boxGet2,
        boxGet3,
		lostMS,
		btnTxt,
        boxGetMedal,
        lostCarResLab;
	public GameObject prefableLostArmy;
	public GameObject gridWrap;
	public GameObject pointObj;
	public GameObject btnGoHomeObj;
    public GameObject medalObj;
	public UISprite topResultSpr;
	
	public GameObject lostWrapObj,
	attGetWrapObj,
	caravanWrapObj;
	
	bool _isFightPVE = false;
    bool _isHeroJoinFight = false;
	public bool isFightPVE 
	{
		set {
			_isFightPVE = value;
		}
		get {
			return _isFightPVE;
		}
	}

    public bool isHeroJoinFight
    {
        set
        {
            _isHeroJoinFight = value;
        }
        get
        {
            return _isHeroJoinFight;
        }
    }


	/// <summary>
	/// Set to true after the sound plays. Nothing in this class sets it back to false.
	/// </summary>
	public static bool isPlayedSound = false;
	string winStr = "fubeng_shengli",
	defStr = "fubeng_shibai",
	winEnStr = "fubeng_WIN",
	lostStr = "fubeng_LOSE";
	
	public UIPAttackEnd() :base(){
		self = this;
	}
	
	public static UIPAttackEnd self = null;
	
	public override bool isAddBoxCollider ()
	{
		return false;
	}
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView();
		topMs.text = data.DTexts.getStrByTid("TID_TOTAL_DAMAGE");
		topPer.text = StorageStruct.attLoot.attRate + "%";
		
		
        // A caravan fight is a PvE fight whose target has the player's own ID.
        bool isfightCaravan = this.isFightPVE && StorageStruct.targert != null && StorageStruct.targert.id == StorageStruct.my.id;

        string lostCarResultStr = string.Empty;
		bool isSuccess = (StorageStruct.attLoot.attStarNum > 0) ? true : false;
        if (isfightCaravan)
        {
            // For a caravan fight, any star earned counts as failure and zero stars as success.
            isSuccess = !isSuccess;
            lostCarResLab.color = Color.yellow;
            lostCarResultStr = data.DTexts.getStrByTid("TID_shangduizhandoushengli");
        }

		string playSoundName = "winwinwin";
		if(!isSuccess)
		{
			// The negation is written back into attLoot, so every run of initSelfView with a
			// failed result flips the stored sign. The points label below shows this value.
			StorageStruct.attLoot.attPoint = -StorageStruct.attLoot.attPoint;
			playSoundName = "battle_lost_02";
            if (isfightCaravan)
            {
                lostCarResLab.color = Color.red;
                lostCarResultStr = data.DTexts.getStrByTid("TID_shangduizhandoushibai");
            }
        }

		string imgName = winStr;
		// Simplified Chinese uses one sprite pair, and every other language uses the English pair.
		switch(StorageStruct.my.language) 
		{ 
		case (int)LanValue.zhCN: 
			{
				imgName = (isSuccess)? winStr : defStr;
			}; break;
		default:
			{
				imgName = (isSuccess)? winEnStr : lostStr;
			}; break;
		}
		topResultSpr.spriteName = imgName;
		
		btnTxt.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
		setGetStars();
		
		lostWrapObj.SetActive(!isfightCaravan);
		attGetWrapObj.SetActive(!isfightCaravan);
		caravanWrapObj.SetActive(isfightCaravan);
		
        if (isfightCaravan)
        {
            lostCarResLab.text = lostCarResultStr;
            // Returning here also skips the sound at the end.
            return;
        }
        else
        {
            boxGetTit.text = data.DTexts.getStrByTid("TID_WHAT_YOU_GOT");
            boxGet1.text = StorageStruct.attLoot.attGetGold + string.Empty;
            boxGet2.text = StorageStruct.attLoot.attGetElixir + string.Empty;
            boxGet3.text = StorageStruct.attLoot.attPoint + string.Empty;

            string medalStr = "0";
            // Medals are shown only when a hero joined, and "0" is shown otherwise.
            if (isHeroJoinFight)
            {
                medalStr = StorageStruct.attLoot.attMedal+"";
            }
            boxGetMedal.text = medalStr;

            // Points and medals are hidden for PvE fights.
            pointObj.SetActive(!isFightPVE);
            medalObj.SetActive(!isFightPVE);

            lostMS.text = data.DTexts.getStrByTid("TID_TROOPS_USED");
            UIGrid gridCont = gridWrap.GetComponent<UIGrid>();
            // Lost armies come first, then an optional clan-troop cell, then the cells from
            // getNoneLstBy. childLen holds the current cell count, so each appended block starts
            // after the one before it.
            resetList(gridCont, prefableLostArmy, StorageStruct.attLoot.lostKindArmys, typeof(CellLostArmys), lostArmyView);
            int childLen = StorageStruct.attLoot.lostKindArmys.Count;

            if (StorageStruct.attLoot.isHasClan && StorageStruct.attLoot.isUsedClan)
            {
                appendList(gridCont, prefableLostArmy, UIDataUtil.getNoneLstBy(1, 0), typeof(CellLostArmys), childLen, lostClanChaView);
                childLen++;
            }
            ArrayList temList = UIDataUtil.getNoneLstBy(StorageStruct.attLoot.allArmySpellKind, childLen);
            appendList(gridCont, prefableLostArmy, temList, typeof(CellLostArmys), childLen, noneArmySpellView);
            UIPGuide.self.setNextArrow();
        }

		if(!isPlayedSound)
		{
			Utl.playBackSound(playSoundName, false);
			isPlayedSound = true;
		}		
	}
	
	public override void operateWhenCloseView ()
	{
		base.operateWhenCloseView ();
		// Closing this panel also closes the attack target panel.
		UIPAttackTarget.self.clickCloseView();
	}
	
	void clickOverAttackBtn()
	{
		// The panel closes only when the callback passed to goToSelfView runs.
		UIDataUtil.goToSelfView(preOpenCloud, true);
	}
	
	void preOpenCloud()
	{
		self.clickCloseView();
	}
	
	void lostArmyView(GameObject obj, object o)
	{
		CellLostArmys clacCom = obj.GetComponent<CellLostArmys>();
		clacCom.uade.StAttA = (StAttackArmy)o;
		// The cell modes are 0 for a lost army, 2 for the clan-troop cell and 1 for the other
		// appended cells.
		clacCom.initView(0);
	}
	
	void lostClanChaView(GameObject obj, object o)
	{
		CellLostArmys clacCom = obj.GetComponent<CellLostArmys>();
		clacCom.initView(2);
	}
	
	void noneArmySpellView(GameObject obj, object o)
	{
		CellLostArmys clacCom = obj.GetComponent<CellLostArmys>();
		clacCom.initView(1);
	}

	void setGetStars()
	{
		int count = starsObj.transform.GetChildCount();
        // The middle star, at index 1, is larger (130x125) than the others (81x78). Each star is
        // first set dark and then lit when its index is below attStarNum, so 2 stars light indices
        // 0 and 1.
        int w = 81;
        int h = 78;
		for(int i=0; i<count; i++)
		{
			Transform childTF = starsObj.transform.GetChild(i);
			UISprite icCom = childTF.GetComponent<UISprite>();

            w = 81;
            h = 78;
            if (i == 1)
            {
                w = 130;
                h = 125;
            }

            UIDataUtil.setUIImgAutoScale(icCom, "fubeng_jiangying_03", w, h);
			if(i < StorageStruct.attLoot.attStarNum)
			{
                UIDataUtil.setUIImgAutoScale(icCom, "fubeng_jiangying_04", w, h);
			}
		}
	}
}
