/*
 * Drives the shop, the missing-resource dialog, tasks and the events panel through scripted UI
 * commands, from a logged-in player. Each test checks what the screen shows and how the stored
 * gem, gold and other counts change. Table rows are addressed by their zero-padded index under the
 * scroll list, and events views under the activity panel. Where a reply comes back asynchronously,
 * the tests wait with until instead of a fixed delay.
 */
using System;
using System.Collections;
using System.IO;
using CocService;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	const string cells = "UI Root/UIRootCameraScroll/listOffsetObj/UITableView/";
	const string events = "UI Root/UIPActivity/";

	/// <summary>Runs the commands with the console caught; returns what the program and the game printed.</summary>
	string runLogged(string commands)
	{
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			// Both the script output and anything printed to the console during the run are
			// returned, so messages that only reach the console can be asserted.
			return run(commands) + log;
		} finally {
			// The previous writer is restored even when run throws, so a failing test does not
			// leave later output captured.
			Console.SetOut(was);
		}
	}

	/// <summary>Logs in and opens the events panel once the server's activity list has come.</summary>
	void openEvents()
	{
		// Clearing the list first means the wait below only passes once a fresh list of 7
		// activities has arrived after this login.
		StorageStruct.my.activitys = null;
		login();
		Assert.True(until(() => StorageStruct.my.activitys != null && StorageStruct.my.activitys.Count == 7));
		run("click UI Root/UIPMyAnchor/clickAcitivity\nwait 0.5\n");
	}

	[Fact]
	public void GemPurchaseStaysUnpaidOnTheChannelAndTheNonePathAndDeliveryBringsTheServersTotal()
	{
		login();
		run("click UI Root/UIPMyAnchor/clickAddDia\nwait 0.5\n");
		string mi = runLogged("click " + cells + "00000\nwait 1\n");

		// On the "mi" channel the purchase only prints a message and no gems are added, so the
		// count stays at 500.
		Assert.Contains("ChannelMI: no payment service here", mi);
		Assert.Equal(500, StorageStruct.my.diamond);

		SCfg.channel = "none";
		try {
			run("click " + cells + "00001\n");
			Assert.True(until(() => NPanelManager.topPanel != UIPShop.self));
		} finally {
			// The channel is put back to "mi" even if the wait fails, so later tests see the usual
			// channel.
			SCfg.channel = "mi";
		}
		// On the "none" path the shop closes, yet the gem count is unchanged and no success
		// message is shown.
		Assert.Equal(500, StorageStruct.my.diamond);
		Assert.DoesNotContain("hud: Purchase successful", run("screen UI Root/UIPMyAnchor/bsLab\n"));

		// A paid order announced by the heartbeat: the client takes the server's gem total.
		StorageStruct.my.diamond = 0;
		// Heartbeat type 3 makes the client fetch the gem total, which brings it from the 0 set
		// above back to the server's 500.
		HeartBeat.callback(new NHeartBeat { types = new ArrayList { 3 } });
		Assert.True(until(() => StorageStruct.my.diamond == 500));
		Assert.Contains("hud: Purchase successful", run("screen UI Root/UIPMyAnchor/bsLab\n"));
	}

	[Fact]
	public void ResourcePackAndShieldCostGemsAndTheBoughtShieldCoolsDown()
	{
		login();
		StorageStruct.my.gold = 4000;
		string packs = run("click UI Root/UIPMyAnchor/clickAddDia\nwait 0.5\nscreen " + cells + "00002\n");
		// The third pack gives 500 gold for 3 gems.
		Assert.Contains("viewResVal \"500 Gold\"", packs);
		Assert.Contains("viewXhVal \"3\"", packs);

		run("click " + cells + "00002\n");
		// Buying it adds the pack to the 4000 gold and takes 3 gems: 4000 + 500 = 4500 gold and
		// 500 − 3 = 497 gems.
		Assert.True(until(() => StorageStruct.my.gold == 4500 && StorageStruct.my.diamond == 497));

		run("click UI Root/UIPMyAnchor/clickAddShield\nwait 0.5\n");
		// With 497 gems the third shield is out of reach, while the first costs 100 and leaves
		// 397.
		Assert.Contains("hud: Not enough gems!", run("click " + cells + "00002\nwait 0.1\nscreen UI Root/UIPShop/secLab_B\n"));
		run("click " + cells + "00000\n");
		// The bought shield lasts more than 23 hours.
		Assert.True(until(() => StorageStruct.my.shield > 23 * 3600000L && StorageStruct.my.diamond == 397));

		string shields = run("click UI Root/UIPMyAnchor/clickAddShield\nwait 0.5\nscreen " + cells + "00000\n");
		// The bought shield's row is shown greyed with its remaining cooldown, and clicking it
		// again costs nothing.
		Assert.Contains("mainBG [shangcheng_wpdk_grap]", shields);
		Assert.Contains("viewOrdVal \"22h59m\"", shields);
		run("click " + cells + "00000\nwait 0.5\n");
		Assert.Equal(397, StorageStruct.my.diamond);
	}

	[Fact]
	public void ReserveBuildersAreBoughtUpToTheLimit()
	{
		login();
		for (int i = 1; i <= 2; i++) {
			run("click UI Root/UIPMyAnchor/clickBuilders\nwait 0.5\nclick " + cells + "00001\n");
			// Each purchase raises the reserve builder count by one.
			Assert.True(until(() => StorageStruct.my.pretreatmentCount == i));
		}
		// At 2 of 2 the row still shows, but a click buys nothing more.
		string full = run("click UI Root/UIPMyAnchor/clickBuilders\nwait 0.5\nscreen " + cells + "00001\nclick " + cells + "00001\nwait 0.5\n");
		Assert.Contains("viewOrdVal \"2/2\"", full);
		Assert.Equal(2, StorageStruct.my.pretreatmentCount);
		// The HUD builder label shows the reserve as a green "+2" after the regular count.
		Assert.Contains("xlLab \"1/1[01ff10] +2[-]\"", run("click UI Root/UIPShop/clickCloseView\nwait 0.5\nscreen UI Root/UIPMyAnchor/xlLab\n"));
	}

	[Fact]
	public void MissingResourceDialogWithTooFewGemsLeadsToTheGemShop()
	{
		login();
		Assert.True(until(() => GLVar.isLoadedAllData));
		StorageStruct.my.gold = 0;
		StorageStruct.my.diamond = 0;
		// With no gold and no gems, choosing the stone's action brings up the missing-resource
		// dialog for its 100-gold cost.
		string ask = run("click SCfg/Town/mapPanel/obstacies/Stone1(Clone)\nwait 0.5\nclick UI Root/UIMainBotAnchor/botOffsetObj/Btn_Box/preBotBtn(Clone)\nwait 0.5\nscreen UI Root/UIPAlert\n");
		Assert.Contains("costTitLab \"Not enough Gold\"", ask);
		Assert.Contains("cosConLab \"Buy the missing 100 Gold with gems?\"", ask);

		// Paying with gems fails at 0 gems, so the dialog turns into the not-enough-gems prompt,
		// which leads to the shop's first gem pack.
		Assert.Contains("diaTitLab \"Not enough gems!\"", run("click UI Root/UIPAlert/clickCostDiaBuyResBtn\nwait 0.5\nscreen UI Root/UIPAlert\n"));
		run("click UI Root/UIPAlert/clickDiaNotEnoughView\nwait 0.5\n");
		Assert.Same(UIPShop.self, NPanelManager.topPanel);
		Assert.Contains("viewDiaTit \"Pile of Gems\"", run("screen " + cells + "00000\n"));
		// Closing the shop gives back the stone's own buttons.
		Assert.Contains("titLab \"Remove\"", run("click UI Root/UIPShop/clickCloseView\nwait 0.5\nscreen UI Root/UIMainBotAnchor/botOffsetObj/Btn_Box\n"));
	}

	[Fact]
	public void ReachedTaskPaysItsRewardAndOpensTheNextOne()
	{
		login();
		string list = run("click UI Root/UIPMyAnchor/clickTasks\nwait 0.5\nscreen UI Root/UIPTask/taskGrid\n");
		// The first task is complete at 1/1, while the second is at 1/2 and its collect button is
		// inactive.
		Assert.Contains("jdLab \"1/1\"", list);
		Assert.Contains("jdLab \"1/2\"", list);
		Assert.Contains("no active object", run("click UI Root/UIPTask/taskGrid/00001/btnHaveObj\n"));

		run("click UI Root/UIPTask/taskGrid/00000/btnHaveObj\nwait 0.3\n");
		// The reward is added to the 500 gems, giving 505, and to the experience, giving 10.
		Assert.Equal(505, StorageStruct.my.diamond);
		Assert.Equal(10, StorageStruct.my.exp);
		// The finished task drops out, so the list now holds tasks 2 and 3.
		Assert.Equal(new[] { 2, 3 }, new[] { ((StUserTask)StorageStruct.my.tasks[0]).taskId, ((StUserTask)StorageStruct.my.tasks[1]).taskId });
		Assert.Contains("nameLab \"Build two Cannons\"", run("screen UI Root/UIPTask/taskGrid\n"));
	}

	[Fact]
	public void DrawWheelInviteCodeAndLevelRaceRunFromTheEventsPanel()
	{
		openEvents();
		// The first event's reward brings the gems from 500 to 520, after which its reward button
		// is gone.
		run("click " + events + "btnRewardObj\nwait 0.3\n");
		Assert.Equal(520, StorageStruct.my.diamond);
		Assert.DoesNotContain("btnRewardObj", run("screen " + events + "\n"));

		run("click " + events + "tableObj/00001\nwait 0.3\nclick " + events + "boxWrapObj/Panel_ActiveTurntable/btnStart\n");
		StActivity wheel = (StActivity)StorageStruct.my.activitys[1];
		// One spin of the wheel is counted and leaves the gold at 4000.
		Assert.True(until(() => wheel.curCount == 1));
		Assert.Equal(4000, StorageStruct.my.gold);

		run("click " + events + "tableObj/00003\nwait 0.3\ntype " + events + "atInp IC0001\nclick " + events + "btnRewardObj\n");
		Assert.Contains("hud: Invalid invite code", run("screen " + events + "rtTitLab\n"));
		// The six backspaces erase "IC0001" before a second, longer code is typed, and that code
		// is refused as well.
		run("wait 2\ntype " + events + "atInp \b\b\b\b\b\bIC99999999\nclick " + events + "btnRewardObj\n");
		Assert.True(until(() => run("screen " + events + "rtTitLab\n").Contains("hud: Invalid invite code")));

		// The level race's first row shows the player's name with level 1, between full-width
		// brackets.
		Assert.Contains("name \"" + StorageStruct.my.name + "（lvl：1）\"", run("click " + events + "tableObj/00004\nwait 0.3\nscreen " + events + "boxWrapObj/Panel_LevelReward/table/00000\n"));
	}

	[Fact]
	public void OrcCampNeedsTroopsThenGoesToPve()
	{
		openEvents();
		string orcs = "click " + events + "boxWrapObj/OrcaPrefab(Clone)/OrcsTable/00001/AttackBtn\nwait 0.1\n";
		run("click " + events + "tableObj/00005\nwait 0.3\n");
		// With no troops the attack is refused and the game stays in normal mode.
		Assert.Contains("hud: You have no troops", run(orcs + "screen " + events + "titLab\n"));
		Assert.Equal(GLVar.Mode.normal, GLVar.currMode);

		// Once 5 troops of character 1 are added, the same attack switches to fight mode and loads
		// PVE target 900002.
		StorageStruct.my.characters.Add(new StCharacter { characterId = 1, num = 5 });
		StorageStruct.targert = null;
		run(orcs);
		Assert.Equal(GLVar.Mode.fight, GLVar.currMode);
		Assert.True(until(() => StorageStruct.targert != null));
		Assert.True(StorageStruct.targert.isPVE);
		Assert.Equal(900002, StorageStruct.targert.id);
	}

	[Fact]
	public void LostCaravanHandsItsArmyToPveOnceADay()
	{
		openEvents();
		run("click " + events + "tableObj/00006\nwait 0.3\nclick " + events + "boxWrapObj/Panel_LostCaravan/clickBtnMiddle\n");
		Assert.True(until(() => StorageStruct.lostArmyList != null));
		// The caravan hands over an army whose first entry counts 10 units, read back as a double.
		Assert.Equal(10d, ((Hashtable)StorageStruct.lostArmyList[0])["count"]);
		Assert.True(UIPCloud.self.isFightPVE);
		Assert.Equal(StorageStruct.my.id, UIPCloud.self.oneId);

		// The view opened again (as the events panel opens it) finds today's attack done.
		StActivity caravan = (StActivity)StorageStruct.my.activitys[6];
		// The caravan view is rebuilt for activity index 6, and its hard attack is refused because
		// today's attack was already used.
		UICLostCaravan.preInitHDView(UIPActivity.self.boxWrapObj, caravan, Vector3.zero).SendMessage("clickBtnHard");
		Assert.True(UIPAlert.self.gameObject.activeSelf);
		Assert.Equal("Already done today", UIPAlert.self.conLab.text);
	}
}
