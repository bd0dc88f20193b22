/*
 * Fills a clan member row with rank, name, role, donated and received counts, points and a
 * rank-movement indicator. The row is yellow for the local player, and a click passes the cell to
 * the stored callback. A null member hides the row and leaves the callback unset.
 */
using UnityEngine;

public class CellClanMembers : UIEventListener
{
    public UILabel orderLab;
    public UILabel updownLab;
    public UILabel nameLab;
    public UILabel djLab;
    public UILabel postLab;
    public UILabel troopMSLab;
    public UILabel troopValLabl;
    public UILabel receivedMSLab;
    public UILabel receivedValLab;
    public UILabel pointLab;

    public UISprite updownSpr;
    public UISprite bgSpr;

    public StAllianceMember clanMenber;

    private CallbackWithParam exceFunWhenClick;

    private string upImgStr = "tops_up";
    private string downImgStr = "tops_down";
    private string bbImgStr = "tops_bubian";
    /// <summary>
    /// Role text kept on the instance and replaced on each initClanMemberView.
    /// </summary>
    private string postStr = string.Empty;


    void OnClick()
    {
        if (exceFunWhenClick != null)
        {
            exceFunWhenClick(this);
        }
    }

    public void initClanMemberView(CallbackWithParam clickFun)
    {
        if (clanMenber == null)
        {
            gameObject.SetActive(false);
            return;
        }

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

        // Rank gets a trailing dot, e.g. 4 becomes "4.".
        orderLab.text = clanMenber.top + ".";
        nameLab.text = clanMenber.userName;
        djLab.text = string.Empty;
        postLab.text = postStr;
        troopMSLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_DONATE_HEADER");
        troopValLabl.text = clanMenber.donate + string.Empty;
        receivedMSLab.text = data.DTexts.getStrByTid("TID_BUTTON_REQUEST_TROOPS");
        receivedValLab.text = clanMenber.receive + string.Empty;
        pointLab.text = clanMenber.point + string.Empty;
        setUpDownView();

        exceFunWhenClick = clickFun;

        if (clanMenber.userId == StorageStruct.my.id)
        {
            bgSpr.color = Color.yellow;
        }
        else
        {
            bgSpr.color = Color.white;
        }
    }


    /// <summary>
    /// Movement is current rank minus previous rank, so negative means the member climbed: previous
    /// 5, now 3 gives -2, an up arrow, a green "2" and icon y 15. Zero shows the unchanged icon at
    /// y 0 with an empty label. A positive value shows a down arrow with a red count.
    /// </summary>
    private void setUpDownView()
    {
        int third = clanMenber.top - clanMenber.previousTop;
        string img = upImgStr;
        string qsStr = string.Empty;
        Vector3 qsV3 = updownSpr.transform.localPosition;
        if (third < 0)
        {
            img = upImgStr;
            qsStr = -third + string.Empty;
            updownLab.color = Color.green;
            qsV3.y = 15;
        }
        else if (third == 0)
        {
            img = bbImgStr;
            qsV3.y = 0;
        }
        else
        {
            qsV3.y = 15;
            img = downImgStr;
            qsStr = third + string.Empty;
            updownLab.color = Color.red;
        }
        updownLab.text = qsStr;
        UIDataUtil.setUIImgAutoScale(updownSpr, img);
        updownSpr.transform.localPosition = qsV3;
    }
}
