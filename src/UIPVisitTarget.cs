using UnityEngine;

/// <summary>
/// HUD while visiting another village: the visited player (StorageStruct.targert) and a button
/// back to the own village.
/// </summary>
public class UIPVisitTarget : UIPBase
{
	public static UIPVisitTarget self;
	public UILabel nameLab;
	public UILabel lvlLab;
	public UILabel pointsLab;
	public UILabel clanNmLab;
	public UILabel btnHomeLab;
	public UISprite clanIconSpr;
	public GameObject clanInfoObj;

	public UIPVisitTarget()
	{
		self = this;
	}

	public override bool isAddBoxCollider()
	{
		return false;
	}

	public override bool isAddScaleEffect()
	{
		return false;
	}

	public override void initSelfView()
	{
		base.initSelfView();
		btnHomeLab.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
		StUser t = StorageStruct.targert;
		if (t == null) {
			return;
		}
		nameLab.text = t.name;
		lvlLab.text = t.lvl + string.Empty;
		pointsLab.text = t.points + string.Empty;
		bool hasClan = t.alliance != null && t.alliance.id > 0;
		if (hasClan) {
			clanNmLab.text = t.alliance.name;
			UIDataUtil.setUIImgAutoScale(clanIconSpr, UIOwnerAC.getClanIconImgStr(t.alliance.icon), 0, 0);
		}
		clanInfoObj.SetActive(hasClan);
	}

	/// <summary>
	/// Back home through the cloud, as UIPAttackTarget does before an attack starts.
	/// </summary>
	public void clickGoToHome()
	{
		UIDataUtil.goToSelfView(new CallbackNoneParam(self.clickCloseView), true);
	}
}
