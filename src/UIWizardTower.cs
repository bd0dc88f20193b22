/// <summary>
/// Defense-building panel whose only addition is a static self holding the latest constructed
/// instance.
/// </summary>
public class UIWizardTower : UIDefenseBuild {
	#region singleton
	public static UIWizardTower self;
	#endregion singleton
	public UIWizardTower() {
		self = this;
	}

}
