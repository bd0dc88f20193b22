/*
 * Drives a lucky-wheel activity panel with eight reward slots laid out on a circle and a pointer
 * that spins to the slot the server picks. preInitActiveTurntableView creates or reuses the panel.
 * initView builds the slots and parses the activity's JSON reward table once, and refreshView
 * fills the slots for the current round and restarts an idle highlight loop. A start click checks
 * the round's price and sends a turntable request. onTurntable then charges the price and spins
 * the pointer, and Update stops it on the chosen slot before the result panel shows.
 */
using System;
using System.Collections;
using UnityEngine;

public class UICActiveTurntable : UIPBase
{
    public UIButton btnStart;
    public GameObject oZhizhen;
    public UILabel lbDesc;
    public UILabel lbUse;
    public GameObject oRewrdInfo;
    public GameObject oInfo;
    public UISprite oInfo_icon;
    public UILabel oInfo_num;
    public UILabel oinfo_desc;
    public StActivity ActivityEntity;
    /// <summary>
    /// Spin component on the pointer; its rotationsPerSecond sets the spin speed and enabling it
    /// starts the rotation.
    /// </summary>
    private Spin _spinZhizhen; //指针
    private bool _isInited = false;

    /// <summary>
    /// Slot index 1..8 returned by the server; it is set to -1 when a spin is requested, and only
    /// values above zero start the animation.
    /// </summary>
    private int _TargetIndex = 0;

    /// <summary>
    /// Pointer z angle in degrees, 0..359, at which Update stops the spin.
    /// </summary>
    private int _TargetDegree = 0;
    /// <summary>
    /// Maps slot index 1..8 to its compent_turntable_reward.
    /// </summary>
    private Hashtable _objRewards = new Hashtable();
    /// <summary>
    /// Whole reward table decoded from the activity content, keyed by round number as a string.
    /// </summary>
    private Hashtable _dataRewards;
    private Hashtable _curr_dataRewards;
    private bool _isStarted = false;
    /// <summary>
    /// _doZhizhen_Check makes Update watch the pointer angle; _startCheck records whether the
    /// pointer is already above the target angle, so the stop happens on a downward pass.
    /// </summary>
    private bool _doZhizhen_Check = false;
    private bool _startCheck = false;
    /// <summary>
    /// _showtime keeps the idle highlight loop running; _showindex is the slot currently
    /// highlighted.
    /// </summary>
    private bool _showtime = false;
    private int _showindex = 0;

    public UICActiveTurntable()
    {

    }
    public override bool isAddScaleEffect()
    {
        return false;
    }
    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override void initSelfView()
    {
        base.initSelfView();
    }
    /// <summary>
    /// Reuses an existing child named Panel_ActiveTurntable under parent or instantiates selfPre
    /// there, then binds the activity, initialises the panel and positions it; the rename lets the
    /// next call find the same instance.
    /// </summary>
    public static GameObject preInitActiveTurntableView(GameObject parent, GameObject selfPre, StActivity pam,Vector3 pos)
    {
        Transform formationTip = parent.transform.FindChild("Panel_ActiveTurntable");
        UICActiveTurntable tip = null;
        if (formationTip != null)
        {
            tip = formationTip.GetComponent<UICActiveTurntable>();
        }
        if (tip == null)
        {
            formationTip = NGUITools.AddChild(parent, selfPre).transform;
            tip = formationTip.GetComponent<UICActiveTurntable>();
        }
        tip.ActivityEntity = pam as StActivity;
		
        tip.initTurntableView();
        formationTip.localPosition = pos;
        formationTip.name = "Panel_ActiveTurntable";
        return formationTip.gameObject;
    }
    public void initTurntableView()
    {
		
        // Without an activity there is no reward table or count to show, so nothing is built.
        if (ActivityEntity == null)
        {
            return;
        }
        initView();
        refreshView();
    }
    private void initView()
    {
        // Slot creation and JSON parsing happen once per instance; later calls only go through
        // refreshView.
        if (_isInited)
        {
            return;
        }
        _isInited = true;
        if (_spinZhizhen == null && oZhizhen != null)
        {
            _spinZhizhen = oZhizhen.GetComponent<Spin>();
        }

        Database.Huodong hd = ActivityEntity.getHD();

        lbDesc.text = data.DTexts.getStrByTid(hd.Texts);

        btnStart.GetComponentInChildren<UILabel>().text = data.DTexts.getStrByTid("TID_kaishi");
        // Slots are built before the reward table is decoded, and both must exist before
        // refreshRewardCompents runs.
        initRewardCompents();
        _dataRewards = (Hashtable)Toolkit.JSON.JsonDecode(hd.content);
    }
    private void initRewardCompents()
    {
        _objRewards.Clear();
        // The template itself becomes slot 1, and seven clones under the same parent become slots
        // 2 to 8, giving eight slots 45 degrees apart.
        addRewardCompent(oRewrdInfo, 1);
        for (int i=2;i<9;i++)
        {
            GameObject obj = NGUITools.AddChild(oRewrdInfo.transform.parent.gameObject, oRewrdInfo);
            addRewardCompent(obj, i);
        }
    }
    private void addRewardCompent(GameObject oObj, int iIndex)
    {
        oObj.transform.localPosition = getIconPos(iIndex);
        oObj.name = "reward" + iIndex;
        compent_turntable_reward ctr = oObj.GetComponentInChildren<compent_turntable_reward>();
        // Objects without a compent_turntable_reward child are positioned but get no entry in
        // _objRewards.
        if (ctr!=null)
        {
            ctr.init();
            _objRewards[iIndex] = ctr;
        }
    }

    private void refreshRewardCompents()
    {
        oInfo.SetActive(false);
        compent_turntable_reward ctr;
        string curstr_df;
        // Rounds are keyed "1", "2", "3" for curCount 0, 1, 2; once three rounds are used the
        // first round's table is shown again, e.g. curCount 3 gives "1".
        if (ActivityEntity.curCount >= 3)
        {
            curstr_df = "1";
        }
        else
        {
            curstr_df = (ActivityEntity.curCount + 1) + "";
        }
        Debug.Log("ActivityEntity.curCount=" + ActivityEntity.curCount);
        _curr_dataRewards = (Hashtable)_dataRewards[curstr_df];
        ArrayList list = (ArrayList)_curr_dataRewards["list"];
        foreach(Hashtable temp_map in list)
        {
            // The index is turned into a string before parsing, and entries whose slot has no
            // component are skipped.
            string indexstr = temp_map["index"] + "";
            int iindex = int.Parse(indexstr);
            ctr = (compent_turntable_reward)_objRewards[iindex];
            if (ctr != null)
            {
                ctr.reward_data = temp_map;
                ctr.refresh();
            }
        }
    }

    //刷新界面
    public void refreshView()
    {
        if (ActivityEntity == null)
        {
            return;
        }
        // Resets the pointer, labels and start button from a previous result display, and stops
        // the highlight loop until startShowloop restarts it three seconds later.
        oZhizhen.transform.localRotation = Quaternion.identity;
        lbDesc.enabled = true;
        lbUse.enabled = true;
        btnStart.gameObject.SetActive(true);
        _showtime = false;
        Invoke("startShowloop", 3f);
        refreshRewardCompents();

        // After three rounds the button is disabled and a finished message replaces the cost.
        if (ActivityEntity.curCount >= 3)
        {
            btnStart.enabled = false;
            lbUse.text = data.DTexts.getStrByTid("TID_chongjiangwanbi");
        }
        else
        {
            btnStart.enabled = true;
            string resValue = string.Empty;
            string type = (string)_curr_dataRewards["type"];
            // The JSON decoder yields the price as a double; the label shows the round number
            // (curCount + 1) after 第, then the resource name and price, wrapped in NGUI red colour
            // markup.
            double price = (double)_curr_dataRewards["price"];
            resValue = UIDataUtil.getResName(type) + price;
            lbUse.text = "[ff0000]第" + (ActivityEntity.curCount + 1) + "次;" + resValue + "[-]";
        }
        
        gameObject.SetActive(true);
    }
    private void startShowloop()
    {
        // Starts the highlight cycle at slot 1; each step waits 0.5 seconds before playing a
        // slot's effect.
        _showindex = 1;
        _showtime = true;
        prepareOneRewardEffect();
    }
    private Vector3 getIconPos(int iindex)
    {
        // Places slot i on a radius-120 circle at 22 + (i-1)*45 degrees, using 3.14 for pi; slot 1
        // at 22 degrees lands near (111, 45) and slot 3 at 112 degrees near (-45, 111).
        float cx = 0;
        float cy = 0;
        float c = 120;
        float deg = 22f + (iindex -1)*45;
        float xx = cx + c * Mathf.Cos(deg * 3.14f / 180);
        float yy = cy + c * Mathf.Sin(deg * 3.14f / 180);
        return new Vector3(xx, yy, 0);

    }
    /// <summary>
    /// Picks a random angle within 22 degrees either side of the slot's centre, then subtracts 90
    /// and wraps into 0..359 to get the pointer's z rotation; slot 1 (centre 22) gives about 0..44,
    /// which becomes 270..314, while slot 8 (centre 337) gives 315..359, which becomes 225..269.
    /// </summary>
    private int getTargetRandomdegree(int iindex)
    {
        float deg = 22f + (iindex - 1) * 45;
        int deg_int = (int)deg;
        int deg_int_a = deg_int + 22;
        int deg_int_b = deg_int - 22;
        int zfinaldeg = Toolkit.NumEx.NextInt(deg_int_b,deg_int_a);

        zfinaldeg = zfinaldeg - 90;
        if (zfinaldeg < 0)
        {
            zfinaldeg += 360;
        }
        return zfinaldeg;

    }
    //====按钮事件===
    private void btnStart_onclick()
    {
        // No spin after three rounds or while one is in progress; _TargetIndex is cleared so a
        // stale result is not reused, and the highlight loop is stopped.
        if (ActivityEntity.curCount>=3)
        {
            return;
        }
        if (_isStarted)
        {
            return;
        }
        _isStarted = true;
        _TargetIndex = -1;
        _showtime = false;
        if (checkResEnough())
        {
            // The reply arrives through onTurntable; the 10-second openBtn call unlocks the button
            // if no spin finishes first, and openBtn cancels any such pending call when it runs.
            Net.Client().turntable();
            this.Invoke("openBtn", 10f);
        }
        else
        {
            // When funds are short, an alert names the missing resource and the button is unlocked
            // at once.
            string type = (string)_curr_dataRewards["type"];
            string sr = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_HEADER");
            sr = UIDataUtil.getRepleaseStr(sr, UIDataUtil.getResName(type));
            UIPAlert.self.initView(sr);
            openBtn();
        }
    }
    private bool checkResEnough()
    {
        string type = (string)_curr_dataRewards["type"];
        double price = (double)_curr_dataRewards["price"];
        // A price of zero or below means the round is free; otherwise the price is truncated to
        // int and checked against the matching resource, with medals read directly from player
        // storage and unknown types treated as not enough.
        int iprice = (int)price;
        if (price <= 0)
        {
            return true;
        }
        switch (type)
        {
            case "Diamonds":
                return UIDataUtil.isEnoughResourse("Diamonds", iprice);
            case "Medal":
                return StorageStruct.my.medal >= iprice;
            case "Gold":
                return UIDataUtil.isEnoughResourse("Gold", iprice);
            case "Elixir":
                return UIDataUtil.isEnoughResourse("Elixir", iprice);
            default:
                return false;
        }
    }
    private void openBtn()
    {
        this.CancelInvoke("openBtn");
        _isStarted = false;
    }
    /// <summary>
    /// Deducts the round's price by the same type rules checkResEnough uses; free rounds and
    /// unknown types change nothing.
    /// </summary>
    private void useCoin()
    {
        string type = (string)_curr_dataRewards["type"];
        double price = (double)_curr_dataRewards["price"];
        int iprice = (int)price;
        if (price<=0)
        {
            return;
        }
        switch (type)
        {
            case "Diamonds":
                UIDataUtil.changeResAndResetAllocation("Diamonds", 0 - iprice);
                break;
            case "Medal":
                StorageStruct.my.medal -= iprice;
                break;
            case "Gold":
                UIDataUtil.changeResAndResetAllocation("Gold", 0 - iprice);
                break;
            case "Elixir":
                UIDataUtil.changeResAndResetAllocation("Elixir", 0 - iprice);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Receives the server's chosen slot; results of zero or below do nothing, leaving _isStarted
    /// set until the pending openBtn call.
    /// </summary>
    public void onTurntable(int iresult )
    {
        _TargetIndex = iresult;

        Debug.Log("_TargetIndex:" + _TargetIndex);

        if (_TargetIndex>0)
        {
            //成功了,去掉钱，开始处理转盘动画
            useCoin();
            //计算角度
            _TargetDegree = getTargetRandomdegree(_TargetIndex);

            //显示结果
            ActivityEntity.curCount++;
            // curCount is raised before the result panel and the spin, so the refreshView after
            // the result shows the next round.
            refreshReward();
            if (_spinZhizhen != null)
            {

                // A negative z speed of 2 rotations per second lowers the pointer's z angle; after
                // 2 seconds _spinSlow drops it to 0.5.
                _spinZhizhen.rotationsPerSecond = new Vector3(0, 0, -2);
                _spinZhizhen.enabled = true;
                this.Invoke("_spinSlow", 2);
            }


        }
    }
    private void refreshReward()
    {
        // Fills the result panel from the target slot: a Double reward shows only its number with
        // no icon or text, other rewards copy the slot's icon and number plus a description text,
        // and a missing slot clears the panel.
        compent_turntable_reward ctr = (compent_turntable_reward)_objRewards[_TargetIndex];
        if (ctr!=null)
        {
            string type = (string)ctr.reward_data["type"];
            if (type == "Double")
            {
                oInfo_icon.enabled = false;
                oInfo_num.text = ctr.Num.text;

                oinfo_desc.text = string.Empty;
            }
            else
            {
                oInfo_icon.enabled = true;
                oInfo_icon.spriteName = ctr.Icon.spriteName;
                oInfo_num.text = ctr.Num.text;

                oinfo_desc.text = data.DTexts.getStrByTid("TID_youjianlinjiang");
            }
            
        }
        else
        {
            oInfo_icon.enabled = false;
            oInfo_num.text = string.Empty;
            oinfo_desc.text = string.Empty;
        }
       
    }
    private void _spinSlow()
    {
        this.CancelInvoke("_spinSlow");
        _spinZhizhen.rotationsPerSecond = new Vector3(0, 0, -0.5f);
        _doZhizhen_Check = true;
        // If the pointer is already at or below the target, Update must first see it wrap past 0
        // to above the target; e.g. with target 270 and z at 100, it waits for the wrap to 359 and
        // then stops at 270.
        if (oZhizhen.transform.localEulerAngles.z <= _TargetDegree)
        {
            _startCheck = false;
        }
        else
        {
            _startCheck = true;
        }
        
    }
    private void _dispResult()
    {
        // Stops the spin and shows the result panel 2 seconds later.
        this.CancelInvoke("_dispResult");
        _spinZhizhen.enabled = false;
        this.Invoke("_showInfo", 2);
    }
    private void _showInfo()
    {
        this.CancelInvoke("_showInfo");
        // Hides the cost, description and start button so the result panel stands alone.
        lbDesc.enabled = false;
        lbUse.enabled = false;
        btnStart.gameObject.SetActive(false);
        oInfo.SetActive(true);
    }
    private void onHideInfo()
    {
        // refreshView resets the wheel for the next round and restarts the highlight loop; the
        // start button is unlocked last.
        refreshView();
        oInfo.SetActive(false);
        openBtn();
    }
    private void Update()
    {
        if (_doZhizhen_Check)
        {
            if (_startCheck)
            {//z大于目标
                // Because z only falls while spinning, the first frame at or below the target ends
                // the spin, and an overshoot is snapped back to the exact target angle.
                if (oZhizhen.transform.localEulerAngles.z <= _TargetDegree)
                {
                    _doZhizhen_Check = false;
                    if (oZhizhen.transform.localEulerAngles.z < _TargetDegree)
                    {
                        oZhizhen.transform.localEulerAngles = new Vector3(0, 0, _TargetDegree*1.0f);
                    }
                    
                    _dispResult();
                }
            }
            else
            {
                if (oZhizhen.transform.localEulerAngles.z > _TargetDegree)
                {
                    _startCheck = true;
                }
            }
        }

    }
    private void afterIconEffect()
    {//单个结束
        // Ends one slot's highlight by resetting that slot and moving to the next, wrapping from 8
        // back to 1, as long as the loop is on.
        if (_showtime)
        {
            compent_turntable_reward old_ctr = (compent_turntable_reward)_objRewards[_showindex];
            if (old_ctr!=null)
            {
                old_ctr.reset();
            }
            _showindex++;
            if (_showindex >8)
            {
                _showindex = 1;
            }
            prepareOneRewardEffect();
        }
    }
    private void prepareOneRewardEffect()
    {
        this.Invoke("showOneRewardEffect", 0.5f);
    }
    private void showOneRewardEffect()
    {
        compent_turntable_reward old_ctr = (compent_turntable_reward)_objRewards[_showindex];
        if (old_ctr != null)
        {
          
            old_ctr.playEffect();
        }
    }
}
