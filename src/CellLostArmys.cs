/*
 * Shows one lost or used attack entry with its level pips and count, or a clan icon, or a blank
 * cell, chosen by the type given to initView. setCellView first toggles the content and picks one
 * of two backgrounds; the content is then filled from uade.StAttA by data type. Army and spell
 * entries show level and count, while a hero entry shows only a larger image with no count.
 */
using UnityEngine;

public class CellLostArmys : UIEventListener
{
    public GameObject contObj;
    public GameObject lvlObj;
    public UISlicedSprite bgSSpr;
    public UISprite armySpr;
    public UILabel lostVal;

    string bg_1 = "fubeng_dimianhui_001",
        bg_2 = "fubeng_dimianbai_001";

    public UIArmsDataEntity uade = new UIArmsDataEntity();

    /// <summary>
    /// Activates child pips 0 to lvl-1 when lvl is above 1 and hides the rest, then shows the
    /// container; lvl 2 with 4 children shows children 0 and 1.
    /// </summary>
    void setLvlByLvl(int lvl)
    {
        int cnt = lvlObj.transform.GetChildCount();
        for (int i = 0; i < cnt; i++)
        {
            Transform ct = lvlObj.transform.GetChild(i);
            if (lvl > 1 && i < lvl)
            {
                ct.gameObject.SetActive(true);
            }
            else
            {
                ct.gameObject.SetActive(false);
            }
        }
        lvlObj.SetActive(true);
    }
    public void initView(int type)
    {
        // Type 1 is the blank cell; every other type shows content and the first background.
        bool isCont = (type != 1);
        setCellView(isCont);
        if (isCont)
        {
            switch (type)
            {
                case 2:
                    lvlObj.SetActive(false);
                    lostVal.text = string.Empty;
                    string cil = UIOwnerAC.getClanIconImgStr(StorageStruct.attLoot.clanIcon);
                    UIDataUtil.setUIImgAutoScale(armySpr, cil, 66, 60);
                    armySpr.transform.localPosition = new Vector3(0, -10, 0);
                    break;
                default:
                    // With no StAttA nothing below runs, so the pips, label and image keep
                    // whatever an earlier call set.
                    if (uade.StAttA != null)
                    {
                        // Heroes leave lvlVal at 0 and valStr empty, so setLvlByLvl hides every
                        // pip and the count label is cleared.
                        int lvlVal = 0;  string rName = string.Empty; string valStr = string.Empty;
                        bool isUsHero = false;
                        switch (uade.StAttA.dataType)
                        {
                            case UIDataUtil.DataType.Army:
                                lvlVal = uade.StAttA.dc.Lvl;
                                rName = uade.StAttA.dc.Name;
                                // Appending string.Empty turns the number into text, so num 7
                                // becomes "7".
                                valStr = uade.StAttA.num + string.Empty;
                                break;
                            case UIDataUtil.DataType.Magic:
                                lvlVal = uade.StAttA.ds.Lvl;
                                rName = uade.StAttA.ds.Name;
                                valStr = uade.StAttA.num + string.Empty;
                                break;
                            case UIDataUtil.DataType.Hero:
                                isUsHero = true;
                                rName = UIDataUtil.getArmyImgStr(uade.StAttA.sthero.hero.Name);
                                break;
                        }
                        setLvlByLvl(lvlVal);
                        lostVal.text = valStr;
                        if (isUsHero)
                        {   // 如果是使用英雄
                            UIDataUtil.setUIImgAutoScale(armySpr, rName, 70, 90);
                            armySpr.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            UIDataUtil.setArmyImgView(armySpr, rName, 60, 55);
                            // Army and spell images are shifted down by 10 to make room for the
                            // pips; the hero image stays centered at zero.
                            armySpr.transform.localPosition = new Vector3(0, -10, 0);

                        }
                    }
                    break;
            }

        }
    }
    void setCellView(bool bo)
    {
        contObj.SetActive(bo);
        bgSSpr.spriteName = bo ? bg_1 : bg_2;
    }
}
