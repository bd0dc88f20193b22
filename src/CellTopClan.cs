/*
 * Fills one row of a clan ranking from an NTopAlliance and passes clicks back as the row itself.
 * init must run before any click, because OnClick reads the callback it stores.
 */
using UnityEngine;
using CocService;

public class CellTopClan : UIEventListener {
    public UILabel labelTopNum,
		labelName,
        labelClanNum,
		labelCupNum,
		labelContrast;
	public UISprite spriteContrast,
		spriteTop,
        clanIcon;

    private CallbackWithParam clickBack;
    public NTopAlliance topCan;

	public void init(CallbackWithParam cwp, NTopAlliance topCan)
	{
        this.clickBack = cwp;
        this.topCan = topCan;

        int top = topCan.top;
        labelTopNum.text = top + string.Empty;
        labelName.text = topCan.name;
        labelCupNum.text = topCan.points + string.Empty;
		string clanIconStr = UIOwnerAC.getClanIconImgStr(topCan.icon);
		clanIcon.spriteName = clanIconStr;
        labelClanNum.text = data.DTexts.getStrByTid("TID_CLAN_MEMBERS") + topCan.members+" / "+topCan.maxMembers;

		// Ranks 1 to 3 get their own badge, for example "tops_top_02". Every other rank, including
		// 0, uses the shared "tops_top_04".
		if(top > 0 && top < 4)
		{
			spriteTop.spriteName = "tops_top_0"+top;
			NGUITools.SetActive(spriteTop.gameObject, true);
		}
		else
		{
			spriteTop.spriteName = "tops_top_04";
			NGUITools.SetActive(spriteTop.gameObject, true);
		}
		
		// A positive difference means the rank number grew, so the clan moved down. For example,
		// rank 5 today and 3 yesterday gives 2, shown as a red "2" with the down sprite. A
		// negative difference shows green with the up sprite.
		int con = top - topCan.yesterdayTop;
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
		
		// When there is no change, the neutral sprite's parent is moved to y 0 and the number
		// label is hidden. The other branches do not restore that position.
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
