/*
 * Fills a contribution ranking row from clanMenber with the rank number and badge, name, role and
 * contribution value. The row is yellow for the local player and white otherwise. A null member
 * hides the row, and clicks do nothing.
 */
using UnityEngine;

public class CellClanDevote : UIEventListener
{
    public UILabel topLab;
    public UILabel nameLab;
    public UILabel postLab;
    public UILabel devoteMSLab;
    public UILabel devoteValLab;

    public UISprite topSpr;
    public UISprite bgSpr;

    public StAllianceMember clanMenber;

    /// <summary>
    /// Badge sprites for rank 1, rank 2, rank 3 and every rank after.
    /// </summary>
    private string top_bg_01 = "tops_top_01";
    private string top_bg_02 = "tops_top_02";
    private string top_bg_03 = "tops_top_03";
    private string top_bg_04 = "tops_top_04";


    void OnClick()
    {

    }

    public void initCellClanDevoteView(int top)
    {
        if (clanMenber != null)
        {
            topLab.text = top + string.Empty;

            string img = top_bg_04;
            // Rank 0 shares the first badge with rank 1; e.g. rank 2 gets the second badge and
            // rank 7 the fourth.
            switch (top)
            {
                case 0:
                case 1:
                    img = top_bg_01;
                    break;
                case 2:
                    img = top_bg_02;
                    break;
                case 3:
                    img = top_bg_03;
                    break;
                default:
                    img = top_bg_04;
                    break;
            }
            this.topSpr.spriteName = img;

            nameLab.text = clanMenber.userName;
            string postStr = string.Empty;
            // Post 1 is admin, 2 is leader, any other value is member.
            switch (clanMenber.post)
            {
                case 1:
                    postStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_ADMIN");
                    break;
                case 2:
                    postStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_LEADER");
                    break;
                default:
                    postStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_MEMBER");
                    break;
            }
            postLab.text = postStr;
            devoteMSLab.text = data.DTexts.getStrByTid("TID_gerengongxian");
            devoteValLab.text = clanMenber.devote + string.Empty;

            if (clanMenber.userId == StorageStruct.my.id)
            {
                bgSpr.color = Color.yellow;
            }
            else
            {
                bgSpr.color = Color.white;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
