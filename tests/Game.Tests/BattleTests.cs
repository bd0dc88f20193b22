/*
 * Plays attacks end to end: army trains troops, and with spells a lightning and a healing spell
 * and the king, through the network client, then reloads home so the stores show them. attackMap
 * and fight open the attack map and a target, deploy taps troops onto free ground near a unit, and
 * surrender ends a battle; troops and spells read the stored stock back. attackedByAnother plays a
 * second player on channel "none" who attacks the first, restores the channel, then restarts and
 * logs in as the first player, so tests using it begin with the note of that attack.
 */
using System.Collections;
using System.Linq;
using CocService;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// Army cell sprite names; deploy picks its cell by these.
	/// </summary>
	const string Barbarian = "armys_icon_barbarian", Archer = "armys_icon_archer";

	/// <summary>
	/// Trains troops as a barrack does (buildCharacter, finished at once with gems), and with spells
	/// brews a lightning and a healing spell as the forge does and buys the barbarian king; then goes home for them.
	/// </summary>
	void army(int barbarians, int archers, bool spells = false)
	{
		// The first barrack among the stored buildings.
		int barrack = StorageStruct.my.buildings.Cast<StBuilding>().First(b => b.building().Name == "Barrack").id;
		BuildCharacter order = new BuildCharacter { items = new ArrayList() };
		order.items.Add(new BuildCharacterItem { characterId = 1, buildNum = barbarians });
		order.items.Add(new BuildCharacterItem { characterId = 2, buildNum = archers });
		Net.Client().buildCharacter(barrack, false, order);
		// Passing the whole gem total lets the gem finish cover the order.
		Net.Client().fastBuildCharacter(barrack, 0, StorageStruct.my.diamond);
		if (spells) {
			// Gid 1 is the lightning and gid 2 the healing spell, each brewed with the elixir
			// amount given.
			Net.Client().buildSpell(1, false, 1, "Elixir", 1500);
			Net.Client().buildSpell(2, false, 1, "Elixir", 2500);
			Net.Client().fastBuildSpell(0, StorageStruct.my.diamond);
			Net.Client().buyHero(1);
		}
		home();
	}

	void home()
	{
		// Waits until the HUD is on top, the cloud cover is gone and the town's buildings exist.
		UIDataUtil.goToSelfView(null, true);
		Assert.True(until(() => NPanelManager.topPanel == UIPMyAnchor.self && !UIPCloud.self.gameObject.activeSelf && STown.buildings.Count > 0, 15));
	}

	/// <summary>The HUD's attack button, past the once-only warning that deployed troops are used up.</summary>
	void attackMap()
	{
		run("click UI Root/UIPMyAnchor/clickAttack\n");
		// The warning alert shows only the first time, so it is confirmed only when open.
		if (UIPAlert.self.isActive) {
			run("click UI Root/UIPAlert/clickSureBtn\n");
		}
	}

	void fight(string button)
	{
		string clicked = run("click " + button + "\n");
		// On failure the message holds the click output and the HUD name label's dump.
		Assert.True(until(() => NPanelManager.topPanel == UIPAttackTarget.self && !UIPCloud.self.gameObject.activeSelf, 15), clicked + run("screen UI Root/UIPMyAnchor/unameLab\n"));
	}

	/// <summary>Whether a tap at screen point p meets the ground where troops may land.</summary>
	static bool free(Vector3 p)
	{
		RaycastHit hit;
		// A ray that misses, or hits anything other than the background, is not ground.
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(p), out hit) || hit.collider.gameObject != SCfg.self.background.gameObject) {
			return false;
		}
		// emptyObj turns the hit point into the town's local units, which putDown checks for a
		// landing spot.
		SCfg.self.emptyObj.transform.position = hit.point;
		return STown.putDown(SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
	}

	/// <summary>
	/// Taps the map n times around the point (dx, dy) map units from unit's middle, with the army cell of that icon chosen;
	/// a point on a unit or too near one moves right to ground where troops may land.
	/// </summary>
	void deploy(string icon, int n, Component unit, float dx, float dy)
	{
		// First throws if no army cell has the icon, e.g. a troop never trained.
		Transform cell = UIPAttackTarget.self.armyGrid.transform.Cast<Transform>().First(c => c.GetComponent<CellAttArmy>().armySpr.spriteName == icon);
		run("click UI Root/UIPAttackTarget/armyGrid/" + cell.name + "\n");
		// The target in screen pixels: (dx, dy) added to the unit's local position in its parent's
		// space.
		Vector3 p = Camera.main.WorldToScreenPoint(unit.transform.parent.TransformPoint(unit.transform.localPosition + new Vector3(dx, dy, 0)));
		// Screen direction from the unit's centre to the target; zero when dx and dy are 0.
		Vector3 away = (p - Camera.main.WorldToScreenPoint(unit.transform.position)).normalized;
		// Up to 200 steps of 5 pixels (1000 in all) away from the unit, or right when away is
		// zero, until the first and last tap points are both ground; after 200 steps it taps where
		// it stands.
		for (int k = 0; k < 200 && !(free(p) && free(p + Vector3.right * n)); k++) {
			p += (away == Vector3.zero ? Vector3.right : away) * 5;
		}
		for (int i = 0; i < n; i++) {
			// n taps, one pixel apart along x.
			run("tap " + (int)(p.x + i) + " " + (int)p.y + "\n");
		}
	}

	/// <summary>Barbarians (or the army cell of that icon) by the target's gold mine, on its side toward the town hall (ground on the way there).</summary>
	void raid(int n, string icon = Barbarian)
	{
		SBuilding mine = SCfg.self.battle.defense.buildings.Cast<SBuilding>().First(b => b is SGold_Mine);
		// 0.3 of the way from the mine to the town hall: a hall 100 units right of the mine gives
		// dx 30.
		Vector3 d = (GLVar.town_Hall.transform.localPosition - mine.transform.localPosition) * 0.3f;
		deploy(icon, n, mine, d.x, d.y);
	}

	void surrender()
	{
		run("click UI Root/UIPAttackTarget/clickGoToHome\nclick UI Root/UIPAlert/clickSureBtn\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPAttackEnd.self));
	}

	int troops(int gid)
	{
		StCharacter c = StorageStruct.my.getStChaByGid(gid);
		return c == null ? 0 : c.num;
	}

	int spells(int gid)
	{
		// Sums all spell records of that gid.
		return StorageStruct.my.spells.Cast<StSpell>().Where(s => s.spellGid == gid).Sum(s => s.num);
	}

	/// <summary>
	/// Another player (this device on another channel) attacks this one with barbarians by the
	/// town hall, and ends the attack unless told to leave it running; then this player starts again.
	/// </summary>
	void attackedByAnother(bool end)
	{
		login();
		// Channel "none" makes the restart log in as the second player; the finally sets it back
		// even if an assert fails.
		SCfg.channel = "none";
		try {
			restart();
			login();
			army(10, 0);
			attackMap();
			fight("UI Root/UIPAttackMap/clickLtNormalBtn");
			raid(10);
			if (end) {
				// Loot is awaited before surrender, so the attack ends with gold taken.
				Assert.True(until(() => StorageStruct.attLoot.attGetGold > 0, 30));
				surrender();
			}
		} finally {
			SCfg.channel = "mi";
		}
		restart();
		// The first player logs in again through the loading panel's button.
		run("wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\n");
	}

	[Fact]
	public void SearchNeedsTroopsAndGoldAndFindsATargetEachTime()
	{
		login();
		attackMap();
		Assert.Contains("hud: You have no troops", run("screen UI Root/UIPMyAnchor/medalLab\n"));
		Assert.Same(UIPMyAnchor.self, NPanelManager.topPanel);

		army(5, 0);
		attackMap();
		Assert.Contains("hud: Not enough medals", run("click UI Root/UIPAttackMap/clickLtMedalBtn\nscreen UI Root/UIPAttackMap/ltNmBtnCostVal\n"));
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		string target = StorageStruct.targert.name;
		Assert.Contains("nameLab \"" + target + "\"", run("screen UI Root/UIPAttackTarget\n"));
		// Each search costs 10 gold: 4990 after the first, 4980 after the next.
		Assert.Equal(4990, StorageStruct.my.gold);
		Assert.Equal(StorageStruct.targert.buildings.Count, STown.buildings.Count);

		fight("UI Root/UIPAttackTarget/clickNextPlayer");
		Assert.Equal(4980, StorageStruct.my.gold);
		StorageStruct.my.gold = 5;
		// With gold set to 5 locally, the next search is refused; the home reload shows 4980
		// again, not the 5.
		Assert.Contains("hud: Not enough Gold", run("click UI Root/UIPAttackTarget/clickNextPlayer\nscreen UI Root/UIPAttackTarget/nameLab\n"));
		home();
		Assert.Equal(4980, StorageStruct.my.gold);
	}

	[Fact]
	public void AMedalAttackTakesAPlayerFoughtBeforeByNameFromTheHistory()
	{
		login();
		army(2, 0);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		string target = StorageStruct.targert.name;
		// One deployed barbarian makes the fight count, so its target enters the history.
		deploy(Barbarian, 1, GLVar.town_Hall, -200, 150);
		surrender();
		home();
		// One medal opens the attack by name.
		StorageStruct.my.medal = 1;

		attackMap();
		string alert = run("click UI Root/UIPAttackMap/clickLtMedalBtn\nwait 0.1\nscreen UI Root/UIPAlert\n");
		Assert.Contains("asaTitLab \"Attack by name\"", alert);
		Assert.Contains("targetName \"" + target + "\"", alert);
		run("click UI Root/UIPAlert/asaTargetTable/00000\n");
		fight("UI Root/UIPAlert/clickSureASABtn");
		Assert.Contains("nameLab \"" + target + "\"", run("screen UI Root/UIPAttackTarget\n"));
	}

	[Fact]
	public void DeployedTroopsSpellsAndHeroesAreReportedAndUsedUp()
	{
		login();
		army(5, 3, true);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		deploy(Barbarian, 2, GLVar.town_Hall, -200, 150);
		deploy(Archer, 1, GLVar.town_Hall, 200, 150);
		string grid = run("screen UI Root/UIPAttackTarget/armyGrid\n").Replace("\r", "");
		// Two of five barbarians deployed leave 3 in their cell; the king's cell is there too.
		Assert.Contains("numLab \"3\"\n    armySpr [armys_icon_barbarian]", grid);
		Assert.Contains("armySpr [hero_king]", grid);
		deploy(Barbarian, 1, GLVar.town_Hall, 100, 0);
		deploy("hero_king", 1, GLVar.town_Hall, 0, 150);
		deploy("icon_lighningStorm_100x100", 1, GLVar.town_Hall, 0, 0);

		// Four troops and the king make the five runners.
		Assert.Equal(5, SCfg.self.battle.offense.runCharacters.Count);
		Assert.Single(SCfg.self.battle.offense.heros);
		surrender();
		string end = run("screen UI Root/UIPAttackEnd/gridWrap\n");
		Assert.Contains("lostVal \"3\"", end);
		Assert.Contains("armySpr [icon_lighningStorm_100x100]", end);
		home();
		// After the reload: 5 - 3 barbarians, 3 - 1 archers, the lightning spent and the healing
		// spell kept.
		Assert.Equal(2, troops(1));
		Assert.Equal(2, troops(2));
		Assert.Equal(0, spells(1));
		Assert.Equal(1, spells(2));
	}

	[Fact]
	public void TroopsDestroyBuildingsForLootStarsAndDamage()
	{
		login();
		army(20, 0);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		raid(20);

		// Up to 40 s for a star; the town hall has then fallen.
		Assert.True(until(() => StorageStruct.attLoot.attStarNum > 0, 40));
		Assert.True(GLVar.town_Hall.isDead);
		Assert.True(StorageStruct.attLoot.attGetGold > 0);
		string screen = run("screen UI Root/UIPAttackTarget\n");
		// The damage label matches attRate and is past 0%.
		Assert.Contains("botLeftPer \"" + StorageStruct.attLoot.attRate + "%\"", screen);
		Assert.DoesNotContain("botLeftPer \"0%\"", screen);
	}

	[Fact]
	public void AShotTakesAsLongAtAnyFrameRate()
	{
		login();
		SFUnit from = GLVar.town_Hall, to = STown.buildings.OfType<STroop_Housing>().Single();
		try {
			// The same cannonball flies once at a 0.05 frame step and once at 0.025, timed in game
			// time.
			float[] flights = new[] { 0.05f, 0.025f }.Select(step => {
				EngineHost.frameStep = step;
				float start = Time.time, end = -1;
				// The arrival callback sets end; it stays -1 until then.
				SCfg.self.bulletPool.borrowObject().fire(FBullet.Type.Cannonball, from, to, 0f, false, o => end = Time.time, Vector2.zero, Vector2.zero);
				Assert.True(until(() => end >= 0));
				return end - start;
			}).ToArray();
			// The half step must take within 20% of the first flight: a 2 s flight allows 1.6 to
			// 2.4 s.
			Assert.InRange(flights[1], flights[0] * 0.8f, flights[0] * 1.2f);
		} finally {
			// Restores the 0.05 step for later tests.
			EngineHost.frameStep = 0.05f;
		}
	}

	[Fact]
	public void AKingOfLevelFiveSpendsAUseOfHisSkillInBattle()
	{
		login();
		kingOfLevelFive();
		army(2, 0);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		// The king lands by the gold mine, on the raid path.
		raid(1, "hero_king");
		StHeroSkill fist = StorageStruct.my.heros.Cast<StHero>().Single().skill1;
		Assert.True(until(() => fist.useCount == 1, 60));
		surrender();
		home();
		// The skill's use count survives the reload home.
		Assert.Equal(1, StorageStruct.my.heros.Cast<StHero>().Single().skill1.useCount);
	}

	[Fact]
	public void BattleEndsWhenTheLastTroopFallsAndHomeIsRebuilt()
	{
		login();
		army(0, 1);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		SBuilding cannon = SCfg.self.battle.defense.buildings.Cast<SBuilding>().First(b => b is SCannon);
		// The only archer lands 150 units left of the cannon.
		deploy(Archer, 1, cannon, -150, 0);

		// With the last troop down, the end screen comes without a surrender.
		Assert.True(until(() => NPanelManager.topPanel == UIPAttackEnd.self, 30));
		string end = run("screen UI Root/UIPAttackEnd\n");
		Assert.Contains("topResultSpr [fubeng_LOSE]", end);
		Assert.Contains("armySpr [armys_icon_archer]", end);
		run("click UI Root/UIPAttackEnd/clickOverAttackBtn\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPMyAnchor.self && !UIPCloud.self.gameObject.activeSelf, 15));
		// Home is rebuilt with every stored building, and the archer is gone.
		Assert.Equal(StorageStruct.my.buildings.Count, STown.buildings.Count);
		Assert.Equal(0, troops(2));
	}

	[Fact]
	public void CampaignStageIsFoughtWithoutPointsAndOpensTheNext()
	{
		login();
		army(25, 0);
		attackMap();
		string map = run("screen UI Root/UIPAttackMap/pveBtnBoxObj\n");
		Assert.Contains("titleLab \"Goblin Outpost\"", map);
		// Before the win the second stage is locked.
		Assert.Contains("stage1 {clickToAttackPvE clickToChoosePvE}\n    titleLab \"Goblin Forest\"\n    btnLab \"Attack!\"\n    lockObj", map.Replace("\r", ""));
		run("click UI Root/UIPAttackMap/pveBtnBoxObj/stage0/clickToChoosePvE\n");
		fight("UI Root/UIPAttackMap/pveBtnBoxObj/stage0/clickToAttackPvE");
		Assert.Contains("nameLab \"Goblin Outpost\"", run("screen UI Root/UIPAttackTarget\n"));
		Assert.True(StorageStruct.targert.isPVE);
		raid(20);
		Assert.True(until(() => StorageStruct.attLoot.attStarNum > 0, 40));
		surrender();
		home();

		// A campaign win gives no points and no medals.
		Assert.Equal(0, StorageStruct.my.points);
		Assert.Equal(0, StorageStruct.my.medal);
		attackMap();
		map = run("screen UI Root/UIPAttackMap\n");
		Assert.Contains("rtLab2 \"1/6\"", map);
		// Progress reads 1 of 6 and the second stage is open.
		Assert.Contains("stage1 {clickToAttackPvE clickToChoosePvE}\n      titleLab \"Goblin Forest\"\n      btnLab \"Attack!\"\n      openObj", map.Replace("\r", ""));
	}

	[Fact]
	public void LoginDuringAnAttackOnTheVillageCountsDown()
	{
		// The attack is left running so the login meets it.
		attackedByAnother(false);
		Assert.True(until(() => NPanelManager.topPanel == UIPBeFightedNote.self));
		string wait = run("screen UI Root/UIPBeFightedNote\n");
		Assert.Contains("bfiWaringms \"Your village is under attack!\"", wait);
		// The label shows 2 or 3 minutes; bfiTimes lies between 150000 and 180000 and falls after
		// 1.1 s.
		Assert.Matches("bfiTimeVal \"[23]m", wait);
		// No OK button while the attack runs.
		Assert.DoesNotContain("btnSureObj", wait);
		int left = UIPBeFightedNote.self.bfiTimes;
		Assert.InRange(left, 150000, 180000);
		run("wait 1.1\n");
		Assert.True(UIPBeFightedNote.self.bfiTimes < left);
	}

	[Fact]
	public void AttackedPlayerIsToldThenReplaysVisitsAndAvengesFromTheLog()
	{
		attackedByAnother(true);
		Assert.True(until(() => NPanelManager.topPanel == UIPBeFightedNote.self));
		string note = run("screen UI Root/UIPBeFightedNote\n");
		Assert.Contains("namLab \"Chief2\"", note);
		Assert.Contains("bfdTit \"You have been attacked!\"", note);
		// OK goes back to the HUD under the notice.
		run("click UI Root/UIPBeFightedNote/clickBtnSure\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPMyAnchor.self && UIPMyAnchor.self.isActive));
		Assert.True(until(() => StorageStruct.my.attackMails != null && StorageStruct.my.attackMails.Count == 1));
		// Gold is noted to show that revenge takes no search gold.
		int gold = StorageStruct.my.gold;
		run("click UI Root/UIPMyAnchor/clickMail\nclick UI Root/UIPMail/OnActivateAttLog\nwait 0.1\n");
		string log = run("screen UI Root/UIPMail/mailWrap/00000\n");
		Assert.Contains("playerName \"Chief2\"", log);
		// x10: the ten barbarians the raid deployed.
		Assert.Contains("numLab \"x10\"", log);
		Assert.Contains("revengeBtnObj", log);

		run("click UI Root/UIPMail/mailWrap/00000/clickReplayBtn\n");
		// The replay runs those ten barbarians again.
		Assert.True(until(() => NPanelManager.topPanel == UIPReplayAttack.self && SCfg.self.battle.offense.runCharacters.Count == 10, 20));
		Assert.Contains("topReplay \"Replay\"", run("screen UI Root/UIPReplayAttack\n"));
		run("click UI Root/UIPReplayAttack/clickToGoHome\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPMyAnchor.self && !UIPCloud.self.gameObject.activeSelf, 15));

		// Tapping the row opens the visit popup, whose first button visits.
		run("click UI Root/UIPMyAnchor/clickMail\nclick UI Root/UIPMail/OnActivateAttLog\nwait 0.1\nclick UI Root/UIPMail/mailWrap/00000\nclick UI Root/UIPVisit/clickBtn1\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPVisitTarget.self && !UIPCloud.self.gameObject.activeSelf, 15));
		Assert.Contains("nameLab \"Chief2\"", run("screen UI Root/UIPVisitTarget\n"));
		Assert.Equal(StorageStruct.targert.buildings.Count, STown.buildings.Count);
		run("click UI Root/UIPVisitTarget/clickGoToHome\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPMyAnchor.self && !UIPCloud.self.gameObject.activeSelf, 15));

		// One barbarian, so the revenge attack can start.
		army(1, 0);
		run("click UI Root/UIPMyAnchor/clickMail\nclick UI Root/UIPMail/OnActivateAttLog\nwait 0.1\n");
		fight("UI Root/UIPMail/mailWrap/00000/clickRevengeBtn");
		Assert.Contains("nameLab \"Chief2\"", run("screen UI Root/UIPAttackTarget\n"));
		Assert.True(UIPAttackTarget.self.isRevenge);
		// Revenge is offered once; its flag clears after use.
		Assert.False(((StAttackMail)StorageStruct.my.attackMails[0]).isShowRevenge);
		Assert.Equal(gold, StorageStruct.my.gold);
	}

	[Fact]
	public void TroopsBreakAWallOfTheRingRoundTheirTargetAndWalkInThroughTheGap()
	{
		login();
		army(20, 0);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		SBuilding hut = SCfg.self.battle.defense.buildings.Cast<SBuilding>().First(b => b is SWorker_Building);
		// The walls are taken before the fight, to look for a fallen one later.
		SBuilding[] walls = SCfg.self.battle.defense.buildings.Cast<SBuilding>().Where(b => b.isWall).ToArray();
		// 0.7 of the way from the hall to the hut, on past the hut from the hall's side.
		Vector3 d = (hut.transform.localPosition - GLVar.town_Hall.transform.localPosition) * 0.7f;
		deploy(Barbarian, 20, hut, d.x, d.y);

		Assert.True(until(() => hut.currHitpoints < hut.stBuilding.building().Hitpoints, 40));
		// Once the hut is hit, at least one wall has fallen.
		Assert.Contains(walls, w => w.isDead);
	}

	[Fact]
	public void AMineGoesOffUnderTroopsThatComeWithinItsTriggerRadius()
	{
		login();
		army(5, 0);
		attackMap();
		fight("UI Root/UIPAttackMap/clickLtNormalBtn");
		STrap mine = SCfg.self.battle.defense.traps.Cast<STrap>().First(t => t is Mine);
		// Five barbarians 60 units below the first mine trap.
		deploy(Barbarian, 5, mine, 0, -60);

		Assert.True(until(() => mine.isDead, 10));
	}
}
