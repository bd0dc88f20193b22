/*
 * A popup with two states chosen by isFighted. When isFighted is false it counts down bfiTimes and
 * shows the OK button only after the countdown runs out. When isFighted is true it reports the
 * attacks in StorageStruct.my.beFigthed, with the total score and one row per attack mail.
 * UIPBase.handleNetwork opens it either way: on login with a positive count, or after the mail
 * summary with isFighted set. Closing stops the countdown and sets isFighted back to false.
 */
using System;
using UnityEngine;
using Toolkit;
using data;

public  class UIPBeFightedNote : UIPBase
{

    /// <summary>
    /// Set by the constructor. UIPBase.handleNetwork sets bfiTimes or isFighted through it before
    /// showing the panel.
    /// </summary>
    public static UIPBeFightedNote self;
	private bool _isFighted;									//true 代表 已经完成烽火Note
	private int _bfiTimes;										//烽火持续时间

	public GameObject beFightingObj;							//正在验证你的人类信息
	public GameObject beFightedObj;								//你遭到攻击呢。
	public GameObject btnSureObj;								//确定按钮

	public GameObject bfdGridObj;								//烽火得分面板
	public GameObject bfdPrefableObj;							//单个克隆烽火得分条目

	public  UIPBeFightedNote()
	{
		self = this;
	}

	#region 控件
	//烽火得分相关控件
	public UILabel bfiWarning;									//警告
	public UILabel bfiWaringms;									//正在验证你的人类信息
	public UILabel bfiTimeMS;									//检验中
	public UILabel bfiTimeVal;									//计数

	public UILabel bfdTit;										//你遭到偷袭
	public UILabel bfdConTit;									//标题
	public UILabel bfdConMs;									//你的帝国遭遇多个城镇联合攻击
	public UILabel bfdScore;									//损失得分
	public UILabel bfdSoreVal;									//损失的得分值。

	public UILabel btnSureLab;									//此按钮文字
	#endregion
	#region 外部调用方法
	/// <summary>
	/// 点击空白处不关闭界面
	/// </summary>
	private void OnClick()
	{
	}
	/// <summary>
	/// 界面关闭 重置 isFighted  e前布尔值.
	/// </summary>
	public override void operateWhenCloseView()
	{
		base.operateWhenCloseView();
		isFighted = false;

		// Stops the repeating countdown so it does not keep running after the panel closes.
		CancelInvoke();

	}
	/// <summary>
	/// 无角落关闭。
	/// </summary>
	/// <returns><c>true</c>,    与 <c>false</c>.</returns>
	public override bool  isAddScaleEffect()
	{
		return false;
	}
	public bool isFighted{
		get{
			return _isFighted;
		}
		set{
			_isFighted = value;
		}
	}

	public int bfiTimes{
		get{
			return _bfiTimes;
		}
		set{
			_bfiTimes = value;
		}
	}
	#endregion

	#region 界面方法
	public override void initSelfView ()
	{
		//隐藏主界面按钮
		UIMainBotAnchor.self.hideBottomObj();
		base.initSelfView ();
		btnSureLab.text = DTexts.getStrByTid ("TID_BUTTON_OKAY");
		// Hidden at first. The attacked view shows it straight away, and the countdown shows it
		// when time runs out.
		btnSureObj.SetActive (false);

		setViewState ();

		if (isFighted) {
			initBeFightedView();		//初始化已经被攻击的界面
		}else{
			initBeFightingView();		//初始化攻击中界面。
		}
	}
	#region Button
	private void clickBtnSure()
	{
		if (isFighted) {
			StorageStruct.my.beFigthed = null;
		}
		clickCloseView();
	}
	#endregion
	#endregion

	#region 正在攻击中 界面方法
	/// <summary>
	/// 設置界面的狀態與 底部按鈕。
	/// </summary>
	void setViewState ()
	{
		beFightedObj.SetActive (isFighted);
		beFightingObj.SetActive (!isFighted);
        if (shaderSSpr != null)
        {
            shaderSSpr.gameObject.SetActive(isFighted);
        }

	}
	void initBeFightingView ()
	{
		bfiWarning.text = DTexts.getStrByTid ("TID_POPUP_HEADER_WARNING");
		bfiWaringms.text = DTexts.getStrByTid ("TID_POPUP_UNDER_ATTACK");
		bfiTimeMS.text = DTexts.getStrByTid ("TID_POPUP_TRY_AGAIN");
		bfiTimeVal.text = UIDataUtil.getTimeStrMS (bfiTimes);

		// The check stops a second InvokeRepeating from being scheduled when the panel is
		// refreshed while a countdown is still running.
		bool flagInv = IsInvoking ("beFightingTimeCountdown");
		if (!flagInv)
		{
			InvokeRepeating ("beFightingTimeCountdown", 1, 1);
		}
	}
	void beFightingTimeCountdown ()
	{
		// Takes 1000 off each second. For example, 2500 shows 1500 and then 500; the next tick
		// reaches -500, which stops the timer and shows OK. A value of 0 is still displayed, one
		// tick before the button appears.
		bfiTimes -= 1000;
		if (bfiTimes < 0)
		{
			CancelInvoke ("beFightingTimeCountdown");
			btnSureObj.SetActive (true);
		}else{
			bfiTimeVal.text = UIDataUtil.getTimeStrMS (bfiTimes);
		}
	}
	#endregion

	#region 已经被攻击 界面方法
	void initBeFightedView ()
	{
        btnSureObj.SetActive(true);
		bfdTit.text = DTexts.getStrByTid ("TID_YOU_HAVE_BEEN_ATTACKED");
		bfdConTit.text = DTexts.getStrByTid ("TID_YOU_HAVE_BEEN_ATTACKED_TITLE");
		bfdConMs.text = DTexts.getStrByTid ("TID_YOU_HAVE_BEEN_ATTACKED_HEADER");
		bfdScore.text = DTexts.getStrByTid ("TID_SCORE");

		// Relies on StorageStruct.my.beFigthed being set, which onMailsSummary checks before it
		// opens this view with isFighted true.
		bfdSoreVal.text = StorageStruct.my.beFigthed.allPoint + "";

        // Taken once before the list is built, so every row measures its age against the same
        // moment.
        nowtime = DateEx.newDateLong(false);
		UIGrid grid = bfdGridObj.GetComponent<UIGrid> ();
		resetList (grid, bfdPrefableObj, StorageStruct.my.beFigthed.lst, typeof(CellFighedScore), new InitCellDelegate (beFighedScoreView));
	}
    private long nowtime;
    /// <summary>
    /// 被攻击的界面，设置数据
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="o">O.</param>
	private void beFighedScoreView (GameObject obj, object o)
	{
		CellFighedScore cellFS = obj.GetComponent<CellFighedScore> ();
		StAttackMail sAM = (StAttackMail)o;
        // Each row shows the enemy level and name, plus the time since the mail was created,
        // measured from nowtime.
        cellFS.initView(sAM.enemyLvl, sAM.enemyUserName, nowtime - sAM.createTime);
	}
	#endregion
}
