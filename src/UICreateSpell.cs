/*
 * Drives the spell forge panel. initSelfView takes the forge object from uide.sfObject, makes
 * refreshCreateSpellView the forge's UI callback, builds the middle grids once through midView and
 * then refreshes. Each refresh starts the forge timer if it is not running and always redraws the
 * top production queue. It rebuilds the middle and bottom parts only when isChangeMidAndBot is
 * set, either by a bool argument or by an action such as queuing a spell. Cell clicks queue a
 * spell, report a locked one or open an info view that the back button closes, and closing the
 * panel clears the forge's isShowUI flag.
 */
using System.Collections;
using UnityEngine;

public class UICreateSpell : UIPBase
{
    /// <summary>
    /// Set by the constructor to the most recently constructed instance, so other code can reach
    /// the panel statically.
    /// </summary>
    public static UICreateSpell self;
    public UICreateSpell()
    {
        self = this;
    }

    //top
    public GameObject topObj;
    public GameObject finishBtn;//完成训练生物btn
    public GameObject trainTopGrid;
    public GameObject prefableTraining;

    // back
    public GameObject btnBack;

    //mid own
    public GameObject prefableOwn;
    public GameObject ownGrid;

    //mid creat
    public GameObject prefableCreate;
    public GameObject createGrid;
    public UILabel creatTit;
    public UILabel botMS;
    public UILabel full1Lbl;
    public UILabel full2Lbl;
    public UILabel hasMS;
    //训练时间
    public UILabel totalTime;
    //直接完成
    public UILabel finishTrain;
    public UILabel totalTimeVal;
    public UILabel finishBtnLab;
    public UISlicedSprite botSSpr;

    public GameObject prefableUIC;
    private GameObject spellInfo;
    /// <summary>
    /// Title template loaded in initSelfView and filled by topView with "used/capacity" spell
    /// space.
    /// </summary>
    private string trainLimit = string.Empty;

    private int finishTrainNowInt;//完成训练的宝石数
    /// <summary>
    /// Cleared at the start of every topView and set by trainingArmyView to the cell showing the
    /// first queue item, so changeTime is called only on a cell from the current rebuild.
    /// </summary>
    private CellTrainingArmy firstTrainingArmy;
    private SSpell_Forge _sspellForge;

    //onMidView不需要每次都刷新
    private bool isChangeMidAndBot;

    /// <summary>
    /// Filled by midView and walked by refreshMidView, so midView must run before any refresh
    /// reaches the middle view.
    /// </summary>
    private ArrayList canLst;//可创建的法术列表
    public override void initSelfView()
    {
        base.initSelfView();
        // Without a data entity or forge object the panel closes at once and none of the state
        // below is set up.
        if (uide == null || uide.sfObject == null)
        {
            clickCloseView();
            return;
        }
        _sspellForge = (SSpell_Forge)uide.sfObject;
        // uade comes from the forge, so the queue shown at the top reads the same StSF state the
        // forge updates.
        uade = _sspellForge._uade;

        _sspellForge.isShowUI = true;
        // The forge calls back into refreshCreateSpellView through exceUIFun while isShowUI is
        // true; operateWhenCloseView clears the flag again.
        _sspellForge.exceUIFun = refreshCreateSpellView;

        // Hides any info view left open from a previous showing and restores the title.
        setSpellInfoState(false);

        finishTrainNowInt = 0;
        // Forces the first refresh to redraw the middle and bottom parts.
        isChangeMidAndBot = true;
        trainLimit = data.DTexts.getStrByTid("TID_POPUP_FORGE_TITLE");
        canLst = null;

        // midView must come first because the refresh calls refreshMidView, which iterates canLst.
        midView();
        refreshCreateSpellView();
    }
    /// <summary>
    /// 每秒刷新一下的方法
    /// </summary>
    /// <param name="o"></param>
    private void refreshCreateSpellView(object o = null)
    {
        // The isHasTimer check keeps each refresh from starting another forge timer; the timer is
        // given this same method as its callback.
        if (!_sspellForge.isHasTimer)
        {
            _sspellForge.initMakingSpellInvoke((CallbackWithParam)refreshCreateSpellView, o);
        }

        // Only a bool argument overrides the flag; null or any other object leaves it as earlier
        // code set it.
        if (o is bool)
        {
            isChangeMidAndBot = (bool)o;
        }
        // The middle and bottom are rebuilt once per request and the flag is then cleared, while
        // topView below runs on every call.
        if (isChangeMidAndBot)
        {
            refreshMidView();
            botView();
            isChangeMidAndBot = false;
        }
        topView();
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        setSpellInfoState(false);
        // Stops the forge from treating the panel as shown once it closes.
        _sspellForge.isShowUI = false;
    }

    //top======================================================================top
    private void setTrainTopState(bool bo)
    {
        // Shows or hides the finish button and both time labels together.
        finishBtn.SetActive(bo);
        finishTrain.gameObject.SetActive(bo);
        totalTime.gameObject.SetActive(bo);
        totalTimeVal.gameObject.SetActive(bo);
    }
    private void topView()
    {
        int all = StorageStruct.my.getUsingSpellAllSpace();
        int allC = uide.bEntity.UnitProduction;
        // For example, 4 units of spell space in use with UnitProduction 6 fills the template with
        // "4/6".
        creatTit.text = UIDataUtil.getRepleaseStr(trainLimit, all+"/" + allC + "");
        firstTrainingArmy = null;
        // With an empty queue the timer is cancelled and the top is hidden, so per-second
        // refreshes stop until a later refresh starts the timer again.
        if (uade.StSF.items.Count == 0)
        {
            _sspellForge.cancelMakingSpellInvoke();
            topObj.SetActive(false);
            return;
        }
        finishTrain.text = data.DTexts.getStrByTid("TID_FINISH_TRAINING");
        totalTime.text = data.DTexts.getStrByTid("TID_TOTAL_TRAINING_TIME");
        invokeTrainTopView();
    }

    /// <summary>
    /// invokeTrainTopView
    /// </summary>
    private void invokeTrainTopView()
    {
        topObj.SetActive(true);
        //总的训练时间
        //当前时间
        long nowTime = Toolkit.DateEx.newDateLong();
        long beginTime = uade.StSF.cooldown;
        long spaceT = nowTime - beginTime;
        long trainTimes = StorageStruct.my.getMakingSpellTimes();
        trainTimes = trainTimes / uide.getSpeedMultiple();
        trainTimes = trainTimes - spaceT;
        string sex = UIDataUtil.getTimeStrMS(trainTimes, false);
        totalTimeVal.text = sex;
        //获取使用宝石数
        finishTrainNowInt = (int)(UIDataUtil.getDiamondsCostByTime(trainTimes));
        finishBtnLab.text = finishTrainNowInt + "";
        UIGrid trainTopG = trainTopGrid.GetComponent<UIGrid>();
        // Rebuilding the queue runs trainingArmyView for each item, and that is where
        // firstTrainingArmy gets set.
        resetList(trainTopG, prefableTraining, uade.StSF.items, typeof(CellTrainingArmy), trainingArmyView);
        if (firstTrainingArmy != null)
        {
            firstTrainingArmy.changeTime();
        }

    }
    /// <summary>
    /// Gives each queue cell the shared StSF and the queue start time, and marks only the first
    /// item as able to finish.
    /// </summary>
    private void trainingArmyView(GameObject obj, object o)
    {
        CellTrainingArmy ct = obj.GetComponent<CellTrainingArmy>();
        StSpellFactory sf = (StSpellFactory)o;
        ct.uide = uide;
        ct.uade.StSFItem = sf;
        ct.uade.StSF = uade.StSF;
        ct.begTime = uade.StSF.cooldown;
        StSpellFactory sf1 = (StSpellFactory)uade.StSF.items[0];
        bool isChange = sf1 == sf;
        // The first item is marked ready only if it fits in housing space, for example capacity 10
        // with 8 owned and a spell of 2 gives 10>=10, true, while a spell of 3 gives false. Every
        // later item stays false.
        if (isChange)
        {
            firstTrainingArmy = ct;
            int capS = uide.bEntity.HousingSpace;
            int ownS = StorageStruct.my.getOwnSpellsSpaces();
            ownS += ct.uade.SpellOne.HousingSpace;
            isChange = capS >= ownS;//是否为数量满
        }
        ct.initView(isChange, clickCancelTrainingArmy);
    }
    //训练中的兵种
    private void clickCancelTrainingArmy(object o)
    {
        UIArmsDataEntity ua = (UIArmsDataEntity)o;
        // The refresh is passed as the callback so the queue and counts redraw after the item is
        // removed.
        ua.clickReduceArmy(refreshCreateSpellView);
    }
    //清除训练中队列-宝石
    private void clickTrainTopFinishBtn()
    {
        //这里处理直接完成全部(宝石减少 并移除数据中的训练时间 回归到满地位子 刷新）
        bool isEnough = UIDataUtil.isEnoughResourse("Diamonds", finishTrainNowInt);
        // When diamonds suffice the queue is finished locally first, and only on success is the
        // server sent the cost and the diamond balance left after deducting it.
        if (isEnough)
        {
            bool isOk = uade.fastTrainArmys();
            if (isOk)
            {
                //保存之前服务器
                int resC = UIDataUtil.getResAfterReCount("Diamonds", -finishTrainNowInt);
                Net.Client().fastBuildSpell(finishTrainNowInt,resC);
                isChangeMidAndBot = true;
                // isChangeMidAndBot is set first so this refresh also rebuilds the middle and
                // bottom for the spells that were just completed.
                refreshCreateSpellView();
				
				// Reports the diamond purchase with a count of 1 and the amount spent.
				TaklingData.self.OnPurchase("花费宝石立即完成生产药水", 1, finishTrainNowInt);
            }
        }
        else
        {
            // When diamonds are short the panel closes with isReShowMainBot cleared, and the
            // buy-diamonds alert opens instead.
            isReShowMainBot = false;
            clickCloseView();
            UIDataUtil.costMoneyBuyDiaAlertView(uide);
        }
    }
    //mid==============================================================================mid
    //召唤兵中type=1 可创建 方法
    public CellBarrackArmy getCellInMid(int sid)
    {
        // Linear scan of createGrid's children for the first cell whose spell ID matches sid;
        // children without the component are skipped, and null is returned when none matches.
        CellBarrackArmy cell = null;
        int size = createGrid.transform.GetChildCount();
        for (int i = 0; i < size; i++)
        {
            Transform tran = createGrid.transform.GetChild(i);
            CellBarrackArmy ca = tran.GetComponent<CellBarrackArmy>();
            if (ca != null)
            {
                if (ca.uade.SpellOne.ID == sid)
                {
                    cell = ca;
                    break;
                }
            }
        }
        return cell;
    }
    private void refreshMidView()
    {
        // isChange starts as "production space left". While it is true it is replaced by the
        // resource check for each spell, and once false it stays false for the remaining spells in
        // canLst.
        int all = StorageStruct.my.getUsingSpellAllSpace();
        int capB = uide.bEntity.UnitProduction;
        bool isChange = all < capB;
        foreach (Database.Spell s in canLst)
        {
            CellBarrackArmy cell = getCellInMid(s.ID);
            if (cell != null)
            {
                if (isChange)
                {
                    isChange = UIDataUtil.isEnoughResourse(s.TrainingResource,s.TrainingCost);
                }
                // A cell is redrawn only when its availability changes, as view type 2 when
                // available or 3 when not, and isEnough records the new state.
                if (cell.isEnough != isChange)
                {
                    cell.curViewType = 2;
                    if (!isChange)
                    {
                        cell.curViewType = 3;
                    }
                    cell.refreshView();
                    cell.isEnough = isChange;
                }
            }
        }
        midDownView();
    }
    private void midView()
    {
        // Makeable spells fill the grid first, and the locked ones are appended from index
        // canLst.Count so they follow them.
        canLst = StorageStruct.my.getCanMakeSpell();
        ArrayList notLst = StorageStruct.my.getCanNotMakeSpell();
        UIGrid grid = createGrid.GetComponent<UIGrid>();
        resetList(grid, prefableCreate, canLst, typeof(CellBarrackArmy), canMakeSpellView);
        int asize = canLst.Count;
        appendList(grid, prefableCreate, notLst, typeof(CellBarrackArmy), asize, notMakeSpellView);
        midDownView();
    }
    private void midDownView()
    {
        string hasSpellsMS = data.DTexts.getStrByTid("TID_SPELLS_INSIDE");
        int spellsC = StorageStruct.my.getOwnSpellsSpaces();
        int allC = uide.bEntity.HousingSpace;
        // The template is filled twice in order, first with owned spell space and then with
        // housing capacity, for example 3 then 10.
        hasSpellsMS = UIDataUtil.getRepleaseStr(hasSpellsMS, spellsC);
        hasSpellsMS = UIDataUtil.getRepleaseStr(hasSpellsMS, allC);
        hasMS.text = hasSpellsMS;
        UIGrid grid = ownGrid.GetComponent<UIGrid>();
        resetList(grid, prefableOwn, StorageStruct.my.spells, typeof(CellOwnArmy), ownSpellView);
        // Placeholder slots, computed from the row width of 7 and the owned count, are appended
        // after the owned spell cells.
        int noneC = 7;//每行7个
        int ownC = StorageStruct.my.spells.Count;
        ArrayList noneLst = UIDataUtil.getNoneLstBy(noneC, ownC);
        appendList(grid, prefableOwn, noneLst, typeof(CellOwnArmy), ownC, notOwnSpellView);
    }

    private void canMakeSpellView(GameObject obj, object o)
    {
        CellBarrackArmy cb = obj.GetComponent<CellBarrackArmy>();
        cb.uade.SpellOne = (Database.Spell)o;
        cb.uade.StSF = uade.StSF;
        // View type 2 (selectable) when housing space exceeds the spell space in use, else 3; for
        // example, 10-10 = 0 gives 3.
        int space = (uide.bEntity.HousingSpace - StorageStruct.my.getUsingSpellAllSpace()) > 0 ? 2 : 3;//已拥有 + 生产的兵中>实际空间 不可选
        cb.initView(space, clickMakeSpell, spellInfoView);
    }
    /// <summary>
    /// cb 为左边法术 clickMakeSpell-创建生物方法
    /// </summary>
    /// <param name="cb"></param>
    private void clickMakeSpell(object o)
    {
        // Set before any refresh below, so the refresh also redraws the middle and bottom.
        isChangeMidAndBot = true;
        CellBarrackArmy cb = (CellBarrackArmy)o;
        int space = 0;
        space = StorageStruct.my.getUsingSpellAllSpace();
        space += cb.uade.SpellOne.HousingSpace;
        // The check is against UnitProduction, for example 4 in use plus a spell of 2 gives 6 <=
        // 6, which is allowed. If the check fails, nothing happens.
        bool isChange = space <= uide.bEntity.UnitProduction;//是生产兵数量
        if (isChange)
        {
            // If resources fall short, the player is offered to buy them with diamonds and the
            // panel refreshes afterwards.
            isChange = UIDataUtil.isEnoughResourse(cb.uade.SpellOne.TrainingResource, cb.uade.SpellOne.TrainingCost);
            if (isChange)
            {
                // The spell is added to the local queue, and the view refreshes only if that
                // succeeds.
                bool isOk = cb.uade.trainingNewArmyChangeLocal(1);//兵生产中添加
                if (isOk)
                {
                    refreshCreateSpellView();
                }
            }
            else
            {
                UIDataUtil.costDiaBuyResView(cb.uade, refreshCreateSpellView);
            }
        }
    }
    private void notMakeSpellView(GameObject obj, object o)
    {
        CellBarrackArmy cb = obj.GetComponent<CellBarrackArmy>();
        cb.uade.SpellOne = (Database.Spell)o;
        // Locked spells use view type 1, and clicking one shows the required forge level.
        cb.initView(1, clickNotMakeSpell, spellInfoView);
    }
    private void clickNotMakeSpell(object o)
    {
        CellBarrackArmy cb = (CellBarrackArmy)o;
        int sfl = cb.uade.SpellOne.SpellForgeLevel;
        string txt = data.DTexts.getStrByTid("TID_REQUIRED_SPELL_FORGE_LEVEL");
        string msg = UIDataUtil.getRepleaseStr(txt, sfl);
        // The required-level message appears as red HUD text with 1f passed as the last argument.
        SCfg.self.hudtxt.Add(msg, Color.red, 1f);
    }
    private void ownSpellView(GameObject obj, object o)
    {
        CellOwnArmy cb = obj.GetComponent<CellOwnArmy>();
        cb.uade.StSp = (StSpell)o;
        // lessenView is set before initView so the cell starts in that mode.
        cb.lessenView = true;
        cb.initView(0, null);
    }
    private void notOwnSpellView(GameObject obj, object o)
    {
        CellOwnArmy cb = obj.GetComponent<CellOwnArmy>();
        cb.lessenView = true;
        // Placeholder cells get view type 1, no data and no click callback.
        cb.initView(1, null);
    }

    //bot==============================================================================bot
    private void botView()
    {
        bool isView = true;
        botMS.gameObject.SetActive(isView);
        full1Lbl.gameObject.SetActive(!isView);
        full2Lbl.gameObject.SetActive(!isView);
        // "Has items" means the spell factory list exists and is not empty.
        bool isHas = StorageStruct.my.spellfactorys != null && StorageStruct.my.spellfactorys.Count > 0;
        string msg = string.Empty;
        if(isView)
        {
            botSSpr.color = Utl.newColor(150, 195, 214);
            if (isHas)
            {
                msg = data.DTexts.getStrByTid("TID_CANCLE_SPELL_INFO");
                // The cancel rate for the Magic data type is inserted into the message when items
                // are queued; otherwise a forge tip is shown.
                int rate = UIDataUtil.getRateByCancel(UIDataUtil.DataType.Magic);
                msg = UIDataUtil.getRepleaseStr(msg, rate);
            }
            else
            {
                msg = data.DTexts.getStrByTid("TID_TIP_SPELL_FORGE");
            }
            botMS.text = msg;
        }
        else
        {
            full1Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL");
            full2Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL_INFO");
            botSSpr.color = Color.red;
        }
    }
    //info==============================================================================info
    private void setSpellInfoState(bool bo)
    {
        // Info mode swaps the title for the back button, and spellInfo is toggled only once it has
        // been created.
        creatTit.gameObject.SetActive(!bo);
        btnBack.SetActive(bo);
        if (spellInfo != null)
        {
            spellInfo.SetActive(bo);
        }
    }
    private void spellInfoView(object o)
    {
        setSpellInfoState(true);
        UIArmsDataEntity ue = (UIArmsDataEntity)o;
        // Offset of the info view inside boxWrapObj.
        Vector3 psc = new Vector3(0, -35, -30);

        // Each call replaces spellInfo with the newly created view, and setSpellInfoState then
        // shows or hides that one.
        spellInfo = UICSpellInfo.preInitOneClanView(boxWrapObj, prefableUIC, ue, psc, false);

    }
    private void clickBackTo()
    {
        setSpellInfoState(false);
    }
}
