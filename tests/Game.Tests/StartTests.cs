/*
 * Checks the first launch, where a new player logs in and lands on the home village with its
 * starting buildings and resources, and checks the cloud transition home, which must end with its
 * white flash faded out and hidden.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void StartLogsInANewPlayerAndOpensTheHomeVillage()
	{
		string screen = run("wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\nwait 5\nscreen UI Root/UIPMyAnchor\n");

		Assert.Same(UIPMyAnchor.self, NPanelManager.topPanel);
		Assert.StartsWith("Chief", StorageStruct.my.name);
		// A new village has 22 buildings and 5 obstacles, and the HUD shows 5000 gold and 500
		// gems.
		Assert.Equal(22, STown.buildings.Count);
		Assert.Equal(5, StorageStruct.my.obstacles.Count);
		Assert.Contains("unameLab \"" + StorageStruct.my.name + "\"", screen);
		Assert.Contains("goldLab \"5000\"", screen);
		Assert.Contains("bsLab \"500\"", screen);
	}

	[Fact]
	public void CloudTransitionHomeEndsWithTheWhiteFlashFadedOut()
	{
		login();
		GameObject white = UIPCloud.self.whiteSSpr.gameObject;
		UIDataUtil.goToSelfView(null, false);

		Assert.True(until(() => !white.activeSelf && !UIPCloud.self.gameObject.activeSelf, 10));
		Assert.Same(UIPMyAnchor.self, NPanelManager.topPanel);
		// The flash has faded fully to zero alpha and is not merely hidden.
		Assert.Equal(0f, UIPCloud.self.whiteSSpr.alpha);
	}
}
