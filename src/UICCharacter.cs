/*
 * Shows a troop's stats panel in one of two modes: an info mode with level and description, or an
 * upgrade mode with the next level, upgrade time, cost and the gain for each stat.
 * preInitOneClanView creates or reuses the panel and stores the troop data, the mode and an
 * upgrade callback before calling initOneCharaterView. That method checks the data and calls
 * refreshOneCharaterView, which toggles the mode-specific widgets and fills the title through
 * infoView or upView. infoUpView then fills the shared stat labels and bars, each showing a ratio
 * to the troop's maximum stats, with a second segment for the gain in upgrade mode.
 */
using UnityEngine;
using data;


public class UICCharacter : UIPBase
{
    private bool _isUpView = false;
    public bool isUpView
    {
        get { return _isUpView; }
        set { _isUpView = value; }
    } 
    public UISprite charSpr;
    public UISprite damSpr;
    public UISprite bloSpr;
    public UISprite upBtnCostSpr;

    public UISlider bloodBar;
    public UISlider damageBar;
    public UISlider costBar;


    public UILabel infoTit;
    public UILabel bloodLab;
    public UILabel damageBarLab;
    public UILabel costLab;

    public UILabel favLab;
    public UILabel favValLab;
    public UILabel damLab;
    public UILabel damValLab;
    public UILabel targLab;
    public UILabel targValLab;
    public UILabel hsLab;
    public UILabel hsValLab;
    public UILabel TTime;
    public UILabel TTimeVal;
    public UILabel speedLab;
    public UILabel speedValLab;

    public UILabel infoLab;

    public UILabel upBtnLab;
    public UILabel upTimeMS;
    public UILabel upTimeVal;

    public GameObject upBtnObj;
    public GameObject upTimeObj;


    /// <summary>
    /// Called with null when the upgrade button is clicked; if it is left null, a click does
    /// nothing.
    /// </summary>
    public CallbackWithParam exceFunOnClickUp = null;

    /// <summary>
    /// Extra bar segments for upgrade gains, kept so a refresh can hide them before they are
    /// redrawn.
    /// </summary>
    private GameObject bloodAdd;
    private GameObject damAdd;
    private GameObject costAdd;

    public UICCharacter()
    {

    }
    private void OnClick()
    {
     
    }
    public override bool isAddScaleEffect()
    {
        return false;
    }
    /// <summary>
    /// Reuses the child named Panel_Character under parent or instantiates selfPre; the data, mode
    /// and callback are set before initOneCharaterView runs, since it reads them.
    /// </summary>
    public static GameObject preInitOneClanView(GameObject parent, GameObject selfPre, UIArmsDataEntity ua
        , Vector3 pos, bool isUp = false, CallbackWithParam clickUpBtn=null)
    {
        Transform formationTip = parent.transform.FindChild("Panel_Character");
        UICCharacter tip = null;
        if (formationTip != null)
        {
            tip = formationTip.GetComponent<UICCharacter>();
        }
        if (tip == null)
        {
            formationTip = NGUITools.AddChild(parent, selfPre).transform;
            tip = formationTip.GetComponent<UICCharacter>();
        }
        tip.exceFunOnClickUp = clickUpBtn;
        tip.uade = ua;
        tip.isUpView = isUp;
        tip.initOneCharaterView();
        formationTip.localPosition = pos;
        formationTip.name = "Panel_Character";
        return formationTip.gameObject;
    }
    public  void initOneCharaterView()
    {
        // Nothing is drawn without a current troop, or in upgrade mode without a next level, so
        // the panel keeps its previous contents.
        if (uade == null || uade.Army == null)
        {
            return;
        }
        if (isUpView && uade.nextArmy == null)
        {
            return;
        }
        refreshOneCharaterView();
    }
    public void refreshOneCharaterView()
    {
        infoLab.gameObject.SetActive(!isUpView);
        upBtnObj.SetActive(isUpView);
        upTimeObj.SetActive(isUpView);
        // Hides gain segments from an earlier refresh; infoUpView creates or updates them again.
        if (bloodAdd!=null)
        {
            bloodAdd.SetActive(false);
        }
        if(damAdd!=null)
        {
            damAdd.SetActive(false);
        }
        if (costAdd != null)
        {
            costAdd.SetActive(false);
        }
        
        if (isUpView)
        {
            upView();
        } 
        else
        {
            infoView();
        }
       
        infoUpView();
        gameObject.SetActive(true);
        
       }


    private void infoUpView()
    {
        string damTip = string.Empty;
        string bloodTip = string.Empty;
        string costTip = string.Empty;

        float damBl = 0;
        float bloodBl = 0;
        float costBl = 0;

        float damBla = 0;
        float bloodBla = 0;
        float costBla = 0;

        // A positive damage value picks the DPS text and damage icon; zero or less is shown as
        // healing.
        bool isDam = uade.Army.Damage > 0;
        if (isDam)
        {
            damTip = data.DTexts.getStrByTid("TID_DPS");
            damSpr.gameObject.SetActive(true);
            bloSpr.gameObject.SetActive(false);
        }
        else
        {
            damTip = data.DTexts.getStrByTid("TID_HEAL");
            damSpr.gameObject.SetActive(false);
            bloSpr.gameObject.SetActive(true);
        }
        // Bars show current over maximum; e.g. 200 hitpoints against a maximum of 400 gives 0.5.
        damBl = (float)uade.Army.Damage / (float)uade.MaxArmy.Damage;

        bloodTip = data.DTexts.getStrByTid("TID_HITPOINTS");
        bloodBl = (float)uade.Army.Hitpoints / (float)uade.MaxArmy.Hitpoints;

        costTip = data.DTexts.getStrByTid("TID_TRAIN_COST");
        costBl = (float)uade.Army.TrainingCost / (float)uade.MaxArmy.TrainingCost;
        string pos_faTag1 = string.Empty;
        string pos_faTag2 = string.Empty;
        // The bonus text is appended only for a multiplier above 1.
        if (uade.Army.PreferedTargetDamageMod>1)
        {

            pos_faTag1 = data.DTexts.getStrByTid("TID_PREFERRED_TARGET_DAMAGE_BONUS");
            pos_faTag1 = UIDataUtil.getRepleaseStr(pos_faTag1, uade.Army.PreferedTargetDamageMod);
            
        }
        favLab.text = data.DTexts.getStrByTid("TID_INFO_PREFERRED_TARGET");
        favValLab.text = uade.getFaTarget() + pos_faTag1;


        pos_faTag2 = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE");
        if (!isDam)
        {
            pos_faTag2 = data.DTexts.getStrByTid("TID_INFO_HEAL_TYPE");
        }
        damLab.text = pos_faTag2;
        damValLab.text = uade.getDamageHealType();


        targLab.text = data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE");
        targValLab.text = uade.getTarget();
        hsLab.text = data.DTexts.getStrByTid("TID_INFO_HOUSING");
        hsValLab.text = uade.Army.HousingSpace + string.Empty;
        TTime.text = data.DTexts.getStrByTid("TID_INFO_TRAINING_TIME");
        // Training time is multiplied by 1000L, so the value passed is a long.
        TTimeVal.text = UIDataUtil.getTimeStrMS(uade.Army.TrainingTime * 1000L);
        speedLab.text = data.DTexts.getStrByTid("TID_MOVEMENT_SPEED");
        speedValLab.text = uade.Army.Speed + string.Empty;

        UIDataUtil.setArmyImgView(charSpr, uade.Army.Name + "_M", 280, 280);
        if (isUpView)
        {
            // Upgrade mode shows the current value plus the gain, with damage taken as absolute
            // values; e.g. damage 20 rising to 26 prints 20 + 6.
            int ida = Mathf.Abs(uade.Army.Damage);
            int idb = Mathf.Abs(uade.nextArmy.Damage);
            damBla = idb - ida;

            bloodBla = uade.nextArmy.Hitpoints - uade.Army.Hitpoints;
            costBla = uade.nextArmy.TrainingCost - uade.Army.TrainingCost;

            damTip = UIDataUtil.getRepleaseStr(damTip, ida + " + " + damBla);
            bloodTip = UIDataUtil.getRepleaseStr(bloodTip, uade.Army.Hitpoints + " + " + bloodBla);
            costTip = UIDataUtil.getRepleaseStr(costTip, uade.Army.TrainingCost + " + " + costBla);
        }
        else
        {
            damTip = UIDataUtil.getRepleaseStr(damTip, Mathf.Abs(uade.Army.Damage));
            bloodTip = UIDataUtil.getRepleaseStr(bloodTip, uade.Army.Hitpoints);
            costTip = UIDataUtil.getRepleaseStr(costTip, uade.Army.TrainingCost);
        }
        // getRepleaseStr runs on the cost text a second time, this time with the training
        // resource's name.
        costTip = UIDataUtil.getRepleaseStr(costTip, UIDataUtil.getResName(uade.Army.TrainingResource));
        
        damageBarLab.text = damTip;
        damageBar.sliderValue = damBl;
        // Gains are divided by the maximum to get the second segment's length, e.g. a gain of 6
        // against a maximum damage of 40 gives 0.15; in info mode the gains stay 0.
        damAddView(damBl, damBla / System.Math.Abs(uade.MaxArmy.Damage));


        bloodLab.text = bloodTip;
        bloodBar.sliderValue = bloodBl;
       
        bloodAddView(bloodBl, bloodBla / uade.MaxArmy.Hitpoints);

        costLab.text = costTip;
        costBar.sliderValue = costBl;
        costAddView(costBl, costBla / uade.MaxArmy.TrainingCost);
        
    }
    private void infoView()
    {
        string iTip = data.DTexts.getStrByTid("TID_ITEM_LEVEL");
        iTip = UIDataUtil.getRepleaseStr(iTip, data.DTexts.getStrByTid(uade.Army.TID));
        // The level comes from player storage by the troop's GID, not from the troop data.
        int lvl = StorageStruct.my.getStCharacterLvlByCharacterGid(uade.Army.GID);
        infoTit.text = UIDataUtil.getRepleaseStr(iTip, lvl);

        infoLab.text = uade.getInfo();
    }
    private void upView()
    {
        string iTip = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE");//升级
        int lvl = StorageStruct.my.getStCharacterLvlByCharacterGid(uade.Army.GID);
        infoTit.text = UIDataUtil.getRepleaseStr(iTip, lvl+1);//升级至 %s 级

        upTimeMS.text = data.DTexts.getStrByTid("TID_UPGRADE_TIME");//升级需要时间
        // UpgradeTimeH is multiplied by 3600000L, the milliseconds in an hour, before formatting.
        upTimeVal.text = UIDataUtil.getTimeStrDHM(uade.Army.UpgradeTimeH * 3600000L);

        upBtnLab.text = uade.Army.UpgradeCost + string.Empty;
        // upNeedMap must hold a boolean under isEnough; the cost turns red when it is false.
        if ((bool)uade.upNeedMap["isEnough"])
        {
            upBtnLab.color = Color.white;//足够，是白色
        }
        else
        {
            upBtnLab.color = Color.red;
        }
        
    }
    //--加成=

    private void bloodAddView(float bl1, float bl2)
    {
        // The helper's result replaces the stored object, so the next refresh can hide it.
        bloodAdd = addUISliderNextView(bloodAdd
          , bloodBar, "bloodAddSpr", bl1, bl2);
    }
    private void damAddView(float bl1, float bl2)
    {
        damAdd = addUISliderNextView(damAdd
            , damageBar, "damAddSpr", bl1, bl2);
    }
    private void costAddView(float bl1, float bl2)
    {
        costAdd = addUISliderNextView(costAdd
         , costBar, "costAddSpr", bl1, bl2);
    }

    //--按钮
    private void clickUpgradeBtn()
    {
        if (exceFunOnClickUp != null)
        {
            exceFunOnClickUp(null);
        }
    }

}
