/*
 * Fills the clan castle panel from its building data. preInitView reads the label texts and hides
 * what does not belong to the view. specialInfoView or specialUpgradeView then draws the capacity
 * bar and label. handleNetwork redraws the info view when the clan troops list arrives.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Clan castle info and upgrade panel, like UITroopHourse: the clan troops inside against the
/// castle's HousingSpace, or in the upgrade view the capacity gain.
/// </summary>
public class UIAllianceCastle : UIBuiding
{
	/// <summary>
	/// Set by the constructor, so it points at the most recently built panel.
	/// </summary>
	public static UIAllianceCastle self;
	public GameObject prefableArmy;
	public GameObject armyGrid;
	public UILabel capLab;
	public UILabel troopLab;
	public UISlider capBar;

	private string capStr = string.Empty;
	private GameObject capBarAdd;

	public UIAllianceCastle()
	{
		self = this;
	}

	/// <summary>
	/// The clan troops list arrives later; it is redrawn when the info view is open.
	/// </summary>
	public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
	{
		base.handleNetwork(netData);
		if (netData.interfaceName == "onGetNAllianceCharacters" && curViewType != 1 && uide != null) {
			specialInfoView();
		}
	}

	public override void preInitView(bool isUp)
	{
		base.preInitView(isUp);
		// Read here and used by both views below, which put the numbers into it.
		capStr = data.DTexts.getStrByTid("TID_UNIT_STORAGE_CAPACITY_ALL");
		troopLab.text = data.DTexts.getStrByTid("TID_HOUSING_TROOPS_INSIDE");
		troopLab.gameObject.SetActive(!isUp);
		armyGrid.SetActive(!isUp);
		// The gain bar survives between uses of the panel, so one drawn by an earlier upgrade view
		// is hidden here.
		if (capBarAdd != null) {
			capBarAdd.SetActive(false);
		}
	}

	public override void specialInfoView()
	{
		base.specialInfoView();
		StUser st = UIDataUtil.currStUser;
		if (st == null) {
			return;
		}
		// A missing troop list counts as empty, which shows 0 and an empty grid.
		ArrayList lst = st.allianceCharacters != null ? st.allianceCharacters : new ArrayList();
		int own = st.getArmySpaceByLst(lst);
		int all = uide.bEntity.HousingSpace;
		capLab.text = UIDataUtil.getRepleaseStr(capStr, own + "/" + all);
		// For 15 of 30 the bar is 0.5; a HousingSpace of 0 leaves it at 0 instead of dividing.
		capBar.sliderValue = all > 0 ? own * 1f / all : 0;
		resetList(armyGrid.GetComponent<UIGrid>(), prefableArmy, lst, typeof(CellOwnArmy), armyView);
	}

	private void armyView(GameObject obj, object o)
	{
		CellOwnArmy coa = obj.GetComponent<CellOwnArmy>();
		coa.uade.StCh = (StCharacter)o;
		coa.initView(0);
	}

	public override void specialUpgradeView()
	{
		base.specialUpgradeView();
		Database.Building entMax = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		int cap = uide.bEntity.HousingSpace;
		// For capacity 20, next level 25 and top level 40, the label reads "20+5", the bar 0.5 and
		// the gain 5 / 40 = 0.125. At the top level next stays 0, so the gain passed on is 0.
		float cf = cap * 1f / entMax.HousingSpace;
		float next = 0;
		if (entMax.ID != uide.bEntity.ID) {
			next = uide.nextLvlBent.HousingSpace - cap;
			capLab.text = UIDataUtil.getRepleaseStr(capStr, cap + "+" + next);
		} else {
			capLab.text = UIDataUtil.getRepleaseStr(capStr, cap);
		}
		capBar.sliderValue = cf;
		capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", cf, next / entMax.HousingSpace);
	}
}
