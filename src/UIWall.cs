/// <summary>
/// Building panel whose only addition is a static self holding the latest constructed instance.
/// </summary>
public class UIWall : UIBuiding {
	#region singleton
	public static UIWall self;
	#endregion singleton
	public UIWall() {
		self = this;
	}
}
