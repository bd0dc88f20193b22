using UnityEngine;

/// <summary>
/// Singleton set from the constructor, so self points at the most recently constructed instance;
/// all behaviour comes from UIDefenseBuild.
/// </summary>
public class UIMortar : UIDefenseBuild {
	#region singleton
	public static UIMortar self;
	#endregion singleton
	public UIMortar() {
		self = this;
	}

}
