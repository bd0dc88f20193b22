/*
 * Fills one row of a player ranking from an NTopUser: the rank badge, name, cups, an optional
 * clan, and the change since yesterday. Clicks are passed back to the callback stored by init,
 * with the row as the argument.
 */
using UnityEngine;
using CocService;

public class CellTopPlayer : UIEventListener {
	public UILabel labelTopNum,
		labelLvl,
		labelName,
		labelClanName,
		labelCup,
		labelContrast;
	public UISprite spriteTopNum,
					spriteContrast,
					clanIcon;
	
	private CallbackWithParam clickBack;
    public NTopUser topUser;

	public void init(CallbackWithParam cwp, NTopUser topUser)
	{
        this.clickBack = cwp;
        this.topUser = topUser;

        int top = topUser.top;
        labelTopNum.text = top + string.Empty;
		// The level label is always cleared here.
		labelLvl.text = string.Empty;
		labelCup.text = topUser.points+"";
		labelName.text = topUser.name;

		// The clan icon and name show only for an alliance ID above zero, and both are hidden
		// otherwise.
		if(topUser.allianceId > 0)
		{
			labelClanName.text = topUser.allianceName;
			string clanIconStr = UIOwnerAC.getClanIconImgStr(topUser.icon);
			clanIcon.spriteName = clanIconStr;
			NGUITools.SetActive(clanIcon.gameObject, true);
			NGUITools.SetActive(labelClanName.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(clanIcon.gameObject, false);
			NGUITools.SetActive(labelClanName.gameObject, false);
		}

		// Ranks 1 to 3 get their own badge, and every other rank, including 0, uses "tops_top_04".
		if(top > 0 && top < 4)
		{
			spriteTopNum.spriteName = "tops_top_0"+top;
			NGUITools.SetActive(spriteTopNum.gameObject, true);
		}
		else
		{
			spriteTopNum.spriteName = "tops_top_04";
			NGUITools.SetActive(spriteTopNum.gameObject, true);
		}
		
		// The difference is today's rank minus yesterday's. For example, 7 minus 9 gives -2, shown
		// as a green "2" with the up sprite. Zero hides the number and moves the sprite's parent
		// to y 0.
		int con = top - topUser.yesterdayTop;
        labelContrast.text = Mathf.Abs(con) + string.Empty;
		if(con > 0)
		{
			spriteContrast.spriteName = "tops_down";
			labelContrast.color = Color.red;
		}
		
		if(con < 0)
		{
			spriteContrast.spriteName = "tops_up";
			labelContrast.color = Color.green;
		}
		
		if(con == 0)
		{
			spriteContrast.spriteName = "tops_bubian";
			Vector3 temp = spriteContrast.transform.parent.localPosition;
			temp.y = 0;
			spriteContrast.transform.parent.localPosition = temp;
			NGUITools.SetActive(labelContrast.gameObject, false);
		}
	}
	
	void OnClick()
	{
        if (clickBack != null)
        {
            clickBack(this);
        }
	}
}
