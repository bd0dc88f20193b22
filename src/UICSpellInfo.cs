/*
 * Finds or adds the spell panel under a parent, sets the spell data, the view mode and the upgrade
 * callback, and fills it through initSpellInfoView. That method picks the title and the shown
 * parts by isUpView. It then draws the stats and the damage and cost bars against the top-level
 * spell, adding gain bars only for an upgrade.
 */
using UnityEngine;

/// <summary>
/// Spell info sub-view, the spell twin of UICCharacter: picture, damage, radius, housing, brew
/// time and cost; with isUpView the next level's gains, the upgrade time and a button that calls
/// exceFunOnClickUp.
/// </summary>
public class UICSpellInfo : UIPBase
{
	public bool isUpView;
	public UISprite spellSpr;
	public UISlider damageBar;
	public UISlider costBar;
	public UILabel infoTit;
	public UILabel damageBarLab;
	public UILabel costLab;
	public UILabel radiusLab;
	public UILabel radiusValLab;
	public UILabel hsLab;
	public UILabel hsValLab;
	public UILabel TTime;
	public UILabel TTimeVal;
	public UILabel infoLab;
	public UILabel upBtnLab;
	public UILabel upTimeMS;
	public UILabel upTimeVal;
	public GameObject upBtnObj;
	public GameObject upTimeObj;
	public CallbackWithParam exceFunOnClickUp;

	private GameObject damAdd;
	private GameObject costAdd;

	private void OnClick() {}

	public override bool isAddScaleEffect()
	{
		return false;
	}

	/// <summary>
	/// Sets the three inputs before initSpellInfoView, which reads them; the panel is found again
	/// by its fixed name, like the clan views.
	/// </summary>
	public static GameObject preInitOneClanView(GameObject parent, GameObject selfPre, UIArmsDataEntity ua, Vector3 pos, bool isUp = false, CallbackWithParam clickUpBtn = null)
	{
		Transform tra = parent.transform.FindChild("Panel_SpellInfo");
		UICSpellInfo tip = null;
		if (tra != null) {
			tip = tra.GetComponent<UICSpellInfo>();
		}
		if (tip == null) {
			tra = NGUITools.AddChild(parent, selfPre).transform;
			tip = tra.GetComponent<UICSpellInfo>();
		}
		tip.exceFunOnClickUp = clickUpBtn;
		tip.uade = ua;
		tip.isUpView = isUp;
		tip.initSpellInfoView();
		tra.localPosition = pos;
		tra.name = "Panel_SpellInfo";
		return tra.gameObject;
	}

	/// <summary>
	/// Nothing is drawn without a spell, or in the upgrade view at the top level.
	/// </summary>
	public void initSpellInfoView()
	{
		// In these cases the method returns early and the panel keeps whatever it showed before.
		if (uade == null || uade.SpellOne == null || (isUpView && uade.nextSpell == null)) {
			return;
		}
		Database.Spell sp = uade.SpellOne;
		Database.Spell max = uade.MaxSpell;
		Database.Spell next = uade.nextSpell;
		infoLab.gameObject.SetActive(!isUpView);
		upBtnObj.SetActive(isUpView);
		upTimeObj.SetActive(isUpView);
		// The player's level for this spell; the upgrade title shows the level after it.
		int lvl = StorageStruct.my.getStSpellLvlBySpellGid(sp.GID);
		if (isUpView) {
			infoTit.text = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE"), lvl + 1);
			upTimeMS.text = data.DTexts.getStrByTid("TID_UPGRADE_TIME");
			// Hours to milliseconds, so 2 hours gives 7,200,000; the long literal keeps large hour
			// counts from overflowing int.
			upTimeVal.text = UIDataUtil.getTimeStrDHM(sp.UpgradeTimeH * 3600000L);
			upBtnLab.text = sp.UpgradeCost + string.Empty;
			// upNeedMap must hold a bool under this key, or the cast throws; the cost turns red
			// when it is false.
			upBtnLab.color = (bool)uade.upNeedMap["isEnough"] ? Color.white : Color.red;
		} else {
			string tit = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_ITEM_LEVEL"), data.DTexts.getStrByTid(sp.TID));
			infoTit.text = UIDataUtil.getRepleaseStr(tit, lvl);
			infoLab.text = uade.getInfo();
		}
		UIDataUtil.setArmyImgView(spellSpr, sp.Name, 200, 200);
		radiusLab.text = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE");
		radiusValLab.text = uade.getDamageHealType();
		hsLab.text = data.DTexts.getStrByTid("TID_INFO_HOUSING");
		hsValLab.text = sp.HousingSpace + string.Empty;
		TTime.text = data.DTexts.getStrByTid("TID_INFO_TRAINING_TIME");
		// Seconds to milliseconds, on the same scale as the upgrade time.
		TTimeVal.text = UIDataUtil.getTimeStrMS(sp.TrainingTime * 1000L);

		// Bars are the stat over the top level's; the upgrade view adds the gain behind them.
		int dam = Mathf.Abs(sp.Damage), maxDam = Mathf.Abs(max.Damage);
		// A top-level value of 0 gives an empty bar instead of a division by zero; damage 80
		// against 200 gives a bar of 0.4.
		float damBl = maxDam > 0 ? (float)dam / maxDam : 0;
		float costBl = max.TrainingCost > 0 ? (float)sp.TrainingCost / max.TrainingCost : 0;
		float damAddV = 0, costAddV = 0;
		string damTip = data.DTexts.getStrByTid("TID_DPS");
		string costTip = data.DTexts.getStrByTid("TID_TRAIN_COST");
		if (isUpView) {
			// With next-level damage 100, the gain is 20 and its bar adds 20 / 200 = 0.1; the cost
			// gain works the same way.
			damAddV = Mathf.Abs(next.Damage) - dam;
			costAddV = next.TrainingCost - sp.TrainingCost;
			damTip = UIDataUtil.getRepleaseStr(damTip, dam + " + " + damAddV);
			costTip = UIDataUtil.getRepleaseStr(costTip, sp.TrainingCost + " + " + costAddV);
		} else {
			damTip = UIDataUtil.getRepleaseStr(damTip, dam);
			costTip = UIDataUtil.getRepleaseStr(costTip, sp.TrainingCost);
		}
		// A second replacement on the same text adds the resource name after the amount.
		costTip = UIDataUtil.getRepleaseStr(costTip, UIDataUtil.getResName(sp.TrainingResource));
		damageBarLab.text = damTip;
		damageBar.sliderValue = damBl;
		costLab.text = costTip;
		costBar.sliderValue = costBl;
		// Gain bars kept from an earlier upgrade view are hidden first, so the info view never
		// shows a stale gain.
		if (damAdd != null) {
			damAdd.SetActive(false);
		}
		if (costAdd != null) {
			costAdd.SetActive(false);
		}
		if (isUpView) {
			damAdd = addUISliderNextView(damAdd, damageBar, "damAddSpr", damBl, maxDam > 0 ? damAddV / maxDam : 0);
			costAdd = addUISliderNextView(costAdd, costBar, "costAddSpr", costBl, max.TrainingCost > 0 ? costAddV / max.TrainingCost : 0);
		}
		gameObject.SetActive(true);
	}

	private void clickUpgradeBtn()
	{
		if (exceFunOnClickUp != null) {
			// Passes no argument, so the callback must take what it needs from elsewhere.
			exceFunOnClickUp(null);
		}
	}
}
