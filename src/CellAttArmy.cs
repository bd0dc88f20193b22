/*
 * Shows one attack-selection cell: an army, spell or hero entry from uade, a clan icon, or an
 * empty slot, picked by the view type given to initView. initView stores the click callback, sets
 * the base background and visibility through setViewState, then fills the content in contView.
 * OnClick later runs that stored callback with this cell, but for a hero entry only when
 * UIDataUtil reports the hero fit to fight; otherwise it shows a red notice with the required
 * rate. Entries with a zero or negative count, and unfit heroes, are drawn grayed through
 * setGrayView.
 */
using UnityEngine;

public class CellAttArmy : UIEventListener
{
    public GameObject lvlObj;
    public GameObject contObj;
    public GameObject chooseArmyBox;

    /// <summary>
    /// View mode set by initView: 5 is the empty slot, 1 is an uade entry, 2 is the clan icon and 3
    /// is a hero icon; any other value gets the content background but no content.
    /// </summary>
    int _vwType = 0;
    public int vwType
    {
        get { return _vwType; }
        set { _vwType = value; }
    }
    public UIArmsDataEntity uade = new UIArmsDataEntity();
    string bgName1 = "fubeng_binzhongdik", bgName2 = "fubeng_baibiank",
        bgName3 = "shangcheng_wpdk_grap";

    public UILabel numLab;
    public UISprite armySpr;
    public UISlicedSprite bgSSpr;

    /// <summary>
    /// Set only by initView, so a cell that was never initialised ignores clicks.
    /// </summary>
    CallbackWithParam clikeBack;
    void OnClick()
    {
        if (clikeBack != null)
        {
            bool isCanUse = true;
            if (uade != null && uade.StAttA != null &&
                uade.StAttA.dataType == UIDataUtil.DataType.Hero)
            {   //是英雄时判断英雄的生命值是否足够
                isCanUse = UIDataUtil.isHeroCanFight(uade.StAttA.sthero);
            }

            if (isCanUse)
            {
                clikeBack(this);
            }
            else
            {   
                // The rate is put into the localized text so the notice shows the threshold the
                // hero failed to reach.
                int rate = UIDataUtil.getHeroCanFightRate();
                string rTipStr = UIDataUtil.getRepleaseStr("TID_yingxiongshengmingdi", rate);
                UIDataUtil.noticeInfo(rTipStr, Color.red);
            }
        }
    }
    void OnPress(bool isPress)
    {

        if (isPress)
        {
            // Pressing the cell stops the same touch from also acting on the scene behind the UI.
            GLVar.isCanClickScene = false;
        }
        else
        {
        }
    }

    public void initView(int vt, CallbackWithParam callBack = null)
    {
        clikeBack = callBack;
        this.vwType = vt;
        // Every mode except 5 shows content, so setViewState runs before the switch and resets
        // level, selection box, sprite position and gray state from any earlier use.
        bool isCont = (vwType != 5);
        setViewState(isCont);

        switch (vwType)
        {
            case 5:
                noneView();
                break;
            default:
                contView();
                break;
        }
    }
    void setViewState(bool isCont)
    {
        contObj.SetActive(isCont);
        lvlObj.SetActive(false);
        chooseArmyBox.SetActive(false);
        // Default sprite offset; hero and mode 3 views later move it to y = 0 for their larger
        // 100x100 images.
        armySpr.transform.localPosition = new Vector3(0, -11, -1);
        if (isCont)
        {
            bgSSpr.spriteName = bgName1;
            UIDataUtil.setImgGrayOrNomor(armySpr, false);
        }
        else
        {
            bgSSpr.spriteName = bgName2;
        }
    }
    void noneView()
    {
    }
    void contView()
    {
        switch (vwType)
        {
            case 1:
                if (uade != null && uade.StAttA != null)
                {
                    if (uade.StAttA.dataType == UIDataUtil.DataType.Hero)
                    {   //英雄部队显示
                        lvlObj.SetActive(false);
                        numLab.text = string.Empty;
                        armySpr.transform.localPosition = new Vector3(0, 0, -1);
                        string ast = UIDataUtil.getArmyImgStr(uade.StAttA.sthero.hero.Name);
                        UIDataUtil.setUIImgAutoScale(armySpr, ast, 100, 100);
                        bool isCanUse = UIDataUtil.isHeroCanFight(uade.StAttA.sthero);
                        if (!isCanUse)
                        {
                            setGrayView();
                        }
                    }
                    else
                    {
                        // Army and spell entries show level pips and an "X"-prefixed count; a
                        // count of 12 reads "X12".
                        int lvlVal = uade.StAttA.lvl;
                        setLvlState(lvlVal);
                        numLab.text = "X" + uade.StAttA.num;
                        switch (uade.StAttA.dataType)
                        {
                            case UIDataUtil.DataType.Army:
                                UIDataUtil.setArmyImgView(armySpr, uade.StAttA.dc.Name, 80, 80);
                                break;
                            case UIDataUtil.DataType.Magic:
                                UIDataUtil.setArmyImgView(armySpr, uade.StAttA.ds.Name, 80, 80);
                                break;
                        }
                    }
                }
                // Runs after either branch, so a non-hero entry with num 0 is grayed even though
                // its image and level were just set.
                if (uade != null && uade.StAttA != null && uade.StAttA.num <= 0)
                {
                    setGrayView();
                }
                break;
            case 2:
                if (uade != null && uade.StAttA != null)
                {
                    // Clearing the data type makes a later OnClick skip the hero fitness check for
                    // this cell.
                    uade.StAttA.dataType = UIDataUtil.DataType.None;
                }
                lvlObj.SetActive(false);
                numLab.text = string.Empty;
                string cil = UIOwnerAC.getClanIconImgStr(StorageStruct.attLoot.clanIcon);
                UIDataUtil.setUIImgAutoScale(armySpr, cil, 80, 80);
                break;
            case 3:
                lvlObj.SetActive(false);
                numLab.text = string.Empty;
                armySpr.transform.localPosition = new Vector3(0, 0, -1);
                // Mode 3 reads uade.hero, not uade.StAttA, so it needs that field filled instead.
                UIDataUtil.setUIImgAutoScale(armySpr, uade.hero.Icon, 100, 100);
                break;
        }
    }
    /// <summary>
    /// Turns on the first curLvl child pips and hides the rest; level 1 or lower shows none. With 5
    /// children and curLvl 3, children 0 to 2 show and 3 to 4 are hidden.
    /// </summary>
    void setLvlState(int curLvl)
    {
        int cnt = lvlObj.transform.GetChildCount();
        for (int i = 0; i < cnt; i++)
        {
            Transform ct = lvlObj.transform.GetChild(i);
            if (curLvl > 1 && i < curLvl)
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
    /// <summary>
    /// Swaps the background, hides the selection box and grays the image; setViewState undoes this
    /// on the next initView.
    /// </summary>
    public void setGrayView()
    {
        bgSSpr.spriteName = bgName3;
        chooseArmyBox.SetActive(false);
        UIDataUtil.setImgGrayOrNomor(armySpr, true);
    }
}
