/*
 * Draws the barracks panel from its building data. preInitView sets the label texts and hides an
 * old gain bar. specialInfoView or specialUpgradeView then draws the capacity against the top
 * level and fills the troop grid through initUnlockView, whose rows unlockView builds from
 * Database.Character entries.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Barracks info and upgrade panel: the training queue capacity (UnitProduction) and the troops
/// it trains now, or in the upgrade view the capacity gain and the troops the next level unlocks.
/// </summary>
public class UIBarrack : UIBuiding
{
	public static UIBarrack self;
	public GameObject prefableUnlock;
	public GameObject unlockGrid;
	public UILabel capLab;
	public UILabel unLockLab;
	public UISlider capBar;

	private string capStr = string.Empty;
	private GameObject capBarAdd;
	/// <summary>
	/// Set by initUnlockView before the grid is rebuilt, so that unlockView, called once per row,
	/// knows which view it serves.
	/// </summary>
	private bool isNewUnlock;

	public UIBarrack()
	{
		self = this;
	}

	public override void preInitView(bool isUp)
	{
		base.preInitView(isUp);
		capStr = data.DTexts.getStrByTid("TID_TRAINING_CAPACITY");
		// One label heads the unlock list in the upgrade view and the trainable troops in the info
		// view.
		unLockLab.text = data.DTexts.getStrByTid(isUp ? "TID_UNLOCK_BARRACK_UNIT" : "TID_BUTTON_TRAIN");
		if (capBarAdd != null) {
			capBarAdd.SetActive(false);
		}
	}

	public override void specialInfoView()
	{
		base.specialInfoView();
		Database.Building maxbe = data.DBuildings.maxLvl(uide.bEntity.GID);
		int cap = uide.bEntity.UnitProduction;
		capLab.text = UIDataUtil.getRepleaseStr(capStr, cap);
		// For 20 with a top level of 75, the bar is about 0.27.
		capBar.sliderValue = cap * 1f / maxbe.UnitProduction;
		if (UIDataUtil.currStUser != null) {
			// Without a current user the grid is not rebuilt and keeps the rows it had.
			initUnlockView(UIDataUtil.currStUser.getBarrckCanTrain(uide.stbEnt.id), false);
		}
	}

	public override void specialUpgradeView()
	{
		base.specialUpgradeView();
		Database.Building maxbe = data.DBuildings.maxLvl(uide.bEntity.GID);
		int cap = uide.bEntity.UnitProduction;
		float cf = cap * 1f / maxbe.UnitProduction;
		float next = 0;
		// Starts empty, so at the top level the grid is still rebuilt, from an empty list.
		ArrayList lst = new ArrayList();
		// At the top level there is no gain and nothing to unlock.
		if (maxbe.ID != uide.bEntity.ID) {
			// For 20 now and 25 next, with 75 at the top, the label reads "20+5" and the gain bar
			// is 5 / 75, about 0.07.
			next = uide.nextLvlBent.UnitProduction - cap;
			capLab.text = UIDataUtil.getRepleaseStr(capStr, cap + "+" + next);
			lst = StorageStruct.my.getBarrckNextLvlCanTrain(uide.stbEnt.id);
		} else {
			capLab.text = UIDataUtil.getRepleaseStr(capStr, cap);
		}
		initUnlockView(lst, true);
		capBar.sliderValue = cf;
		capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", cf, next / maxbe.UnitProduction);
	}

	private void initUnlockView(ArrayList lst, bool isNew)
	{
		isNewUnlock = isNew;
		resetList(unlockGrid.GetComponent<UIGrid>(), prefableUnlock, lst, typeof(CellUnLock), unlockView);
	}

	private void unlockView(GameObject obj, object o)
	{
		// Every item in the list must be a Database.Character; its Name picks the picture.
		string img = UIDataUtil.getArmyImgStr(((Database.Character)o).Name);
		obj.GetComponent<CellUnLock>().initView(isNewUnlock, 0, img, string.Empty, string.Empty, false);
	}
}
