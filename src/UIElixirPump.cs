/*
 * Info and upgrade panel for a building that produces a resource over time. specialInfoView works
 * out the hourly rate with the clan bonus and speed-up and shows the stored amount. In normal mode
 * and below capacity, it adds one second's share each second through invokeCapacityVal.
 * specialUpgradeView shows current and next-level capacity and rate as fractions of the max level,
 * with "+" overlay bars. preInitView loads the label templates and hides old overlays, and closing
 * the panel cancels the ticker.
 */
using UnityEngine;
using Toolkit;
//圣水抽取器
public class UIElixirPump : UIBuiding
{
    /// <summary>
    /// Set by the constructor to the most recently constructed instance.
    /// </summary>
    public static UIElixirPump self;
    public UIElixirPump(){
        self = this;
    }
    //当前产量
    public UILabel capLab;
    public UILabel prodLab;
    public UISlider capBar;
    public UISlider prodBar;

    public override void preInitView(bool isUp){
        base.preInitView(isUp);
        // The templates must be loaded here because both special views fill them.
        CapacityStr = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
        Ratestr = data.DTexts.getStrByTid("TID_PRODUCTION_RATE");
        // Overlays from an earlier upgrade view are hidden; they are null until the first upgrade
        // view creates them.
        if(capBarAdd != null){
            capBarAdd.SetActive(false);
        }
        if(prodBarAdd != null){
            prodBarAdd.SetActive(false);
        }
    }

    private long productVal;//当前存储的圣水值
    private string CapacityStr = string.Empty;
    private string Ratestr = string.Empty;
    /// <summary>
    /// preS is the per-second share of the displayed rate, and sumS accumulates it as a double so
    /// fractions carry across ticks.
    /// </summary>
    private double preS;//每秒的产量
    private double sumS;//总和
    private GameObject capBarAdd;
    private GameObject prodBarAdd;
    public override void specialInfoView(){
        base.specialInfoView();
        Database.Building tbl = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
        // While cooldown is positive, the stored amount shows as 0 and no ticking starts.
        bool bo = uide.stbEnt.cooldown > 0;
        //产量加成

        int maxP = uide.bEntity.ResourcePerHour;

        //显示产量  --否则 当前存储值
        int s = maxP;
        //所属庄园加成
        int rate = UIDataUtil.getClanGodEffectVal(5);
        if(rate > 0 && GLVar.currMode == GLVar.Mode.normal){
            // Clan bonus applies only in normal mode; for example, 1000 per hour with rate 20
            // gives 1000*120/100 = 1200.
            s = s * (100 + rate) / 100;
        }
        //是否有加速按钮
        if(isSpeedUp()){
            int val = UIDataUtil.getGlobalNumValById(69);
            // Speed-up adds maxP*(val-1) to the already boosted rate; for example, maxP 1000 and
            // val 2 turn 1200 into 2200.
            s += maxP *(val -1);
        }

        if(bo){        
            productVal = 0;
            setCapacityVal();
        }else{
            SBuilding sbuilding = (SBuilding)uide.sfObject;
            productVal = sbuilding.getResourcesYield();
            // For example, 2200/3600 gives about 0.611 per second.
            preS = s / 3600d;
            sumS = productVal;
            // Called once right away, so one second's share is added before the first repeating
            // tick.
            invokeCapacityVal();
            if(GLVar.currMode == GLVar.Mode.normal){
                if(productVal < uide.bEntity.ResourceMax){
                    // The IsInvoking check keeps repeated info views from stacking a second
                    // repeating timer.
                    bool isHas = IsInvoking("invokeCapacityVal");
                    if(!isHas){
                        InvokeRepeating("invokeCapacityVal",1 ,1);
                    }
                }
            }
        }

       
        // The bar uses the base rate against the max-level rate, while the label shows the boosted
        // rate s.
        prodBar.sliderValue = uide.bEntity.ResourcePerHour / (tbl.ResourcePerHour * 1f);
        prodLab.text = UIDataUtil.getRepleaseStr(Ratestr,s);
    }

    /// <summary>
    /// 每秒增加
    /// </summary>
    private void invokeCapacityVal(){
        sumS += preS;
        // Truncates the running total, for example 100.6 shows as 100.
        productVal = (int)sumS;        
        setCapacityVal();
    }

    private void setCapacityVal(){
        capLab.text = UIDataUtil.getRepleaseStr(CapacityStr,productVal + "/" +uide.bEntity.ResourceMax );
        float bl = productVal / (uide.bEntity.ResourceMax * 1f);
        capBar.sliderValue = bl;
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
        // Current capacity and rate as fractions of the max-level building.
        mCur = uide.bEntity.ResourceMax / (float)tbl.ResourceMax;
        pCur = uide.bEntity.ResourcePerHour / (float)tbl.ResourcePerHour;
        int s = uide.bEntity.ResourcePerHour; //显示产量
        int s0 = s;
        //所属庄园加成
        int rate = UIDataUtil.getClanGodEffectVal(5);
        if(rate > 0 && GLVar.currMode == GLVar.Mode.normal){
            // The upgrade view applies only the clan bonus here, not the speed-up.
            s0 = s0 * (100 + rate) / 100;
        }
        // Below max level the "+" parts are next-level minus current values, and the rate delta is
        // also boosted; for example, a delta of 200 with rate 20 gives 240.
        if(tbl.ID != uide.bEntity.ID){
            mNext = uide.nextLvlBent.ResourceMax - uide.bEntity.ResourceMax;
            pNext = uide.nextLvlBent.ResourcePerHour - uide.bEntity.ResourcePerHour;

            if(rate > 0 && GLVar.currMode == GLVar.Mode.normal){
                pNext = pNext * (100 + rate) / 100f;
            }
            pS = UIDataUtil.getRepleaseStr(CapacityStr, uide.bEntity.ResourceMax + "+" + mNext);
            cS = UIDataUtil.getRepleaseStr(Ratestr, s0 + "+" + pNext);
        }else{   
            // At max level no "+" part is shown, and the deltas stay 0, so the overlays get 0.
            pS = UIDataUtil.getRepleaseStr(CapacityStr, uide.bEntity.ResourceMax);
            cS = UIDataUtil.getRepleaseStr(Ratestr, s0);
        }
        capLab.text = pS;
        capBar.sliderValue = mCur;
        addNextCapView(mCur, mNext / tbl.ResourceMax);
        prodLab.text = cS;
        prodBar.sliderValue = pCur;
        addNextProdView(pCur, pNext / tbl.ResourcePerHour);
    }


    //+
    private void addNextCapView(float bl1, float bl2){
        // The returned overlay is kept so preInitView can hide it next time.
        capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", bl1, bl2);
    }
    private void addNextProdView(float bl1, float bl2){
        prodBarAdd = addUISliderNextView(prodBarAdd, prodBar, "prodBarAddSpr", bl1, bl2);
    }

    public override void specialOperateWhenCloseView(){
        // Stops the per-second ticker when the panel closes.
        CancelInvoke("invokeCapacityVal");
    }
}
