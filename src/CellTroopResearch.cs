using UnityEngine;

/// <summary>
/// A troop (uade.Army) or spell (uade.SpellOne) in the laboratory list with its level and the
/// cost of the next level. It is drawn grey when it is not unlocked yet, at its top level, or
/// needs a higher laboratory. A tap passes uade to the callback; on a cell the barracks, forge or
/// laboratory level still locks, it shows the level needed instead.
/// </summary>
public class CellTroopResearch : UIEventListener
{
	public GameObject lvlObj;
	public UISprite armySpr;
	public UISprite resSpr;
	public UILabel costLab;
	public UISlicedSprite bgSSpr;

	public UIArmsDataEntity uade = new UIArmsDataEntity();
	private CallbackWithParam exceFunClick;
	private string lockMsg;

	void OnClick()
	{
		if (lockMsg != null) {
			SCfg.self.hudtxt.Add(lockMsg, Color.red, 1f);
		} else if (exceFunClick != null) {
			exceFunClick(uade);
		}
	}

	public void initView(CallbackWithParam clickFun)
	{
		exceFunClick = clickFun;
		bool isArmy = uade.curDT == UIDataUtil.DataType.Army;
		string name = isArmy ? uade.Army.Name : uade.SpellOne.Name;
		string res = isArmy ? uade.Army.UpgradeResource : uade.SpellOne.UpgradeResource;
		int cost = isArmy ? uade.Army.UpgradeCost : uade.SpellOne.UpgradeCost;
		int lvl = isArmy ? uade.Army.Lvl : uade.SpellOne.Lvl;
		bool hasNext = isArmy ? uade.nextArmy != null : uade.nextSpell != null;
		bool isCan = hasNext && uade.isEnoughMakeLvl() && uade.isEnoughLabLvl();
		lockMsg = null;
		if (!uade.isEnoughMakeLvl()) {
			lockMsg = UIDataUtil.getRepleaseStr(isArmy ? "TID_REQUIRED_BARRACK_LEVEL" : "TID_REQUIRED_SPELL_FORGE_LEVEL", isArmy ? uade.Army.BarrackLevel : uade.SpellOne.SpellForgeLevel);
		} else if (hasNext && !uade.isEnoughLabLvl()) {
			lockMsg = UIDataUtil.getRepleaseStr("TID_REQUIRED_LABORATORY_LEVEL", isArmy ? uade.nextArmy.LaboratoryLevel : uade.nextSpell.LaboratoryLevel);
		}
		UIDataUtil.setArmyImgView(armySpr, name, 80, 80);
		resSpr.gameObject.SetActive(hasNext);
		costLab.text = hasNext ? cost + string.Empty : string.Empty;
		if (hasNext) {
			UIDataUtil.setUIImgAutoScale(resSpr, UIDataUtil.getResUIImgString(res), 24, 24);
			costLab.color = UIDataUtil.isEnoughResourse(res, cost) ? Color.white : Color.red;
		}
		int cnt = lvlObj.transform.GetChildCount();
		for (int i = 0; i < cnt; i++) {
			lvlObj.transform.GetChild(i).gameObject.SetActive(lvl > 1 && i < lvl);
		}
		UIDataUtil.setImgGrayOrNomor(armySpr, !isCan);
		bgSSpr.spriteName = isCan ? "shangcheng_wpdk" : "shangcheng_wpdk_grap";
	}
}
