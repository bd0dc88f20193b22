/*
 * Fills one row of a money ranking: the rank badge, the player, an optional clan, and the Gold and
 * Elixir reward for that rank. getTopRewardMap finds the rank's entry in the current money
 * activity's list, and getOneRewardMap picks the Gold and Elixir entries out of it. A null row
 * hides the whole cell.
 */
using UnityEngine;
using System.Collections;
using CocService;

public class CellTopMoney : UIEventListener {
	public GameObject clanWrapObj,
						rewardObj;
	public UILabel topLab,
		pnameLab,
		cnameLab,
		rewardMSLab,
		rewardGoldLab,
		rewardElixirLab;
	
	public UISprite clanIconSpr,
	topBgSpr;
	
	public void initCellTopMoneyView(NTopOrderUser moneyTop)
	{
		// Both groups start hidden and are shown again only when the data supports them.
		clanWrapObj.SetActive(false);
		rewardObj.SetActive(false);
		if(moneyTop != null)
		{
			string topImgName = "tops_top_0";
			// Ranks below 4, 0 included, append their own number, so rank 2 gives "tops_top_02".
			// Rank 4 and above all give "tops_top_04".
			if(moneyTop.top < 4)
			{
				topImgName += moneyTop.top;
			}
			else
			{
				topImgName += 4;
			}
			topBgSpr.spriteName = topImgName;
			topLab.text = moneyTop.top+"";
			pnameLab.text = moneyTop.name;
			// An alliance ID above zero counts as having a clan. Only then are the clan name and
			// icon filled.
			bool isHasClan = (moneyTop.allianceId > 0)? true : false;
			if(isHasClan)
			{
				cnameLab.text = moneyTop.allianceName;
				string clanIconImgNoStr = UIOwnerAC.getClanIconImgStr(moneyTop.icon);
			
				UIDataUtil.setUIImgAutoScale(clanIconSpr, clanIconImgNoStr, 0, 0);
			}

			clanWrapObj.SetActive(isHasClan);

			Hashtable oneTopMap = getTopRewardMap(moneyTop.top);
			bool isShowReward = (oneTopMap == null)? false :  true;
			
			if(isShowReward)
			{
				// A found rank entry is expected to list both types, because a missing type leaves
				// a null table that is then indexed.
				Hashtable goldRewardTab = getOneRewardMap(oneTopMap, "Gold");
				Hashtable elixirRewardTab = getOneRewardMap(oneTopMap, "Elixir");
				rewardMSLab.text = data.DTexts.getStrByTid("TID_MISSION_REWARD");
				rewardGoldLab.text = goldRewardTab["count"].ToString();
				rewardElixirLab.text = elixirRewardTab["count"].ToString();
			}
			rewardObj.SetActive(isShowReward);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
	
	Hashtable getTopRewardMap(int index_top)
	{
		Hashtable oneTopMap = null;
		StActivity currStac = StorageStruct.my.getTopMoneyActivity();
		// Rewards are looked up only when the activity exists and its HD type is 17. Otherwise the
		// result is null and the reward group stays hidden.
		if(currStac != null && currStac.getHD().Type == 17)
		{
			ArrayList localList = currStac.getLocalListByHDCont();
			// Any exception here, such as a non-numeric "top", is caught with no action. Since a
			// match breaks out at once, the result is then still null.
			try
			{
			for(int i = 0; i < localList.Count; i++)
			{
				Hashtable tempMap = (Hashtable)localList[i];
				string index = tempMap["top"].ToString();
				int t_top = int.Parse(index);
				if(t_top == index_top)
				{
					oneTopMap = tempMap;
					break;
				}
			}
			}
			catch(System.Exception)
			{
				
			}
		}
		return oneTopMap;
	}
	
	Hashtable getOneRewardMap(Hashtable oneTopMap, string resType)
	{
		Hashtable tempTab = null;
		if(oneTopMap != null)
		{
			// Returns the first entry in "list" whose "type" text equals resType, or null if there
			// is none.
			ArrayList list = (ArrayList)oneTopMap["list"];
			for(int i = 0; i < list.Count; i++)
			{
				Hashtable rewardTab = (Hashtable)list[i];
				string curResType = rewardTab["type"].ToString();
				if(curResType == resType)
				{
					tempTab = rewardTab;
					break;
				}
			}
		}
		return tempTab;
	}
}
