/*
 * Defense-building panel whose overrides each only call the UIDefenseBuild version, so info,
 * upgrade, close and network handling run the shared base code unchanged; static self holds the
 * latest constructed instance.
 */
using UnityEngine;

public class UICannon : UIDefenseBuild {
	#region singleton
	public static UICannon self;
	#endregion singleton
	public UICannon() {
		self = this;
	}
	public override void preInitView(bool isUp) {
		base.preInitView(isUp);
	}
	public override void specialInfoView() {
		base.specialInfoView();
	}
	public override void specialUpgradeView() {
		base.specialUpgradeView();
	}
	public override void specialOperateWhenCloseView() {
		base.specialOperateWhenCloseView();
	}
	public override void handleNetwork(NAbsPanel.OnNetWorkData netData) {
		base.handleNetwork(netData);
	}

}
