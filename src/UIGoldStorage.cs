/*
 * Info and upgrade panel for a gold storage: info shows stored gold against MaxStoredGold, and
 * upgrade shows capacity relative to the max level with a "+" overlay for the next-level gain.
 */
using UnityEngine;

public class UIGoldStorage : UIBuiding
{
    /// <summary>
    /// Set by the constructor to the most recently constructed instance.
    /// </summary>
    public static UIGoldStorage self;
    public UIGoldStorage(){
        self = this;
    }
    public UILabel capacityLab;
    public UISlider capacityBar;
    public override void preInitView(bool isUp){
        base.preInitView(isUp);
        capStr = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
        // Hides an earlier upgrade overlay; it stays null until one is created.
        if(capBarAdd != null){
            capBarAdd.SetActive(false);
        }
    }

    private string capStr = string.Empty;
    private GameObject capBarAdd;

    public override void specialInfoView(){
        base.specialInfoView();
        int c = ((SGold_Storage)uide.sfObject).resources;
        // Fill ratio, for example 3000 of 12000 gives 0.25.
        float bl1 = c * 1f / uide.bEntity.MaxStoredGold;
        capacityBar.sliderValue = bl1;

        capacityLab.text = UIDataUtil.getRepleaseStr(capStr,c +"/" + uide.bEntity.MaxStoredGold );

    }


    public override void specialUpgradeView(){
        base.specialUpgradeView();
        Database.Building tbl = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
        float mCur = uide.bEntity.MaxStoredGold / (float)tbl.MaxStoredGold;
        string c0 = string.Empty;
        float cNext = 0;

        // Below max level "+cNext" shows the next-level capacity gain; at max level cNext is 0 and
        // the overlay adds nothing.
        if(tbl.ID != uide.bEntity.ID){
            cNext = uide.nextLvlBent.MaxStoredGold - uide.bEntity.MaxStoredGold;
            c0 = UIDataUtil.getRepleaseStr(capStr,uide.bEntity.MaxStoredGold + "+" + cNext);
        }else{
            c0 = UIDataUtil.getRepleaseStr(capStr,uide.bEntity.MaxStoredGold);
        }
        capacityLab.text = c0;
        capacityBar.sliderValue = mCur;
        addNextCapView(mCur, cNext / tbl.MaxStoredGold);
    }

    private void addNextCapView(float bl1,float bl2){
        // The overlay is kept so preInitView can hide it.
        capBarAdd = addUISliderNextView(capBarAdd,capacityBar,"capBarAddSpr",bl1,bl2);
    }
}
