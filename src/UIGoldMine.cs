/*
 * Info and upgrade panel for a gold mine. specialInfoView works out the hourly rate with the clan
 * bonus and speed-up and shows stored gold. In normal mode and below ResourceMax, it adds a
 * per-second share every second through invokeCapacityVal. specialUpgradeView shows current and
 * next-level capacity and rate against the max-level building, with "+" overlays. preInitView
 * loads the templates and hides old overlays, and closing the panel cancels the ticker.
 */
using UnityEngine;
using Toolkit;
//金矿
public class UIGoldMine : UIBuiding
{
    /// <summary>
    /// Set by the constructor to the most recently constructed instance.
    /// </summary>
    public static UIGoldMine self;
    public UIGoldMine(){
        self = this;
    }
    public UILabel capacityLab;
    public UILabel productelab;
    public UISlider capacityBar;
    public UISlider producteBar;

    public override void preInitView(bool isUp){
        base.preInitView(isUp);
        // Both special views fill these templates, so they are loaded here first.
        CapacityStr = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
        Ratestr = data.DTexts.getStrByTid("TID_PRODUCTION_RATE");
        // Overlays are null until specialUpgradeView creates them, so they are checked before
        // hiding.
        if(capBarAdd != null){
            capBarAdd.SetActive(false);
        }
        if(prodBarAdd != null){
            prodBarAdd.SetActive(false);
        }
    }


    private long goldProductVal;//当前存储的金币值
    private string CapacityStr = string.Empty;
    private string Ratestr = string.Empty;
    /// <summary>
    /// preS holds the per-second share and sumS the running double total, so fractional gains are
    /// not lost between ticks.
    /// </summary>
    private double preS;//每秒的产量
    private double sumS;//总和
    private GameObject capBarAdd;
    private GameObject prodBarAdd;
    public override void specialInfoView(){
        base.specialInfoView();
        Database.Building tbl = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
        // A positive cooldown shows stored gold as 0 and starts no ticking.
        bool bo = uide.stbEnt.cooldown > 0;
        //产量加成



        int maxP = uide.bEntity.ResourcePerHour;

        //显示产量  --否则 当前存储值
        int s = maxP;
        //所属庄园加成
        int rate = UIDataUtil.getClanGodEffectVal(5);
        if(rate > 0 && GLVar.currMode == GLVar.Mode.normal){
            // Clan bonus only in normal mode, with integer math; for example, 1000 with rate 15
            // gives 1150.
            s = s * (100 + rate) / 100;
        }
        //是否有加速按钮
        if(isSpeedUp()){
            int val = UIDataUtil.getGlobalNumValById(69);
            // Speed-up adds maxP*(val-1) on top of the boosted rate; for example, 1150 +
            // 1000*(2-1) = 2150.
            s += maxP *(val -1);
        }

        if(bo){        
            goldProductVal = 0;
            setCapacityVal();
        }else{
            SBuilding sbuilding = (SBuilding)uide.sfObject;
            goldProductVal = sbuilding.getResourcesYield();
             // For example, 2150/3600 is about 0.597 gold per second.
             preS = s / 3600d;
            sumS = goldProductVal;
            // One share is added immediately, before the repeating ticks begin.
            invokeCapacityVal();           
            if(GLVar.currMode == GLVar.Mode.normal){
                if(goldProductVal < uide.bEntity.ResourceMax){
                    // Avoids starting a second repeating invoke when the info view is shown again.
                    bool isHas = IsInvoking("invokeCapacityVal");
                    if(!isHas){
                        InvokeRepeating("invokeCapacityVal",1 ,1);
                    }
                }
            }
        }


        // The bar compares the base rate with the max-level rate, and the label shows the boosted
        // rate.
        producteBar.sliderValue = maxP * 1f / tbl.ResourcePerHour;
         productelab.text = UIDataUtil.getRepleaseStr(Ratestr,s);
    }


    /// <summary>
    /// 每秒增加
    /// </summary>
    private void invokeCapacityVal(){
        sumS += preS;
        // Cast truncates, so a total of 99.9 shows as 99.
        goldProductVal = (int)sumS;        
        setCapacityVal();
    }

    private void setCapacityVal(){
        capacityLab.text = UIDataUtil.getRepleaseStr(CapacityStr,goldProductVal + "/" +uide.bEntity.ResourceMax );
        // Stored gold as a fraction of ResourceMax.
        float bl = goldProductVal / (uide.bEntity.ResourceMax * 1f);
        capacityBar.sliderValue = bl;
    }

    public override void specialUpgradeView(){
        base.specialUpgradeView();
        Database.Building tbl = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
        string pS = string.Empty;
        string cS = string.Empty;
 

        //当前入仓值/现在最大值
        float mCur = 0;
        float pCur = 0;
        //下一级增

        float mNext = 0;
        float pNext = 0;
        mCur = uide.bEntity.ResourceMax / (float)tbl.ResourceMax;
        pCur = uide.bEntity.ResourcePerHour / (float)tbl.ResourcePerHour;
        int s = uide.bEntity.ResourcePerHour; //显示产量
        int s0 = s;
        //所属庄园加成
        int rate = UIDataUtil.getClanGodEffectVal(5);
        if(rate > 0 && GLVar.currMode == GLVar.Mode.normal){
            // Only the clan bonus applies in the upgrade view; speed-up is not included.
            s0 = s0 * (100 + rate) / 100;
        }
        // Below max level the deltas to the next level are shown after "+", and the rate delta
        // gets the same bonus; at max level they stay 0.
        if(tbl.ID != uide.bEntity.ID){
            mNext = uide.nextLvlBent.ResourceMax - uide.bEntity.ResourceMax;
            pNext = uide.nextLvlBent.ResourcePerHour - uide.bEntity.ResourcePerHour;

            if(rate > 0 && GLVar.currMode == GLVar.Mode.normal){
                pNext = pNext * (100 + rate) / 100f;
            }
            pS = UIDataUtil.getRepleaseStr(CapacityStr, uide.bEntity.ResourceMax + "+" + mNext);
            cS = UIDataUtil.getRepleaseStr(Ratestr, s0 + "+" + pNext);
        }else{   
            pS = UIDataUtil.getRepleaseStr(CapacityStr, uide.bEntity.ResourceMax);
            cS = UIDataUtil.getRepleaseStr(Ratestr, s0);
        }
        capacityLab.text = pS;
        capacityBar.sliderValue = mCur;
        // The overlay starts at the current fraction and spans the gain as a fraction of the
        // max-level value.
        addNextCapView(mCur, mNext / tbl.ResourceMax);
        productelab.text = cS;
        producteBar.sliderValue = pCur;
        addNextProdView(pCur, pNext / tbl.ResourcePerHour);
    }


    //+
    private void addNextCapView(float bl1, float bl2){
        // The created overlay is stored so preInitView can hide it later.
        capBarAdd = addUISliderNextView(capBarAdd, capacityBar, "capBarAddSpr", bl1, bl2);
    }
    private void addNextProdView(float bl1, float bl2){
        prodBarAdd = addUISliderNextView(prodBarAdd, producteBar, "prodBarAddSpr", bl1, bl2);
    }

    public override void specialOperateWhenCloseView(){
        // Cancels the per-second ticker on close.
        CancelInvoke("invokeCapacityVal");
    }
}
