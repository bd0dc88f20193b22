/*
 * Defense-building panel whose only addition is a static self holding the latest constructed
 * instance.
 */
using UnityEngine;

public class UITeslaTower : UIDefenseBuild {
	#region singleton
	public static UITeslaTower self;
	#endregion singleton
	public UITeslaTower() {
		self = this;
	}

}
