using UnityEngine;

/// <summary>
/// One owned troop (uade.StCh) or spell (uade.StSp) with its count and level stars; view type 1
/// is an empty slot. lessenView draws the icon smaller.
/// </summary>
public class CellOwnArmy : UIEventListener
{
	public GameObject contObj;
	public GameObject lvlObj;
	public UISprite armySpr;
	public UILabel numLab;

	public UIArmsDataEntity uade = new UIArmsDataEntity();
	public bool lessenView;
	private CallbackWithParam exceFunClick;

	void OnClick()
	{
		if (exceFunClick != null) {
			exceFunClick(this);
		}
	}

	public void initView(int vt, CallbackWithParam clickFun = null)
	{
		exceFunClick = clickFun;
		string name = null;
		int num = 0, lvl = 0;
		if (vt != 1) {
			if (uade.StCh != null && uade.Army != null) {
				name = uade.Army.Name;
				num = uade.StCh.num;
				lvl = uade.Army.Lvl;
			} else if (uade.StSp != null && uade.SpellOne != null) {
				name = uade.SpellOne.Name;
				num = uade.StSp.num;
				lvl = uade.SpellOne.Lvl;
			}
		}
		bool isCont = name != null;
		contObj.SetActive(isCont);
		if (!isCont) {
			return;
		}
		float wh = lessenView ? 50 : 70;
		UIDataUtil.setArmyImgView(armySpr, name, wh, wh);
		numLab.text = "x" + num;
		// Stars for levels above 1, one child each.
		int cnt = lvlObj.transform.GetChildCount();
		for (int i = 0; i < cnt; i++) {
			lvlObj.transform.GetChild(i).gameObject.SetActive(lvl > 1 && i < lvl);
		}
		lvlObj.SetActive(true);
	}
}
