using UnityEngine;

/// <summary>
/// One queue entry of a barracks (uade.curStCFItem) or spell forge (uade.StSFItem). The head of
/// the queue shows the time left for its current unit, counted from begTime. A tap cancels one
/// unit through the callback, which gets uade.
/// </summary>
public class CellTrainingArmy : UIEventListener
{
	public UISprite armySpr;
	public UILabel numLab;
	public UILabel timeLab;
	public UISlider timeBar;

	public UISubstanceDataEntity uide;
	public UIArmsDataEntity uade = new UIArmsDataEntity();
	public long begTime;
	private bool isHead;
	private CallbackWithParam exceFunCancel;

	void OnClick()
	{
		if (exceFunCancel != null) {
			exceFunCancel(uade);
		}
	}

	public void initView(bool isHead, CallbackWithParam cancelFun)
	{
		this.isHead = isHead;
		exceFunCancel = cancelFun;
		bool isArmy = uade.curDT == UIDataUtil.DataType.Army;
		UIDataUtil.setArmyImgView(armySpr, isArmy ? uade.Army.Name : uade.SpellOne.Name, 60, 60);
		numLab.text = "x" + (isArmy ? uade.curStCFItem.num : uade.StSFItem.num);
		timeLab.gameObject.SetActive(isHead);
		timeBar.gameObject.SetActive(isHead);
	}

	/// <summary>
	/// Time per unit in ms is the training time over the speed multiple (troops also less the
	/// clan god bonus), as the barracks and forge timers count it.
	/// </summary>
	public void changeTime()
	{
		if (!isHead) {
			return;
		}
		bool isArmy = uade.curDT == UIDataUtil.DataType.Army;
		long total = (isArmy ? uade.Army.TrainingTime : uade.SpellOne.TrainingTime) * 1000L / uide.getSpeedMultiple();
		if (isArmy) {
			total = uade.productArmyEffectByGod(total);
		}
		long sp = Toolkit.DateEx.newDateLong(false) - begTime;
		timeLab.text = UIDataUtil.getTimeStrMS(System.Math.Max(0, total - sp), false);
		timeBar.sliderValue = total > 0 ? Mathf.Clamp01((float)sp / total) : 1f;
	}
}
