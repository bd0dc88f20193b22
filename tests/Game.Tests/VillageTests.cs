using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The village jobs, each from a fresh login to the starting village (see the server stand-in):
/// the town hall at tile 18,18 in the middle of the screen, the cannon at 25,11 (screen 858,278),
/// the gold mine at 11,18 (291,425), the elixir collector at 11,25 (102,278), a wall row at
/// 22..25,16 (first at 642,278), the flag at 15,19 (372,362), the bomb at 23,22 (507,131), the
/// tree at 14,25 (183,236), the bush at 16,14 (534,446), tombstones at 9,20 (183,467) and 9,22,
/// the broken clan castle at 14,29 (75,131), as the client puts it when the server gives none (its
/// --castle 0). One builder; gold and elixir 5000, their storages full.
/// </summary>
public class VillageTests : Play
{
	const string bar = "UI Root/UIMainBotAnchor/botOffsetObj/Btn_Box/preBotBtn(Clone)";

	public VillageTests() : base("--castle 0")
	{
		login();
		// The map takes touches once every start-up reply is in, and the camera settles in half a second.
		Assert.True(until(() => GLVar.isLoadedAllData));
		run("wait 0.6\n");
	}

	/// <summary>Runs the game for that much game time at once (the build timers count frames).</summary>
	static void skip(float seconds)
	{
		for (float t = 0; t < seconds; t += EngineHost.frameStep) {
			EngineHost.Step();
		}
	}

	/// <summary>Goes home through the cloud with a goHome request: the village is what the server kept.</summary>
	void reload()
	{
		UIDataUtil.goToSelfView(null, true);
		Assert.True(until(() => !UIPCloud.self.gameObject.activeSelf && NPanelManager.topPanel == UIPMyAnchor.self && STown.buildings.Count > 0));
	}

	static T unit<T>(string name, int k = 1) where T : SMapUnit
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(u => u.name == name + "(Clone)").ElementAt(k - 1);
	}

	static SBuilding building(int gid, int k = 1)
	{
		return STown.buildings.Cast<SBuilding>().Where(b => b != null && b.stBuilding.buildingId == gid).ElementAt(k - 1);
	}

	[Fact]
	public void ViewPlacesTheLoginVillageOnItsTilesAndTheCameraPansAndZooms()
	{
		foreach (StBuilding b in StorageStruct.my.buildings) {
			Assert.Contains(STown.buildings.Cast<SBuilding>(), s => s.stBuilding == b && s.mapXY == new Vector2(b.x, b.y));
		}
		Assert.Equal(new Vector2(14, 25), unit<SObstacle>("Tree1").mapXY);
		Assert.Equal(new Vector2(15, 19), unit<SDeco>("Flag").mapXY);
		Assert.Equal(new Vector2(23, 22), unit<STrap>("Mine").mapXY);
		Assert.Same(unit<SDeco>("Flag"), GLVar.lattices[15, 19]);
		string screen = run("screen UI Root/UIPMyAnchor\nscreen SCfg/Town/buildings\n");
		Assert.Contains("xlLab \"1/1\"", screen);
		Assert.Contains("maxGoldLab \"Max: 5000\"", screen);
		Assert.Contains("Cannon(Clone) <tile 25,11 at 858,278>", screen);

		screen = run("drag 480 100 -200 100\nzoom 0.2\nscreen SCfg/Town/buildings\n");
		Assert.Contains("Town_Hall(Clone) <tile 18,18 at 230,366>", screen);
		Assert.Equal(256, SCfg.self.mainCamera.camera.orthographicSize, 1);
	}

	[Fact]
	public void TappingABuildingSelectsItAndTheGroundLetsItGo()
	{
		string screen = run("tap 858 278\nwait 0.3\nscreen UI Root/UIMainBotAnchor\n");
		Assert.Same(building(9), GLVar.selectedUnit);
		Assert.Contains("botTitLab \"Cannon (level 1)\"", screen);
		Assert.Contains("titLab \"Upgrade\"", screen);

		screen = run("tap 642 278\nwait 0.3\nscreen UI Root/UIMainBotAnchor\n");
		Assert.Contains("botTitLab \"Wall (level 1)\"", screen);
		Assert.Contains("titLab \"Select row\"", screen);

		run("tap 480 100\nwait 0.3\n");
		Assert.Null(GLVar.selectedUnit);
		Assert.NotSame(UIMainBotAnchor.self, NPanelManager.topPanel);
	}

	[Fact]
	public void BuildFromTheShopTakesTheBuilderAndTheTimerFinishesIt()
	{
		const string shop = "click UI Root/UIPMyAnchor/clickShop\nwait 0.5\nclick UI Root/UIPShop/{0}\nwait 0.5\nclick UI Root/UIRootCameraScroll/listOffsetObj/UITableView/{1}\nwait 0.5\n";
		run(string.Format(shop, "clickResClassBtn", "00004"));
		SGold_Mine mine = unit<SGold_Mine>("Gold_Mine", 2);
		// On the town hall the footprint is red and the tick refuses.
		Assert.Contains("tiled #FF222F", run("screen SCfg/Town/buildings/Gold_Mine(Clone)#2\nclick SCfg/Town/buildings/Gold_Mine(Clone)#2/panelAdd/addSprite\n"));
		Assert.Equal(STown.State.add, GLVar.state);

		run("drag 480 278 0 135\nclick SCfg/Town/buildings/Gold_Mine(Clone)#2/panelAdd/addSprite\nwait 0.5\n");
		Assert.Equal(new Vector2(15, 15), mine.mapXY);
		Assert.Equal(4850, StorageStruct.my.elixir);
		Assert.True(mine.stBuilding.cooldown > 0);
		Assert.Contains("xlLab \"0/1\"", run("screen UI Root/UIPMyAnchor\n"));

		// A cannon finds no free builder; a deco placed and cancelled leaves nothing.
		run(string.Format(shop, "clickDefClassBtn", "00001") + "drag 480 278 85 -110\nclick SCfg/Town/buildings/Cannon(Clone)#2/panelAdd/addSprite\nwait 0.5\n");
		Assert.Contains("costTitLab \"All builders are busy\"", run("screen UI Root/UIPAlert\n"));
		run("click UI Root/UIPAlert/clickCancelBtn\nclick SCfg/Town/buildings/Cannon(Clone)#2/panelAdd/delSprite\nwait 0.5\n");
		Assert.Equal(1, StorageStruct.my.buildings.Cast<StBuilding>().Count(b => b.buildingId == 9));

		skip(61);
		Assert.Equal(0, mine.stBuilding.cooldown);
		Assert.Contains("botTitLab \"Gold Mine (level 1)\"", run("tap 480 404\nwait 0.3\nscreen UI Root/UIMainBotAnchor\n"));
		reload();
		Assert.Contains(StorageStruct.my.buildings.Cast<StBuilding>(), b => b.buildingId == 5 && b.x == 15 && b.y == 15 && b.cooldown == 0);

		// An X-Bow costs more elixir than the village holds.
		run(string.Format(shop, "clickDefClassBtn", "00007") + "drag 480 278 85 -110\nclick SCfg/Town/buildings/Bow(Clone)#2/panelAdd/addSprite\nwait 0.5\n");
		Assert.Contains("costTitLab \"Not enough Elixir", run("screen UI Root/UIPAlert\n"));
	}

	[Fact]
	public void UpgradeFromItsPanelRunsTheTimerToTheNextLevel()
	{
		string screen = run("tap 858 278\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nscreen UI Root/UICannon\n");
		Assert.Contains("damPerLab \"Damage per second: 9+2\"", screen);
		Assert.Contains("timeLab \"1m\"", screen);
		run("click UI Root/UICannon/clickUpgradeBtn\nwait 0.5\n");
		SBuilding cannon = building(9);
		Assert.Equal(4000, StorageStruct.my.gold);
		Assert.True(cannon.stBuilding.cooldown > 0);

		// The town hall's panel lists what level 2 allows more of; with the builder busy it offers gems.
		screen = run("tap 480 257\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nscreen UI Root/UITownHall\nscreen UI Root/UIRootCameraScroll\n");
		Assert.Contains("timeLab \"10m\"", screen);
		Assert.Contains("numLab \"x25\"", screen);
		Assert.Contains("costTitLab \"All builders are busy\"", run("click UI Root/UITownHall/clickUpgradeBtn\nwait 0.5\nscreen UI Root/UIPAlert\n"));
		run("click UI Root/UIPAlert/clickCancelBtn\nwait 0.5\n");

		skip(61);
		Assert.Equal(2, cannon.stBuilding.lvl);
		Assert.Contains("titleLab \"Clan Castle\"", run("tap 75 131\nwait 0.3\nclick " + bar + "\nwait 0.5\nscreen UI Root/UIAllianceCastle\n"));
		reload();
		Assert.Equal(2, building(9).stBuilding.lvl);
	}

	[Fact]
	public void MovingABuildingADecoATrapAndAWallRowIsKept()
	{
		run("tap 858 278\nwait 0.3\ndrag 858 278 112 44\nwait 0.3\n"
			+ "tap 372 362\nwait 0.3\ndrag 372 362 -60 0\nwait 0.3\n"
			+ "tap 507 131\nwait 0.3\ndrag 507 131 0 44\nwait 0.3\n"
			+ "tap 642 278\nwait 0.3\nclick " + bar + "#3\nwait 0.3\ndrag 642 278 -30 -24\nwait 0.3\n");
		Assert.Equal(new Vector2(25, 9), building(9).mapXY);
		// Onto the town hall the cannon does not go: it goes back where it was put last.
		run("tap 480 100\nwait 0.3\ntap 912 320\nwait 0.3\ndrag 912 320 -450 -44\nwait 0.3\n");
		Assert.Contains("tiled #FF222F", run("screen SCfg/Town/buildings/Cannon(Clone)\n"));
		run("tap 480 100\nwait 0.3\n");
		Assert.Equal(new Vector2(25, 9), building(9).mapXY);
		reload();
		Assert.Equal(new Vector2(25, 9), building(9).mapXY);
		Assert.Equal(new Vector2(14, 20), unit<SDeco>("Flag").mapXY);
		Assert.Equal(new Vector2(22, 21), unit<STrap>("Mine").mapXY);
		Assert.Equal(new[] { 17, 17, 17, 17 }, StorageStruct.my.buildings.Cast<StBuilding>().Where(b => b.buildingId == 11).Select(b => b.y).ToArray());
	}

	[Fact]
	public void FinishNowSpendsGemsAndBuysTheBuilderForTheNextJob()
	{
		run("tap 858 278\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nclick UI Root/UICannon/clickUpgradeBtn\nwait 0.5\n");
		Assert.Contains("titLab \"Finish now\"", run("screen UI Root/UIMainBotAnchor\n"));
		run("click " + bar + "#3\nwait 0.5\n");
		Assert.Equal(2, building(9).stBuilding.lvl);
		Assert.Equal(499, StorageStruct.my.diamond);

		// The mine's upgrade takes the builder; the collector's upgrade buys it free with gems.
		// (The first tap on a collector with something in it collects.)
		run("tap 480 100\ntap 291 425\nwait 0.3\ntap 291 425\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nclick UI Root/UIGoldMine/clickUpgradeBtn\nwait 0.5\n");
		Assert.True(building(5).stBuilding.cooldown > 0);
		run("tap 480 100\ntap 102 278\nwait 0.3\ntap 102 278\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nclick UI Root/UIElixirPump/clickUpgradeBtn\nwait 0.5\n");
		Assert.Contains("costDiaValLab \"3\"", run("screen UI Root/UIPAlert\nclick UI Root/UIPAlert/clickCostDiaBuyResBtn\nwait 0.5\n"));
		Assert.Equal(2, building(5).stBuilding.lvl);
		Assert.Equal(496, StorageStruct.my.diamond);
		reload();
		Assert.Equal(2, building(5).stBuilding.lvl);
	}

	[Fact]
	public void CancellingAnUpgradeOrARemovalRefundsHalf()
	{
		run("tap 858 278\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nclick UI Root/UICannon/clickUpgradeBtn\nwait 0.5\nclick " + bar + "#2\nwait 0.3\n");
		Assert.Contains("conLab \"Stop upgrading Cannon? You get back 50% of the cost.\"", run("screen UI Root/UIPAlert\n"));
		run("click UI Root/UIPAlert/clickSureBtn\nwait 0.5\n");
		Assert.Equal(4500, StorageStruct.my.gold);
		Assert.Equal(0, building(9).stBuilding.cooldown);

		run("tap 534 446\nwait 0.3\nclick " + bar + "\nwait 0.5\n");
		Assert.Equal(4950, StorageStruct.my.elixir);
		run("click " + bar + "\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\nwait 0.5\n");
		Assert.Equal(4975, StorageStruct.my.elixir);
		Assert.Contains("xlLab \"1/1\"", run("screen UI Root/UIPMyAnchor\n"));
		reload();
		Assert.Equal(1, building(9).stBuilding.lvl);
		Assert.Equal(0, building(9).stBuilding.cooldown);
	}

	[Fact]
	public void CollectingFillsTheStorageUpToItsCap()
	{
		// Full storages stop the collectors; a tap on one says so.
		Assert.Contains("hud: Storage full", run("tap 102 278\nwait 0.3\nscreen UI Root/UIPMyAnchor\n"));
		Assert.Equal(5000, StorageStruct.my.elixir);
		// Gold spent on the cannon makes room: the mine's hour of 200 gold comes in.
		run("tap 858 278\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nclick UI Root/UICannon/clickUpgradeBtn\nwait 0.5\ntap 480 100\ntap 291 425\nwait 0.3\n");
		Assert.Equal(4200, StorageStruct.my.gold);
		reload();
		Assert.Equal(4200, StorageStruct.my.gold);
	}

	[Fact]
	public void BoostingACollectorABarrackAndTheSpellForgeSpendsGemsAndIsKept()
	{
		Assert.DoesNotContain("\n  accelerationEffects", run("screen SCfg/Town/buildings/Elixir_Pump(Clone)\n"));
		run("tap 102 278\nwait 0.3\nclick " + bar + "#3\nwait 0.5\n");
		Assert.Equal(495, StorageStruct.my.diamond);
		Assert.Contains("\n  accelerationEffects", run("screen SCfg/Town/buildings/Elixir_Pump(Clone)\n"));
		// The barrack at 11,11, then the spell forge at 32,18 after a pan of the map.
		run("tap 480 100\ntap 480 572\nwait 0.3\nclick " + bar + "#3\nwait 0.5\ntap 480 100\ndrag 480 300 -300 200\nwait 0.3\ntap 558 184\nwait 0.3\nclick " + bar + "#3\nwait 0.5\n");
		Assert.Equal(475, StorageStruct.my.diamond);
		reload();
		StResourceFactory f = StorageStruct.my.getresourceFactorys(building(3).stBuilding.id);
		Assert.Equal(24 * 3600000L, f.speedEnd - f.speedBegin);
		Assert.Equal(2 * 3600000L, StorageStruct.my.getStCFByStbId(building(7).stBuilding.id).speedEnd - StorageStruct.my.getStCFByStbId(building(7).stBuilding.id).speedBegin);
		Assert.Equal(2 * 3600000L, StorageStruct.my.speedEnd - StorageStruct.my.speedBegin);
	}

	[Fact]
	public void ObstaclesAndTombstonesGoAndObstaclesRegrow()
	{
		run("tap 183 236\nwait 0.3\nclick " + bar + "\nwait 0.5\n");
		Assert.Equal(4900, StorageStruct.my.elixir);
		// A second removal finds the builder busy.
		Assert.Contains("costTitLab \"All builders are busy\"", run("tap 534 446\nwait 0.3\nclick " + bar + "\nwait 0.5\nscreen UI Root/UIPAlert\n"));
		run("click UI Root/UIPAlert/clickCancelBtn\nwait 0.3\n");
		skip(12);
		Assert.Equal(501, StorageStruct.my.diamond);
		Assert.DoesNotContain(StorageStruct.my.obstacles.Cast<StObstacle>(), o => o.objid == 1);

		run("tap 183 467\nwait 1\n");
		Assert.Empty(GLVar.tombStones);
		// Their loot text rises and its end takes them off the map.
		Assert.True(until(() => !run("screen SCfg/Town/mapPanel/obstacies\n").Contains("TombStone"), 3));
		reload();
		Assert.Equal(new[] { 2, 3 }, StorageStruct.my.obstacles.Cast<StObstacle>().Select(o => o.objid).ToArray());

		// A period of global 7 after the last regrowth, going home grows one back.
		StorageStruct.my.obsTime -= 28800 * 1000L;
		UIDataUtil.goToSelfView(null, false);
		Assert.True(until(() => StorageStruct.my.obstacles.Count == 3));
		reload();
		Assert.Equal(3, StorageStruct.my.obstacles.Count);
	}

	[Fact]
	public void SellingADecoAndATrapAndRepairingTheClanCastle()
	{
		Assert.Contains("botTitLab \"Clan Castle (broken)\"", run("tap 75 131\nwait 0.3\nscreen UI Root/UIMainBotAnchor\n"));
		run("click " + bar + "#2\nwait 0.5\ntap 480 100\n");
		Assert.Equal(4000, StorageStruct.my.gold);

		Assert.Contains("conLab \"Sell Flag for 50 Gold?\"", run("tap 372 362\nwait 0.3\nclick " + bar + "\nwait 0.3\nscreen UI Root/UIPAlert\n"));
		run("click UI Root/UIPAlert/clickSureBtn\nwait 0.3\ntap 507 131\nwait 0.3\nclick " + bar + "\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\nwait 0.3\n");
		Assert.Equal(4250, StorageStruct.my.gold);
		Assert.Contains("goldLab \"4250\"", run("screen UI Root/UIPMyAnchor\n"));
		Assert.Empty(StorageStruct.my.decos.Cast<StDeco>().Where(d => d.objid == 1));
		skip(61);
		Assert.Equal(1, GLVar.allianceCastle.stBuilding.lvl);
		reload();
		Assert.Equal(1, StorageStruct.my.traps.Count);
		Assert.Contains(StorageStruct.my.buildings.Cast<StBuilding>(), b => b.buildingId == 15 && b.lvl == 1);
	}

	[Fact]
	public void AFinishedJobCountsTowardItsTaskAndTheRewardShowsItsEffect()
	{
		// The town hall's upgrade, finished with gems, completes the task "town hall level 2".
		run("tap 480 257\nwait 0.3\nclick " + bar + "#2\nwait 0.5\nclick UI Root/UITownHall/clickUpgradeBtn\nwait 0.5\nclick " + bar + "#3\nwait 0.5\n");
		Assert.Equal(2, building(2).stBuilding.lvl);
		string tasks = run("click UI Root/UIPMyAnchor/clickTasks\nwait 0.5\nclick UI Root/UIPTask/taskGrid/00000/btnHaveObj\nwait 0.3\nscreen UI Root/UIPTask/taskGrid\n");
		Assert.Contains("nameLab \"Upgrade the Town Hall to level 2\"", tasks);
		Assert.Contains("jdLab \"2/2\"", tasks);
		tasks = run("click UI Root/UIPTask/taskGrid/00000/btnHaveObj\nwait 0.3\nscreen UI Root/UIPTask/taskGrid/00000\n");
		Assert.Contains("    resLab \"+20\"\n", tasks);
		Assert.Contains("    expLab \"+50\"\n", tasks);
		// The effect rises for a second and goes.
		Assert.True(until(() => !run("screen UI Root/UIPTask/taskGrid/00000\n").Contains("Panel_ResExpEffect"), 3));
	}
}
