
/// <summary>
/// Shows the troop housing building's panel. preInitView loads the capacity text and hides the
/// troops label in upgrade mode. specialInfoView shows used against total housing space and lists
/// owned troops, followed by placeholder cells up to the number of troop kinds. specialUpgradeView
/// compares current capacity with the maximum level and shows the gain from the next level. Grid
/// cells are built by resetList and appendList through the haveArmyView and haveNotArmyView
/// callbacks.
/// </summary>
public class UITroopHourse : UIBuiding
{
	public static UITroopHourse self;
	public UnityEngine.GameObject prefableArmy;
	public UnityEngine.GameObject armyGrid;
	public UILabel capLab;
	public UILabel troopLab;
	public UISlider capBar;
	private UnityEngine.GameObject capBarAdd;
	private string capStr = string.Empty;
	public UITroopHourse()
	{
		self = this;
	}
	
	public override void preInitView(bool isUp)
	{
		base.preInitView(isUp);
		capStr = data.DTexts.getStrByTid("TID_UNIT_STORAGE_CAPACITY_ALL");
		troopLab.text = data.DTexts.getStrByTid("TID_HOUSING_TROOPS_INSIDE");
		troopLab.gameObject.SetActive(!isUp);
		if (capBarAdd != null) {
			capBarAdd.SetActive(false);
		}
	}
	
	public override void specialInfoView()
	{
		base.specialInfoView();
		if (UIDataUtil.currStUser != null) {
			int ownCp = UIDataUtil.currStUser.getOwnCharacetersSpace();
			int thAllCp = UIDataUtil.currStUser.getTroopHouseAllSpace();
			float capBarV = 0;
			// Fill ratio: 120 used of 200 gives 0.6 and the text "120/200".
			capBarV = ownCp * 1f / thAllCp;
			
			capLab.text = UIDataUtil.getRepleaseStr(capStr, (ownCp + "/" + thAllCp));
			capBar.sliderValue = capBarV;
			
			UIGrid grid = armyGrid.GetComponent<UIGrid>();
			int sucId = data.DCharacters.getKindNum();
			System.Collections.ArrayList sur = new System.Collections.ArrayList();
			if (UIDataUtil.currStUser.characters != null) {
				sur = UIDataUtil.currStUser.characters;
			}
			int readyLong = sur.Count;
			resetList(grid, prefableArmy, sur, typeof(CellOwnArmy), haveArmyView);
			
			// Placeholders start at index readyLong, after the owned troops.
			System.Collections.ArrayList nur = UIDataUtil.getNoneLstBy(sucId, readyLong);
			appendList(grid, prefableArmy, nur, typeof(CellOwnArmy), readyLong, haveNotArmyView);
		}
	}
	
	private void haveArmyView(UnityEngine.GameObject obj, object o)
	{
		CellOwnArmy coa = obj.GetComponent<CellOwnArmy>();
		coa.uade.StCh = (StCharacter)o;
		coa.initView(0);
	}
	
	private void haveNotArmyView(UnityEngine.GameObject obj, object o)
	{
		CellOwnArmy coa = obj.GetComponent<CellOwnArmy>();
		coa.initView(1);
	}
	
	public override void specialUpgradeView()
	{
		base.specialUpgradeView();
		Database.Building entMax = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		float capBarV = 0;
		string capStrV = string.Empty;
		float nextBarV = 0;
		// Bar fraction against the max level: 25 of 50 space is 0.5. With the next level at 35,
		// the text shows "25+10" and the added segment is 10/50 = 0.2.
		capBarV = uide.bEntity.HousingSpace * 1f / entMax.HousingSpace;
		// At max level there is no gain, so nextBarV stays 0.
		if (entMax.ID != uide.bEntity.ID) {
			nextBarV = uide.nextLvlBent.HousingSpace - uide.bEntity.HousingSpace;
			capStrV = UIDataUtil.getRepleaseStr(capStr, (uide.bEntity.HousingSpace + "+" + nextBarV));
		} else {
			capStrV = UIDataUtil.getRepleaseStr(capStr, uide.bEntity.HousingSpace);
		}
		capLab.text = capStrV;
		capBar.sliderValue = capBarV;
		addNextCapView(capBarV, nextBarV / entMax.HousingSpace);
	}
	
	private void addNextCapView(float bl1, float bl2)
	{
		capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", bl1, bl2);
	}
}
