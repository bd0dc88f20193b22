/*
 * Fills the shared attribute panel of defense buildings from the current building entity,
 * uide.bEntity. preInitView writes range, target kinds, preferred target with an optional damage
 * bonus, and damage type. specialInfoView and specialUpgradeView show current damage as a slider
 * fraction of the max-level building's damage. The upgrade view also adds a segment for the next
 * level's gain. damPerAddObj keeps that segment between calls so preInitView can hide it when the
 * panel is reopened.
 */
using UnityEngine;
using Database;

public class UIDefenseBuild : UIBuiding {
	public UISlider damPerBar;
	public UILabel damPerLab;
	
	public UILabel attrRange;
	public UILabel attrRangeVal;
	public UILabel attrTarget;
	public UILabel attrTargetVal;
	public UILabel attrDamType;
	public UILabel attrDamTypeVal;
	public UILabel attrFaTar;
	public UILabel attrFaTarVal;
	/// <summary>
	/// Upgrade-gain segment returned by addUISliderNextView; null until specialUpgradeView first
	/// runs, then passed back in on later upgrade views.
	/// </summary>
	private GameObject damPerAddObj;
	
	public UIDefenseBuild() {
	}
	public override void preInitView(bool isUp) {
		base.preInitView(isUp);
		attrRange.text = data.DTexts.getStrByTid("TID_INFO_RANGE");
		attrTarget.text = data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE");
		attrFaTar.text = data.DTexts.getStrByTid("TID_INFO_PREFERRED_TARGET");
		attrDamType.text = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE");
		
		// AttackRange is scaled down by 100 before being substituted into the range text.
		attrRangeVal.text = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_INFO_RANGE_VALUE"),uide.bEntity.AttackRange / 100);
		attrTargetVal.text = UIDataUtil.getAttackTarget(uide.bEntity.GroundTargets,uide.bEntity.AirTargets);
		string preferTarget = UIDataUtil.getAttackFaTarget(uide.bEntity.PreferredTarget);
		
		// The bonus text is appended only for a positive modifier; zero or negative leaves just
		// the target name.
		if(uide.bEntity.PreferredTargetDamageMod > 0) {
			string preferTargetMu = data.DTexts.getStrByTid("TID_PREFERRED_TARGET_DAMAGE_BONUS");
			preferTargetMu = UIDataUtil.getRepleaseStr(preferTargetMu,uide.bEntity.PreferredTargetDamageMod);
			preferTarget += preferTargetMu;
		}
		attrFaTarVal.text = preferTarget;
		attrDamTypeVal.text = UIDataUtil.getAttackDamageHealType(uide.bEntity.DamageRadius);
		// Hides a segment left over from an earlier upgrade view, because the same panel can
		// reopen as an info view.
		if(damPerAddObj != null) {
			damPerAddObj.SetActive(false);
		}
	}
	public override void specialInfoView() {
		base.specialInfoView();
		Database.Building maxLvlBild = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		string dpsDesc = data.DTexts.getStrByTid("TID_DPS");
		damPerLab.text = UIDataUtil.getRepleaseStr(dpsDesc,uide.bEntity.Damage);
		// Multiplying by 1.0f forces float division: damage 40 against a max-level 80 gives 0.5 on
		// the slider.
		float per = uide.bEntity.Damage * 1.0f / maxLvlBild.Damage;
		damPerBar.sliderValue = per;
	}
	public override void specialUpgradeView() {
		base.specialUpgradeView();
		Database.Building maxLvlBild = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		string dpsDesc = data.DTexts.getStrByTid("TID_DPS");
		float per = uide.bEntity.Damage * 1.0f / maxLvlBild.Damage;
		int next = 0;
		// Comparing IDs detects the top level; only below it is the next level's damage read, e.g.
		// 40 now and 52 next shows "40+12".
		if(maxLvlBild.ID != uide.bEntity.ID) {
			next = uide.nextLvlBent.Damage - uide.bEntity.Damage;
			dpsDesc = UIDataUtil.getRepleaseStr(dpsDesc,(uide.bEntity.Damage + "+" + next));
		} else {
			dpsDesc = UIDataUtil.getRepleaseStr(dpsDesc,uide.bEntity.Damage);
		}
		damPerLab.text = dpsDesc;
		damPerBar.sliderValue = per;
		// The second fraction is the gain relative to max damage, e.g. 12 / 80 = 0.15 after the
		// current 0.5; at max level next stays 0, so 0 is passed.
		addNextdamPerView(per,next * 1.0f / maxLvlBild.Damage);
	}
	private void addNextdamPerView(float bl1,float bl2) {
		damPerAddObj = addUISliderNextView(damPerAddObj,damPerBar,"damPreAddSpr",bl1,bl2);
	}
	public override void specialOperateWhenCloseView() {
		base.specialOperateWhenCloseView();
	}
}
