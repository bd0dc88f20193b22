using UnityEngine;

/// <summary>
/// Base of the building info panels. curViewType picks the view: 1 shows the upgrade view,
/// anything else the info view. The subclasses add their own rows through the special* methods.
/// </summary>
public class UIBuiding : UIPBase
{
	public int curViewType;
	public UILabel titleLab;
	public UILabel timeLab;

	public override void initSelfView()
	{
		base.initSelfView();
		bool isUp = curViewType == 1;
		preInitView(isUp);
		if (isUp) {
			specialUpgradeView();
		} else {
			specialInfoView();
		}
	}

	/// <summary>
	/// The title names the building, and in the upgrade view the time the next level takes.
	/// </summary>
	public virtual void preInitView(bool isUp)
	{
		titleLab.text = uide.getNameByObject();
		Database.Building next = uide.nextLvlBent;
		timeLab.text = isUp && next != null ? UIDataUtil.getTimeStrDHM(next.BuildTimeD, next.BuildTimeH, next.BuildTimeM) : string.Empty;
	}

	public virtual void specialInfoView()
	{
	}

	public virtual void specialUpgradeView()
	{
	}

	public override void operateWhenCloseView()
	{
		base.operateWhenCloseView();
		specialOperateWhenCloseView();
	}

	public virtual void specialOperateWhenCloseView()
	{
	}

	/// <summary>
	/// Whether a gem speed-up is running on this building now.
	/// </summary>
	public bool isSpeedUp()
	{
		return uide.getEndTimeForSpeed() > Toolkit.DateEx.newDateLong();
	}

	/// <summary>
	/// The upgrade button: UIDataUtil checks the builder and the cost and sends the request. When
	/// it refuses, the player is offered gems for the job closest to done if no builder is free,
	/// else for the missing resources (as the remove button does).
	/// </summary>
	private void clickUpgradeBtn()
	{
		bool started = uide.isCanUpgrade();
		clickCloseView();
		if (!started) {
			if (!UIDataUtil.isEnoughOrder()) {
				uide.costDiaBuyBuilderView();
			} else {
				uide.costDiaBuyResView();
			}
		}
	}
}
