using UnityEngine;

/// <summary>
/// A troop (uade.Army) or spell (uade.SpellOne) to train. curViewType 1 is locked, 2 can be
/// made, 3 is blocked (no room or too few resources) and drawn grey. A tap passes the cell to the
/// click callback; the info button passes uade to the info callback.
/// </summary>
public class CellBarrackArmy : UIEventListener
{
	public GameObject lvlObj;
	public UISprite armySpr;
	public UISprite resSpr;
	public UILabel costLab;
	public UISlicedSprite bgSSpr;

	public UIArmsDataEntity uade = new UIArmsDataEntity();
	public int curViewType;
	public bool isEnough;
	private CallbackWithParam exceFunClick, exceFunInfo;

	void OnClick()
	{
		// During the guide only the cell the arrow points at reacts.
		if (!UIPGuide.self.isOnClick(gameObject)) {
			return;
		}
		if (exceFunClick != null) {
			exceFunClick(this);
		}
	}

	private void clickInfoBtn()
	{
		if (exceFunInfo != null) {
			exceFunInfo(uade);
		}
	}

	public void initView(int vt, CallbackWithParam clickFun, CallbackWithParam infoFun)
	{
		curViewType = vt;
		exceFunClick = clickFun;
		exceFunInfo = infoFun;
		isEnough = vt == 2;
		refreshView();
	}

	public void refreshView()
	{
		bool isArmy = uade.curDT == UIDataUtil.DataType.Army;
		string name = isArmy ? uade.Army.Name : uade.SpellOne.Name;
		string res = isArmy ? uade.Army.TrainingResource : uade.SpellOne.TrainingResource;
		int cost = isArmy ? uade.Army.TrainingCost : uade.SpellOne.TrainingCost;
		int lvl = isArmy ? uade.Army.Lvl : uade.SpellOne.Lvl;
		UIDataUtil.setArmyImgView(armySpr, name, 80, 80);
		bool isLock = curViewType == 1;
		resSpr.gameObject.SetActive(!isLock);
		costLab.text = isLock ? string.Empty : cost + string.Empty;
		if (!isLock) {
			UIDataUtil.setUIImgAutoScale(resSpr, UIDataUtil.getResUIImgString(res), 24, 24);
			costLab.color = UIDataUtil.isEnoughResourse(res, cost) ? Color.white : Color.red;
		}
		int cnt = lvlObj.transform.GetChildCount();
		for (int i = 0; i < cnt; i++) {
			lvlObj.transform.GetChild(i).gameObject.SetActive(!isLock && lvl > 1 && i < lvl);
		}
		UIDataUtil.setImgGrayOrNomor(armySpr, curViewType != 2);
		bgSSpr.spriteName = curViewType == 2 ? "shangcheng_wpdk" : "shangcheng_wpdk_grap";
	}
}
