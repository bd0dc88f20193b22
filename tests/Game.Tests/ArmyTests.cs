/*
 * Drives the army screens of a new village through scripted taps and screen dumps (run), then
 * checks the stored player state (StorageStruct.my), the live town objects and the HUD messages.
 * press waits for the village data, then taps a building and a button on its bottom bar, and
 * returns run's text so callers can append later screen dumps to it. notice matches HUD messages,
 * and king reads the stored hero of gid 1. Every test starts with login(), and the asserted stock
 * (elixir, gems) assumes the player's starting amounts.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The army jobs from the start program: train troops, brew spells, research, heroes, and the clan
/// castle's troop request, each on a new player's village (barracks, army camp, spell factory,
/// laboratory, clan castle, level 1).
/// </summary>
public class ArmyTests : Play
{
	const string bar = "UI Root/UIMainBotAnchor/botOffsetObj/Btn_Box/preBotBtn(Clone)/";

	/// <summary>Selects a building of the home village and presses a button of its bottom bar.</summary>
	string press(string building, string button)
	{
		// A building answers taps once the village's start-up replies are in.
		until(() => GLVar.isLoadedAllData);
		// The 0.3 s waits let the selection bar and then the button's view open before anything
		// else is tapped.
		return run("click SCfg/Town/buildings/" + building + "(Clone)\nwait 0.3\nclick " + bar + button + "\nwait 0.3\n");
	}

	static bool notice(string tid, object n = null)
	{
		// With no n the expected text is the tid's plain string; with n, the value's text is put
		// into the tid's template, as in notice("TID_REQUIRED_LABORATORY_LEVEL", 2).
		string text = n == null ? data.DTexts.getStrByTid(tid) : UIDataUtil.getRepleaseStr(tid, n.ToString());
		// Only an exact text match on a current HUD entry counts.
		return SCfg.self.hudtxt.entries.Any(e => e.text == text);
	}

	static StHero king()
	{
		// Null until a hero is bought, so tests check king() != null before reading him.
		return StorageStruct.my.getStHeroByGid(1);
	}

	[Fact]
	public void TrainedTroopsLetTheAttackButtonGoOnToTheAttackMap()
	{
		login();
		// Without troops the attack button shows the no-troops message and the attack map does not
		// come to the top.
		run("click UI Root/UIPMyAnchor/clickAttack\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\nwait 0.3\n");
		Assert.True(notice("TID_NO_TROOPS"));
		Assert.NotSame(UIPAttackMap.self, NPanelManager.topPanel);

		press("Barrack", "clickTrainBtn");
		// Queues two of the first cell's troop and one of the second's.
		run("click UI Root/UIBarrackTrain/createGrid/00000\nclick UI Root/UIBarrackTrain/createGrid/00000\nclick UI Root/UIBarrackTrain/createGrid/00001\nwait 0.2\n");
		Assert.Equal(4900, StorageStruct.my.elixir);
		run("click UI Root/UIBarrackTrain/topObj/trainTopGrid/00001\nwait 0.2\n");
		// Cancelling the second queue entry gives back 50 elixir (4900 to 4950).
		Assert.Equal(4950, StorageStruct.my.elixir);
		// One barbarian trains on its own within 8 s; the finish button then buys the rest with
		// gems.
		Assert.True(until(() => StorageStruct.my.getCharacterNumBygid(1) == 1, 8));
		string screen = run("click UI Root/UIBarrackTrain/clickTrainTopFinishBtn\nscreen UI Root/UIBarrackTrain\n");

		Assert.Equal(2, StorageStruct.my.getCharacterNumBygid(1));
		// No troop of gid 2 exists, so the cancelled entry was the only one of that troop; the two
		// trained barbarians make the 2/20 on screen.
		Assert.Equal(0, StorageStruct.my.getCharacterNumBygid(2));
		Assert.Equal(499, StorageStruct.my.diamond);
		Assert.Contains("botMS \"Troop capacity: 2/20\"", screen);
		run("click UI Root/UIBarrackTrain/clickCloseView\nwait 0.3\nclick UI Root/UIPMyAnchor/clickAttack\nwait 0.5\n");
		Assert.Same(UIPAttackMap.self, NPanelManager.topPanel);
	}

	[Fact]
	public void FullArmyCampsHoldTheQueueAndAFullQueueTakesNoMore()
	{
		login();
		press("Barrack", "clickTrainBtn");
		// 21 taps, one more than the 20 spaces asserted below.
		run(string.Concat(Enumerable.Repeat("click UI Root/UIBarrackTrain/createGrid/00000\n", 21)));
		Assert.True(notice("TID_TRAIN_ALL_HOUSINGS_FULL"));
		Assert.Equal(20, StorageStruct.my.getTrainingCharacetersAllSpace());
		// The gem finish moves all 20 barbarians into the camps; an archer is then queued, but the
		// camps have no room for it.
		run("click UI Root/UIBarrackTrain/clickTrainTopFinishBtn\nclick UI Root/UIBarrackTrain/createGrid/00001\nwait 1.5\n");
		string screen = run("screen UI Root/UIBarrackTrain\n");

		Assert.Equal(20, StorageStruct.my.getCharacterNumBygid(1));
		// The one space left in training is the archer's.
		Assert.Equal(1, StorageStruct.my.getTrainingCharacetersAllSpace());
		Assert.Contains("full1Lbl \"The army camps are full\"", screen);
		// The waiting archer shows no time: it trains only once the camps have room.
		Assert.False(UIBarrackTrain.self.trainTopGrid.GetComponentsInChildren<CellTrainingArmy>().Single().timeLab.gameObject.activeSelf);
	}

	[Fact]
	public void AFullCampMakesRoomByTakingAFigureOfItsLargestTroop()
	{
		login();
		press("Barrack", "clickTrainBtn");
		// Four barbarians and an archer are finished with gems, then one more barbarian: six
		// troops for a camp that shows five figures.
		run(string.Concat(Enumerable.Repeat("click UI Root/UIBarrackTrain/createGrid/00000\n", 4)) + "click UI Root/UIBarrackTrain/createGrid/00001\nclick UI Root/UIBarrackTrain/clickTrainTopFinishBtn\nwait 0.5\n"
			+ "click UI Root/UIBarrackTrain/createGrid/00000\nclick UI Root/UIBarrackTrain/clickTrainTopFinishBtn\nwait 0.5\n");
		Assert.Equal(5, StorageStruct.my.getCharacterNumBygid(1));
		// The camp shows five figures at most; each troop's list holds figures of that troop only.
		STroop_Housing camp = STown.buildings.OfType<STroop_Housing>().Single();
		Assert.Equal(5, camp.count);
		// countIDs maps a character data ID to an ArrayList of indexes into STown.characters.
		foreach (DictionaryEntry entry in camp.countIDs) {
			foreach (int index in (ArrayList)entry.Value) {
				Assert.Equal(entry.Key, ((SFCharacter)STown.characters[index]).mAttr.data.ID);
			}
		}
		// The archer keeps its one figure, so the figure given up for the sixth troop came from
		// the barbarians.
		Assert.Single((ArrayList)camp.countIDs[data.DCharacters.getByGidAndLvl(2, 1).ID]);
	}

	/// <summary>On the home village a queue left training goes on when the game starts again.</summary>
	[Fact]
	public void TrainingGoesOnAfterTheGameStartsAgain()
	{
		login();
		press("Barrack", "clickTrainBtn");
		// The three barbarians are only queued, not finished, before the restart.
		run("click UI Root/UIBarrackTrain/createGrid/00000\nclick UI Root/UIBarrackTrain/createGrid/00000\nclick UI Root/UIBarrackTrain/createGrid/00000\n");
		restart();
		login();
		// Up to 20 s for the queue's timers to run out in the restarted game.
		Assert.True(until(() => StorageStruct.my.getCharacterNumBygid(1) == 3, 20));
	}

	[Fact]
	public void SpellsBrewCancelAndFinishAndShortElixirIsPaidWithGems()
	{
		login();
		press("Spell_Forge", "clickTrainBtn");
		// Two taps on the first spell and one on the second cost more elixir than the player
		// holds, so an alert offers to buy the rest.
		run("click UI Root/UICreateSpell/createGrid/00000\nclick UI Root/UICreateSpell/createGrid/00000\nclick UI Root/UICreateSpell/createGrid/00001\nwait 0.2\n");
		string alert = run("screen UI Root/UIPAlert\n");
		Assert.Contains("costTitLab \"Not enough Elixir\"", alert);
		Assert.Contains("cosConLab \"Buy the missing 500 Elixir with gems?\"", alert);
		// Gems cover the 500 missing; elixir drops to 0 and all three spells take spell space.
		run("click UI Root/UIPAlert/clickCostDiaBuyResBtn\nwait 0.3\n");
		Assert.Equal(0, StorageStruct.my.elixir);
		Assert.Equal(3, StorageStruct.my.getUsingSpellAllSpace());

		// Cancelling the first queue entry, once confirmed, returns 750 elixir.
		run("click UI Root/UICreateSpell/topObj/trainTopGrid/00000\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\nwait 0.2\n");
		Assert.Equal(750, StorageStruct.my.elixir);
		Assert.True(until(() => StorageStruct.my.getOwnSpellsSpaces() == 1, 8));
		run("click UI Root/UICreateSpell/clickTrainTopFinishBtn\nwait 0.2\n");

		// One of each spell and nothing brewing, so the cancelled entry was one of the two
		// first-cell spells; two spells fill 2 of the 3 spaces.
		Assert.Equal(1, StorageStruct.my.getStSpellByGid(1).num);
		Assert.Equal(1, StorageStruct.my.getStSpellByGid(2).num);
		Assert.Equal(0, StorageStruct.my.getCurUsingSpellSpaces());
		Assert.Contains("hasMS \"Spells ready: 2/3\"", run("screen UI Root/UICreateSpell\n"));
	}

	[Fact]
	public void ResearchRaisesTheLevelThatTrainingThenUses()
	{
		login();
		press("Laboratory", "clickResearchBtn");
		// The second research needs laboratory level 2; the closed back button shows the view
		// stayed on the list.
		run("click UI Root/UITrHResearch/researchGrid/00001\nwait 0.3\n");
		Assert.True(notice("TID_REQUIRED_LABORATORY_LEVEL", 2));
		Assert.False(UITrHResearch.self.backBtnObj.activeSelf);

		// Starting the first troop's research leaves 4000 elixir; the wait lets its timer end it.
		run("click UI Root/UITrHResearch/researchGrid/00000\nwait 0.3\nclick UI Root/UITrHResearch/boxWrapObj/Panel_Character/clickUpgradeBtn\nwait 0.2\n");
		Assert.Equal(4000, StorageStruct.my.elixir);
		Assert.True(until(() => StorageStruct.my.getStCharacterLvlByCharacterGid(1) == 2));
		// The ended research's cell is greyed at once, as a reopened view shows it.
		Assert.Contains("bgSSpr [shangcheng_wpdk_grap]", run("screen UI Root/UITrHResearch/researchGrid/00000\n"));
		// The lightning spell's cell, after the troops'.
		string spell = UITrHResearch.self.researchGrid.transform.Cast<Transform>().First(c => c.GetComponentsInChildren<UISprite>().Any(sp => sp.spriteName == "icon_lighningStorm_100x100")).name;
		// The waits let the first research settle and then the spell research start, so the finish
		// button shows its price.
		run("wait 1.2\nclick UI Root/UITrHResearch/researchGrid/" + spell + "\nwait 0.3\nclick UI Root/UITrHResearch/boxWrapObj/Panel_SpellInfo/clickUpgradeBtn\nwait 1.2\n");
		Assert.Equal(1, StorageStruct.my.laboratoryfactory.objectType);
		// Paying the 20 shown leaves 480 gems, as asserted after the finish.
		Assert.Contains("finishLab \"20\"", run("screen UI Root/UITrHResearch\n"));
		run("click UI Root/UITrHResearch/clickTopBtnToFinishResearch\nwait 0.2\n");

		Assert.Equal(2, StorageStruct.my.getStSpellLvlBySpellGid(1));
		Assert.Equal(480, StorageStruct.my.diamond);
		Assert.True(UIDataUtil.isEnoughOrderForLab());
		// Back on the HUD, under the closed view, the gems paid show.
		Assert.Contains("bsLab \"480\"", run("click UI Root/UITrHResearch/clickCloseView\nwait 0.3\nscreen UI Root/UIPMyAnchor/bsLab\n"));
		press("Barrack", "clickTrainBtn");
		// The first troop cell now shows the price of the researched level.
		Assert.Contains("costLab \"40\"", run("screen UI Root/UIBarrackTrain/createGrid/00000\n"));
	}

	[Fact]
	public void HeroesAreBoughtSwitchedLevelledAndTheirSkillsDrawnUpgradedAndReplaced()
	{
		login();
		press("Town_Hall", "clickHeroBtn");
		const string cells = "UI Root/UIRootCameraScroll/listOffsetObj/UITableView/";
		// The second hero needs town hall level 2.
		run("click " + cells + "00001/clickHeroBtn\nwait 0.3\n");
		Assert.True(notice("TID_TOWN_HALL_LEVEL_TOO_LOW", 2));
		run("click " + cells + "00000/clickHeroBtn\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\n");
		Assert.True(until(() => king() != null && king().isDefense));
		// A bought king starts on defense and the purchase leaves 400 gems.
		Assert.Equal(400, StorageStruct.my.diamond);
		// Tapping the hero button again takes the king off defense.
		run("click " + cells + "00000/clickHeroBtn\n");
		Assert.True(until(() => !king().isDefense));

		// Asks for the next level and pays the missing resource with gems; level 2 has 1600 life.
		run("click " + cells + "00000\nwait 0.3\nclick UI Root/UIPHero/clickToAddLvl\nwait 0.3\nclick UI Root/UIPHeroAlert/clickUpHeroBtn\nwait 0.3\nclick UI Root/UIPAlert/clickCostDiaBuyResBtn\n");
		Assert.True(until(() => king().lvl == 2));
		Assert.Equal(1600, king().life);
		Assert.Contains("titLab \"Upgrade to level 3\"", run("wait 2\nscreen UI Root/UIPHeroAlert/titLab\n"));
		// Draws skill 2; the draw costs gems (389 left) and goes back to the hero view.
		run("click UI Root/UIPHeroAlert/clickCloseView\nclick UI Root/UIPHero/clickSkill2\nwait 0.3\nclick UI Root/UIPHeroSkillRandom/clickBtnToRandom\n");
		Assert.True(until(() => king().skill2 != null && NPanelManager.topPanel == UIPHero.self));
		Assert.Equal(389, StorageStruct.my.diamond);
		Assert.DoesNotContain("Tap to draw skill 2", run("screen UI Root/UIPHero\n"));

		// Skill 2 is raised to level 2 with gems, then a new draw is offered; replacing puts the
		// drawn skill in at level 1.
		run("click UI Root/UIPHero/clickSkill2\nwait 0.3\nclick UI Root/UIPHeroAlert/clickUpSkillBtn\nwait 0.3\nclick UI Root/UIPAlert/clickCostDiaBuyResBtn\n");
		Assert.True(until(() => king().skill2.lvl == 2));
		run("click UI Root/UIPHeroAlert/clickNewSkillBtn\nwait 0.3\nclick UI Root/UIPHeroSkillRandom/clickBtnToRandom\nwait 0.5\nclick UI Root/UIPHeroSkillRandom/clickCloseView\nwait 0.3\n");
		Assert.Contains("btnReplaceLab \"Replace\"", run("screen UI Root/UIPHeroAlert\n"));
		run("click UI Root/UIPHeroAlert/clickReplaceSkillBtn\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\n");
		Assert.True(until(() => king().skill2.lvl == 1));
	}

	[Fact]
	public void AHurtHeroIsHealedAndItsSkillUsesRefilledWithGems()
	{
		login();
		press("Town_Hall", "clickHeroBtn");
		const string cells = "UI Root/UIRootCameraScroll/listOffsetObj/UITableView/";
		run("click " + cells + "00000/clickHeroBtn\nwait 0.3\nclick UI Root/UIPAlert/clickSureBtn\n");
		Assert.True(until(() => king() != null && king().isDefense));
		run("click " + cells + "00000\nwait 0.3\nclick UI Root/UIPHero/clickSkill2\nwait 0.3\nclick UI Root/UIPHeroSkillRandom/clickBtnToRandom\n");
		Assert.True(until(() => king() != null && king().skill2 != null && NPanelManager.topPanel == UIPHero.self));
		// What a battle reports of the hero, read back on the way home.
		Net.Client().setFromHeroLife(1, 1, 300, 0);
		Net.Client().setFromHeroSkill(1, 1, king().skill2.gid, 2, 0);
		run("click UI Root/UIPHero/clickCloseView\nwait 1\n");
		UIDataUtil.goToSelfView();
		Assert.True(until(() => king() != null && king().life == 300 && NPanelManager.topPanel == UIPMyAnchor.self, 15));
		Assert.Equal(2, king().skill2.useCount);

		press("Town_Hall", "clickHeroBtn");
		// Healing is offered for gems because the king is below full life.
		string alert = run("click " + cells + "00000\nwait 0.3\nclick UI Root/UIPHero/clickToAddBlood\nwait 0.3\nscreen UI Root/UIPAlert\n");
		Assert.Contains("cosConLab \"Heal the hero now with gems?\"", alert);
		// Gems taken before healing, to show it cost something.
		int gems = StorageStruct.my.diamond;
		run("click UI Root/UIPAlert/clickCostDiaBuyResBtn\nwait 0.2\n");
		Assert.True(until(() => king().life == UIDataUtil.getHeroFullHitpoints(king())));
		Assert.True(StorageStruct.my.diamond < gems);

		// After the bar slides to 1 the label reads 3/3.
		Assert.Contains("sk2NumLab \"3/3\"", run("slide UI Root/UIPHero/sk2NumBar 1\nscreen UI Root/UIPHero\n"));
		// Refilling with gems sets the skill's use count back to 0.
		run("click UI Root/UIPHero/clickAddSkill2Num\nwait 0.3\nclick UI Root/UIPAlert/clickCostDiaBuyResBtn\n");
		Assert.True(until(() => king().skill2.useCount == 0));
	}

	[Fact]
	public void TheSkillDrawLeavesOutOnlyTheHerosFirstSkill()
	{
		login();
		// A king of level 5 holds Iron Fist as his first skill; the tables' draw holds it and Royal Cloak.
		kingOfLevelFive();
		UIDataUtil.goToSelfView();
		// Up to 15 s for the reload: king at level 5, HUD on top and the cloud cover gone.
		Assert.True(until(() => king() != null && king().lvl == 5 && NPanelManager.topPanel == UIPMyAnchor.self && !UIPCloud.self.gameObject.activeSelf, 15));
		press("Town_Hall", "clickHeroBtn");
		run("click UI Root/UIRootCameraScroll/listOffsetObj/UITableView/00000\nwait 0.3\nclick UI Root/UIPHero/clickSkill2\nwait 0.3\nclick UI Root/UIPHeroSkillRandom/clickBtnToRandom\n");
		Assert.True(until(() => king().skill2 != null && NPanelManager.topPanel == UIPHero.self));
		Assert.Equal("Royal Cloak", king().skill2.heroSkill.Name);
		// Drawn again, the second slot's skill may come again, offered in the skill's view to take or leave, for the draw's gems.
		int gems = StorageStruct.my.diamond;
		run("click UI Root/UIPHero/clickSkill2\nwait 0.3\nclick UI Root/UIPHeroAlert/clickNewSkillBtn\nwait 0.3\nclick UI Root/UIPHeroSkillRandom/clickBtnToRandom\n");
		Assert.True(until(() => NPanelManager.topPanel == UIPHeroAlert.self));
		string screen = run("screen UI Root/UIPHeroAlert/heroSkillObj/reSkillObj\n");
		Assert.Contains("reSkillName \"Royal Cloak\"", screen);
		Assert.Contains("btnReplaceLab \"Replace\"", screen);
		// The redraw costs gems even when it offers the same skill.
		Assert.True(StorageStruct.my.diamond < gems);
	}

	[Fact]
	public void ClanCastleRequestsTroopsOnceAPeriod()
	{
		login();
		// The alliance is made directly through the client; the castle's request needs one.
		Net.Client().createAlliance("Army", string.Empty, 1);
		Assert.True(until(() => StorageStruct.my.alliance != null && StorageStruct.my.alliance.id > 0));
		press("Alliance_Castle", "clickRequestBtn");
		// A sent request stamps the time its cooldown counts from.
		Assert.True(StorageStruct.my.lastClanRequetTroopTime > 0);

		// Tapped again the castle is let go; a third tap shows its bar with the cooldown.
		run("click SCfg/Town/buildings/Alliance_Castle(Clone)\nwait 0.3\n");
		// press makes the third tap, on the castle, and then taps the timer button; the bar's dump
		// is appended.
		string screen = press("Alliance_Castle", "clickRequestBtnInTimer") + run("screen UI Root/UIMainBotAnchor/botOffsetObj\n");
		Assert.True(notice("TID_TROOP_REQUEST_SENT"));
		// The cooldown label reads 19m5... right after the request.
		Assert.Contains("titLab \"19m5", screen);
	}
}
