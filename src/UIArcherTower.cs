/// <summary>
/// Defense-building panel whose only addition is a static self holding the latest constructed
/// instance.
/// </summary>
public class UIArcherTower : UIDefenseBuild {
	#region singleton
	public static UIArcherTower self;
	#endregion singleton
	public UIArcherTower() {
		self = this;
	}

}
