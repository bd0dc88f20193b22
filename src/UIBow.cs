/// <summary>
/// Defense-building panel whose only addition is a static self holding the latest constructed
/// instance.
/// </summary>
public class UIBow : UIDefenseBuild {
	#region singleton
	public static UIBow self;
	#endregion singleton
	public UIBow() {
		self = this;
	}

}
