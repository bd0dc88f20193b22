/*
 * Info and upgrade panel for an elixir storage: info shows stored elixir against MaxStoredElixir,
 * and upgrade shows capacity as a fraction of the max level with a "+" overlay for the next-level
 * gain.
 */
using UnityEngine;

public class UIElixirStorage : UIBuiding
{
    /// <summary>
    /// Set by the constructor to the most recently constructed instance.
    /// </summary>
    public static UIElixirStorage self;
    public UIElixirStorage(){
        self = this;
    }
    public UILabel capLab;
    public UISlider capBar;
    public override void preInitView(bool isUp){
        base.preInitView(isUp);
        capStr = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
        // Hides an overlay left from an earlier upgrade view; it is null until one is created.
        if(capBarAdd != null){
            capBarAdd.SetActive(false);
        }
    }

    private string capStr = string.Empty;
    private GameObject capBarAdd;

    public override void specialInfoView(){
        base.specialInfoView();
        int c = ((SElixir_Storage)uide.sfObject).resources;
        // Fill ratio, for example 500 of 2000 gives 0.25.
        float bl1 = c * 1f / uide.bEntity.MaxStoredElixir;
        capBar.sliderValue = bl1;

        capLab.text = UIDataUtil.getRepleaseStr(capStr,c +"/" + uide.bEntity.MaxStoredElixir );

    }


    public override void specialUpgradeView(){
        base.specialUpgradeView();
        Database.Building tbl = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
        float mCur = uide.bEntity.MaxStoredElixir / (float)tbl.MaxStoredElixir;
        string c0 = string.Empty;
        float cNext = 0;

        // Below max level the "+" part is next-level minus current capacity; at max level cNext
        // stays 0, so the overlay adds nothing.
        if(tbl.ID != uide.bEntity.ID){
            cNext = uide.nextLvlBent.MaxStoredElixir - uide.bEntity.MaxStoredElixir;
            c0 = UIDataUtil.getRepleaseStr(capStr,uide.bEntity.MaxStoredElixir + "+" + cNext);
        }else{
            c0 = UIDataUtil.getRepleaseStr(capStr,uide.bEntity.MaxStoredElixir);
        }
        capLab.text = c0;
        capBar.sliderValue = mCur;
        addNextCapView(mCur, cNext / tbl.MaxStoredElixir);
    }

    private void addNextCapView(float bl1,float bl2){
        // The overlay is kept so preInitView can hide it.
        capBarAdd = addUISliderNextView(capBarAdd,capBar,"capBarAddSpr",bl1,bl2);
    }
}
