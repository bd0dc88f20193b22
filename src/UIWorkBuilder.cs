/// <summary>
/// Adds nothing to UIBuiding except storing the newest instance in self.
/// </summary>
public class UIWorkBuilder : UIBuiding
{
	public static UIWorkBuilder self;
	public UIWorkBuilder()
	{
		self = this;
	}
}
