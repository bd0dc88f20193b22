/*
 * Shows one alliance in a list with its name, "current / max" members, points and icon, green when
 * it is the player's own alliance; a click passes the cell to the callback from initClanView.
 */
using UnityEngine;

public class CellClan : UIEventListener
{
    public UISprite acIconSpr;
    public UISprite bgSpr;
    public UILabel acNameLab;
    public UILabel numMSLab;
    public UILabel numValLab;
    public UILabel poinLab;

    public StAlliance oneClan;
    private CallbackWithParam exceFunClick;


    void OnClick()
    {
        if (exceFunClick != null)
        {
            exceFunClick(this);
        }
    }


    public void initClanView(CallbackWithParam clickFun)
    {
        // Without alliance data the cell hides itself and keeps no click callback.
        if (oneClan == null)
        {
            gameObject.SetActive(false);
            return;
        }

        acNameLab.text = oneClan.name;
        numMSLab.text = data.DTexts.getStrByTid("TID_CLAN_MEMBERS");
        numValLab.text = oneClan.curMemberNum + " / " + oneClan.maxMemberNum();
        poinLab.text = oneClan.allPoints + string.Empty;

        string img = UIOwnerAC.getClanIconImgStr(oneClan.icon);
        UIDataUtil.setUIImgAutoScale(acIconSpr, img);
        exceFunClick = clickFun;

        if (StorageStruct.my.alliance != null && oneClan.id == StorageStruct.my.alliance.id)
        {
            bgSpr.color = Color.green;
        }
        else
        {
            bgSpr.color = Color.white;
        }
    }
}
