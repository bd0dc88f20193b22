/*
 * Runs the random skill roll for the hero held in uade. initSelfView shows the roll cost, which is
 * zero while the hero has free rolls, loads the roll list once, and builds or resets four
 * scrolling cells. A click checks diamonds, sets the cells running and sends the roll. The
 * onRefreshHeroSkill reply charges the cost and builds curNewSkill. It stops the cells on the
 * rolled skill after 1.3 s and gives the skill straight to a hero with no second skill. On close
 * the candidate is passed back to UIPHeroAlert.
 */
using System;
using System.Collections;
using Database;
using UnityEngine;

public class UIPHeroSkillRandom : UIPBase 
{
    public static UIPHeroSkillRandom self;

	public UILabel titleLab;
	public UILabel skillNameLab;
	public UILabel skillMSLab;
	public UILabel btnCostLab;

	public GameObject prefableSkill;
	public GameObject skillWrapObj;
	public GameObject btnCostObj;
	public UISprite cost_spr;

	private StHeroSkill _curNewSkill;
	/// <summary>
	/// Position of the rolled skill in skillDataList, or -1 if it is absent; in mode 3 the cells
	/// stop on it.
	/// </summary>
	private int skillRandomIndex;
	private int skillLength;
	/// <summary>
	/// Loaded on the first initSelfView and kept for later openings.
	/// </summary>
	private ArrayList skillDataList;

	public UIPHeroSkillRandom()
	{
		self = this;
	}

	//返回服务器发送的数据参数,“接口名字，返回成功与否，返回参数”
    public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
    {
        base.handleNetwork(netData);
		switch (netData.interfaceName)
        {
			case "onRefreshHeroSkill":
                UIPRequestLoading.self.closeRLoadView();
                if (netData.succ >= 0)
                {
					int skillID = (int)netData.obj;
					int costDia = uade.costDiaForGetNewSkill();
					// The hero's free rolls come first and make the roll cost nothing; the global
					// free count is decremented only when the hero has none left.
					if (uade.stHero.freeCount > 0)
                    {
						costDia = 0;                        
                        uade.stHero.freeCount--;
					}
					else if (StorageStruct.my.freeSkillCount > 0)
                    {
                        StorageStruct.my.freeSkillCount--;
					}
					UIDataUtil.changeResAndResetAllocation("Diamonds", -costDia);
					
					Database.HeroSkill hSkill = data.DHeroSkills.getById(skillID);
					if(hSkill != null)
					{
						curNewSkill = new StHeroSkill();
						curNewSkill.lvl = hSkill.LV;
						curNewSkill.gid = hSkill.GID;
						curNewSkill.id = skillID;

						skillRandomIndex = skillDataList.IndexOf(hSkill);
						// A hero without a second skill takes the roll at once, and the replace
						// request is sent; the local value is set before any reply arrives.
						if (uade.stHero.skill2 == null)
                        {
							uade.stHero.skill2 = curNewSkill;
							//已经改变了本地数据，如果发送失败，再次进入时本地通过服务器数据返回更新
							uade.sendRequestReplaceNewSkill(curNewSkill);

                        }
						
                        // The cost button hides so no new roll starts while the cells settle; 1.3
                        // s later refreshSkillImgView stops them.
                        btnCostObj.SetActive(false);
                        Invoke("refreshSkillImgView", 1.3f);
                    }
                }
                break;


			case "onUpdateHeroSkill":
				UIPRequestLoading.self.closeRLoadView();
				//不用刷新，重新获取本地数据刷新
				uade.exceFunRefreshHeroData();

				clickCloseView();
				UIPHero.self.initSelfView();
                break;
        }
    }


	//界面关闭时操作
    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
		CancelInvoke();
		
		// Passes the candidate, possibly null, back to UIPHeroAlert, which ignores it while
		// hidden.
		UIPHeroAlert.self.refreshNewSkillView(curNewSkill);
    }    
	public StHeroSkill curNewSkill
	{
		set{_curNewSkill = value;}
		get{return _curNewSkill;}
	}


    //初始化界面
    public override void initSelfView()
    {        
        base.initSelfView();

		titleLab.text = data.DTexts.getStrByTid("TID_huodejineng");
		// Same cost rule as the click handler; a zero cost shows the TID_mianfei text and hides
		// the diamond icon.
		int costDia = uade.costDiaForGetNewSkill();
		if (uade.stHero.freeCount > 0)
        {
			costDia = 0;
		}
		btnCostLab.text = costDia > 0 ? costDia + string.Empty : data.DTexts.getStrByTid("TID_mianfei");
		
		skillLength = 0;
		if (skillDataList == null)
		{
            skillDataList = data.DRenovates.getRandHeroSkillList();
        }
		skillLength = skillDataList.Count;
        initSkillRandomListView();
		
		//控制显示
		cost_spr.gameObject.SetActive(costDia > 0);
		btnCostObj.SetActive(true);
    }

	private void resetSRListView()
	{
		//技能3个以下的数据停止滑动功能
		if (skillLength > 3)
		{
			// Reopening with four cells puts them back at x -145, 0, 145 and 290 and renumbers the
			// rest after the first. If "00000" holds index 7, the others get 8, 9 and 10. This
			// relies on "00000" being visited first; until then sIndex is -1 and indexes stay as
			// they are.
			int skillCount = skillWrapObj.transform.childCount;
			int sIndex = -1;
			if (skillCount == 4)
			{
				for (int i = 0; i < 4; i++)
				{
					Transform child = skillWrapObj.transform.GetChild(i);
					CellHeroSkillRandom nCell = child.GetComponent<CellHeroSkillRandom>();
                    Vector3 pos = Vector3.zero;
                    switch (child.name)
                    {
                        case "00000":
                            sIndex = nCell.skillIndex;
                            pos.x = -145;
                            break;
                        case "00001":
                            if (sIndex != -1)
                                nCell.skillIndex = sIndex + 1;
                            pos.x = 0;
                            break;
                        case "00002":
                            if (sIndex != -1)
                                nCell.skillIndex = sIndex + 2;
                            pos.x = 145;
                            break;
                        case "00003":
                            if (sIndex != -1)
                                nCell.skillIndex = sIndex + 3;
                            pos.x = 290;
                            break;
					}
					child.localPosition = pos;                 
				}
			}
		}
		
		//定义开始跳动，刷新数据
		resetSkillRandomInvoke();
	}

    private void initSkillRandomListView()
    {
        //技能3个以下的数据停止滑动功能
		if (skillLength > 3)
		{
			// With three or fewer skills no cells are made. Cells are built only when the wrap is
			// empty, and later openings reuse them through resetSRListView.
			int skillCount = skillWrapObj.transform.childCount;
			if (skillCount == 0)
            {
				for (int i = 0; i < 4; i++)
				{
                    GameObject nCellObj = NGUITools.AddChild(skillWrapObj, prefableSkill);
                    Vector3 pos = Vector3.zero;
                    // For i = 0..3 this gives x -145, 0, 145 and 290. The cell at 0 (i = 1) fills
                    // the name and description first, and each cell is named by its index for
                    // resetSRListView.
                    pos.x = (i - 1) * 145;
                    nCellObj.transform.localPosition = pos;                    
                    CellHeroSkillRandom nCell = nCellObj.GetComponent<CellHeroSkillRandom>();
					nCell.initCellView(i, skillDataList, new CallbackWithParam(refreshSkillNameMSView));
					if(pos.x == 0)
					{
						refreshSkillNameMSView(nCell);
					}
                    string strIndex = Toolkit.NumEx.nStrForLen(i, 5);
                    nCellObj.name = strIndex;
				}
            }
            else
            {
				resetSRListView();
            }
		}
    }	

    /// <summary>
    /// Applies one mode to every cell: 1 pauses, 2 runs, 3 stops on skillRandomIndex, and any other
    /// value cancels the cell's Invoke calls.
    /// </summary>
    private void resetSkillRandomInvoke(int inovkeType = 1)
    {
        int skillCount = skillWrapObj.transform.childCount;
        for (int i = 0; i < skillCount; i++)
        {
            Transform child = skillWrapObj.transform.GetChild(i);
            CellHeroSkillRandom nCell = child.GetComponent<CellHeroSkillRandom>();
            switch(inovkeType)
            {
                case 1:
                    nCell.initCellScollPauseState();
                    break;
                case 2:
                    nCell.initCellScrollRunState();
                    break;
                case 3:
                    nCell.initStopOneCellView(skillRandomIndex);
                    break;
                default:
                    nCell.CancelInvoke();
                    break;
            }
        }
    }

	//刷新技能名称、描述
	private void refreshSkillNameMSView(object o)
	{
		//要求是描述随班容刷动，技能随时在变，所以用这种方式
		CellHeroSkillRandom hsr = (CellHeroSkillRandom)o;
		// Cells call this through the callback given in initCellView, so the name and description
		// follow the skill the cell shows; o must be a CellHeroSkillRandom.
		Database.HeroSkill dsd = hsr.curDHeroSkill;
        skillMSLab.text = data.DTexts.getStrByTid(dsd.InfoTID);

		skillNameLab.text = data.DTexts.getStrByTid(dsd.TID);
	}

	//刷新显示技能框
	private void refreshSkillImgView()
	{
        // Stops the cells on the rolled skill. Whenever the hero has a second skill, new or
        // already held, the panel closes 2 s later, and the close is scheduled only once.
        resetSkillRandomInvoke(3);
		if(uade.stHero.skill2 != null)
		{
			bool invoked = IsInvoking("closeViewInvoke");
			if(!invoked)
			{
				Invoke("closeViewInvoke", 2f);
			}
		}
	}

	private void closeViewInvoke()
	{
		clickCloseView();
	}
	
	private void clickBtnToRandom()
	{
		// No new roll starts while a close is pending.
		bool invoked = IsInvoking("closeViewInvoke");
		if(invoked)
		{
			return;
		}

		int costDia = uade.costDiaForGetNewSkill();
		if (uade.stHero.freeCount > 0)
        {
			costDia = 0;
        }

		// Without enough diamonds the buy dialog opens instead; a negative cost sends nothing.
		bool result = UIDataUtil.isEnoughResourse("Diamonds", costDia);
        if (result)
        {            
            if(costDia >= 0)
            {
				sureRefreshNewSkill(null);
            }
        }
        else
			UIDataUtil.costMoneyBuyDiaAlertView(null, new CallbackWithParam(sureGoToShop));
    }

	private void sureRefreshNewSkill(object o)
	{
		// Cells start running before the request so they keep scrolling until the reply stops
		// them.
		resetSkillRandomInvoke(2);
		uade.sendRequestRefreshNewSkill();
	}

    private void sureGoToShop(object o)
    {
		// Closes this panel, UIPHeroAlert and UIPHero in turn.
		isReShowMainBot = false;
        clickCloseView();
		UIPHeroAlert.self.isReShowMainBot = false;
        UIPHeroAlert.self.clickCloseView();
		UIPHero.self.isReShowMainBot = false;
        UIPHero.self.clickCloseView();
    }
}
