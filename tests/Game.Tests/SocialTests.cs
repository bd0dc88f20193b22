using System.Collections;
using System.Linq;
using CocService;
using Toolkit;
using Xunit;

public class SocialTests : Play
{
	/// <summary>
	/// Path prefix of the mail panel's controls.
	/// </summary>
	const string mail = "UI Root/UIPMail/";

	[Fact]
	public void MailIsSentAnnouncedReadCollectedAndDeleted()
	{
		login();
		string me = StorageStruct.my.name;
		// Sends two mails to the player himself and a third to "x". The 0.3-second waits let each
		// reply arrive before the fields are retyped.
		run("click UI Root/UIPMyAnchor/clickMail\nclick " + mail + "tagBoxObj/Checkbox_03\ntype " + mail + "playerNameInput " + me
			+ "\ntype " + mail + "mailTitInput First\ntype " + mail + "mailContentInput One\nclick " + mail + "clickSendNewMailToPlayer\nwait 0.3"
			+ "\ntype " + mail + "mailTitInput Second\ntype " + mail + "mailContentInput Two\nclick " + mail + "clickSendNewMailToPlayer\nwait 0.3"
			+ "\ntype " + mail + "playerNameInput x\ntype " + mail + "mailTitInput Lost\ntype " + mail + "mailContentInput Three\nclick " + mail + "clickSendNewMailToPlayer\nwait 0.3");
		// The mail to "x" is refused because no player has that name.
		Assert.Contains("hud: No player by that name", run("screen " + mail + "playerNameInput"));

		// The heartbeat announces the new mail: the HUD badge shows, and the inbox lists both and the welcome gift.
		Assert.True(until(() => UIPMyAnchor.self.mailPromptSpr.gameObject.activeSelf, 12));
		string inbox = run("click " + mail + "tagBoxObj/Checkbox_01\nscreen " + mail + "tableMailWrap");
		// Rows are named by a five-digit index, starting at 00000.
		Assert.Contains("00000 {", inbox);
		Assert.Contains("titleLab \"Second\"", inbox);
		Assert.Contains("titleLab \"First\"", inbox);
		Assert.Contains("attachLab \"Gold:500,Gems:10\"", inbox);

		int diamonds = StorageStruct.my.diamond;
		// Opens and deletes rows 00002 and then 00001. The checks below show the result: "First"
		// is gone and "Welcome" is still listed with its gift collected.
		run("click " + mail + "tableMailWrap/00002\nclick " + mail + "tableMailWrap/00002/clickToDelMail\nclick UI Root/UIPAlert/clickSureBtn\n"
			+ "click " + mail + "tableMailWrap/00001\nclick " + mail + "tableMailWrap/00001/clickToDelMail\nclick UI Root/UIPAlert/clickSureBtn\n");
		// The gain of 10 gems is the "Gems:10" attachment being collected.
		Assert.True(until(() => StorageStruct.my.diamond == diamonds + 10));
		Assert.True(((NMail)StorageStruct.my.playerMails[1]).isReceive);
		Assert.Equal(new[] { "Second", "Welcome" }, StorageStruct.my.playerMails.Cast<NMail>().Select(m => m.title));

		// What the server keeps: read marks, the collected gift, the deleted mail gone.
		StorageStruct.my.playerMails = null;
		run("click " + mail + "tagBoxObj/Checkbox_00\nclick " + mail + "tagBoxObj/Checkbox_01");
		Net.Client().getEmail(0);
		Assert.True(until(() => StorageStruct.my.playerMails != null));
		// "Second" was never opened; "Welcome" was opened to collect its gift.
		Assert.Equal(new[] { false, true }, StorageStruct.my.playerMails.Cast<NMail>().Select(m => m.viewed));
		Assert.True(((NMail)StorageStruct.my.playerMails[1]).isReceive);
	}

	[Fact]
	public void ALostBattleInTheAttackLogShowsTheSameTrophiesAndEveryTroopEachTimeItIsDrawn()
	{
		login();
		StAttackMailCharacter barbarians = new StAttackMailCharacter { objType = 1, gid = 1, lvl = 1, num = 5 };
		StAttackMailCharacter archers = new StAttackMailCharacter { objType = 1, gid = 2, lvl = 1, num = 3 };
		// Built locally, so no battle is needed: a loss of 10 trophies with two troop kinds.
		StAttackMail lost = new StAttackMail { enemyUserName = "Chief9", robPoint = 10, starNum = 1, createTime = DateEx.newDateLong(), attackMailCharacters = new ArrayList { barbarians, archers } };
		StorageStruct.my.attackMails = new ArrayList { lost };
		// Switching to the attack-log tab redraws row 00000 each time this command runs.
		const string log = "click " + mail + "OnActivateAttLog\nwait 0.1\nscreen " + mail + "mailWrap/00000\n";
		string first = run("click UI Root/UIPMyAnchor/clickMail\n" + log);
		// The trophies taken, 10, are shown as a loss of -10.
		Assert.Contains("resultPoint \"-10\"", first);
		// The 3 archers appear as "x3".
		Assert.Contains("numLab \"x3\"", first);
		// The cell drawn again for fewer troops, then for more, shows each of them.
		lost.attackMailCharacters = new ArrayList { barbarians };
		// Leaving through the inbox and coming back redraws the cell. With one troop kind left,
		// the archers' "x3" must not linger from the earlier drawing.
		string again = run("click " + mail + "OnActivateInbox\n" + log);
		Assert.Contains("resultPoint \"-10\"", again);
		Assert.DoesNotContain("numLab \"x3\"", again);
		lost.attackMailCharacters = new ArrayList { barbarians, archers };
		// Drawing two kinds again brings the second cell back.
		Assert.Contains("numLab \"x3\"", run("click " + mail + "OnActivateInbox\n" + log));
	}
}

public class ChatTests : Play
{
	/// <summary>
	/// Path prefix of the chat panel inside the HUD.
	/// </summary>
	const string chat = "UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/";

	/// <summary>
	/// The listed chat of one topic as "name: content", so it can be compared as plain strings.
	/// Topic 1 is the world list and topic 2 the private one.
	/// </summary>
	static string[] lines(int topic)
	{
		return StorageStruct.my.getKindChatLst(topic).Cast<NChat>().Select(c => c.fromUserName + ": " + c.content).ToArray();
	}

	[Fact]
	public void WorldAndPrivateChatsAreSentMaskedListedAndMuted()
	{
		login();
		string me = StorageStruct.my.name;
		// The typed word is masked before the line is listed.
		run("click UI Root/UIPMyAnchor/clickChat\nwait 0.5\ntype " + chat + "chatInput Hello you shit\nclick " + chat + "clickSendChat\nwait 0.2");
		Assert.Contains("chatContLab \"Hello you ****\"", run("screen " + chat + "chatTableObj"));

		// The server masks the same words, so its echo (fetched on the next heartbeat) matches the
		// local copy and is not listed twice.
		run("wait 5.5");
		// Exactly one line, so the server's echo was merged with the local copy instead of being
		// added.
		Assert.Equal(new[] { me + ": Hello you ****" }, lines(1));

		// A tap on another player's line offers a private chat with him.
		StorageStruct.my.addNewChat(new NChat { id = 99, topic = 1, fromUser = 99, fromUserName = "Other", content = "Hi", createDate = Toolkit.DateEx.newDateLong(false) });
		// Switching tabs away and back redraws the list, so row 00000 is the added line.
		run("click " + chat + "chatTagWrapObj/Checkbox_01\nclick " + chat + "chatTagWrapObj/Checkbox_00\nwait 0.2\nclick " + chat + "chatTableObj/00000\nwait 0.2");
		Assert.Contains("titleLab \"Other\"", run("screen UI Root/UIPVisit"));
		// The visit panel's first button opens a private chat with the player's name filled in.
		Assert.Contains("label \"Other\"", run("click UI Root/UIPVisit/clickBtn1\nwait 0.2\nscreen " + chat + "chatPlayerName"));

		// Five backspaces erase "Other" (five letters) before the player's own name is typed, so
		// the private line goes to himself.
		run("type " + chat + "chatPlayerName " + new string('\b', 5) + me + "\nwait 6.5\ntype " + chat + "chatInput Psst\nclick " + chat + "clickSendChat\nwait 0.2");
		Assert.Equal(new[] { me + ": Psst" }, lines(2));

		// The private-chat mute ends 60000 ms, one minute, after the present time.
		StorageStruct.my.gagEndDatePri = Toolkit.DateEx.newDateLong(false) + 60000;
		Assert.Contains("hud: You are muted", run("wait 6.5\ntype " + chat + "chatInput Again\nclick " + chat + "clickSendChat\nscreen " + chat + "chatInput"));
		// The refused message was not added, so the private list still holds only "Psst".
		Assert.Single(lines(2));
	}
}

public class ClanTests : Play
{
	/// <summary>
	/// Path prefixes of the clan panel and of the scrolling list its pickers fill.
	/// </summary>
	const string clan = "UI Root/UIOwnerAC/", gods = "UI Root/UIRootCameraScroll/listOffsetObj/UITableView/";

	/// <summary>Opens the clan screen as the clan castle's clan button does (CellMainBotBtn.clickClanBtn).</summary>
	void openClan()
	{
		// Resetting the view type first makes the panel open on its own start view, as it would
		// for a player without a clan.
		UIOwnerAC.self.tagViewType = UIOwnerAC.ViewType.None;
		NPanelManager.showTopPanel(UIOwnerAC.self);
		run("wait 0.5");
	}

	[Fact]
	public void ClanIsCreatedEditedTalkedToAndLeft()
	{
		login();
		openClan();
		// A one-letter name is refused before any request is sent.
		run("type " + clan + "crACNameInp W\nclick " + clan + "clickBtnCreateAC");
		Assert.Contains("hud: The clan name is too short", run("screen " + clan + "crACNameInp"));
		// "arriors" is typed after the "W" left in the field, giving "Warriors". Icon row 00004
		// and god row 00001 give icon 4 and `godGid` 2, and creating the clan brings gold down to
		// 4000.
		run("click " + clan + "clickBtnChooseACIcon\nclick " + clan + "iconTable/00004\nwait 0.3\nclick " + gods + "00001\ntype " + clan
			+ "crACNameInp arriors\ntype " + clan + "crACDescInp We fight\nclick " + clan + "clickBtnCreateAC");
		Assert.True(until(() => StorageStruct.my.alliance.id > 0));
		Assert.Equal(new object[] { "Warriors", "We fight", 4, 2, 4000 }, new object[] { StorageStruct.my.alliance.name, StorageStruct.my.alliance.desc,
			StorageStruct.my.alliance.icon, StorageStruct.my.alliance.godGid, StorageStruct.my.gold });

		// A second clan of that name is refused.
		openClan();
		// Asked directly, with the name the player's own clan already holds.
		Net.Client().createAlliance2("Warriors", string.Empty, 0, 1);
		Assert.True(until(() => run("screen " + clan + "tag1Lab").Contains("hud: That name is taken")));

		// The god's view; the leader edits badge and god, the members are told to refresh.
		Assert.Contains("clanGodName \"God of Building\"", run("click " + clan + "tags/Checkbox_01\nwait 0.5\nscreen " + clan + "boxWrapObj/Panel_ClanGod"));
		// The edit picks icon row 00007 and god row 00002, which the check below reads as icon 7
		// and `godGid` 3.
		run("click " + clan + "tags/Checkbox_00\nwait 0.3\nclick " + clan + "boxWrapObj/Panel_OneClan/clickEditBtn\nwait 0.3\nclick " + clan + "clickBtnChooseACIcon\nwait 0.3\nclick "
			+ clan + "iconTable/00007\nwait 0.3\nclick " + gods + "00002\nclick " + clan + "clickBtnCreateAC\nclick UI Root/UIPAlert/clickSureBtn");
		Assert.True(until(() => StorageStruct.my.alliance.godGid == 3 && StorageStruct.my.alliance.icon == 7, 12));

		// Clan chat and a recruiting post, and an invitation to nobody.
		run("click " + clan + "tags/Checkbox_03\nwait 0.3\ntype " + clan + "inp_inviteName Nobody\nclick " + clan + "clickInviteJoinClanBtn\nwait 0.5");
		Assert.Contains("hud: No player by that name", run("screen " + clan + "tag1Lab"));
		run("click " + clan + "clickRecruitBtn\nclick " + clan + "clickCloseView");
		NPanelManager.showTopPanel(UIPMyAnchor.self);
		run("click UI Root/UIPMyAnchor/clickChat\nwait 0.5\nclick UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/chatTagWrapObj/Checkbox_02\nwait 0.3\n"
			+ "type UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/chatInput Hold the wall\nclick UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/clickSendChat");
		// The recruiting post goes to the world topic (1), and the typed line goes to the clan
		// topic (3).
		Assert.True(until(() => StorageStruct.my.chats.Cast<NChat>().Any(c => c.topic == 1 && c.content == "Clan Warriors is recruiting, join us!"), 12));
		Assert.Equal(new[] { "Hold the wall" }, StorageStruct.my.getKindChatLst(3).Cast<NChat>().Select(c => c.content));

		// The castle's clan mail button writes to every member, the leader too.
		run("click UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/clickCloseView\nwait 0.5\nclick SCfg/Town/buildings/Alliance_Castle(Clone)\nwait 0.3\n"
			+ "click UI Root/UIMainBotAnchor/botOffsetObj/Btn_Box/preBotBtn(Clone)/clickBtnClanMail\nwait 0.3");
		Assert.Contains("cmTitLab \"Clan mail\"", run("screen UI Root/UIPAlert/cmTitLab"));
		run("type UI Root/UIPAlert/cmContInp Muster\nclick UI Root/UIPAlert/clickSendClanMailBtn");
		// The leader gets the clan mail himself, so his own inbox proves it was sent.
		Assert.True(until(() => StorageStruct.my.playerMails != null && StorageStruct.my.playerMails.Cast<NMail>().Any(m => m.content == "Muster"), 12));

		// The last member's leaving disbands the clan.
		openClan();
		run("click " + clan + "boxWrapObj/Panel_OneClan/clickLeaveBtn\nclick UI Root/UIPAlert/clickSureBtn");
		// A clan id of 0 means the player has no clan.
		Assert.True(until(() => StorageStruct.my.alliance.id == 0));
		Net.Client().topAlliance();
		// An empty top list shows the clan no longer exists after the last member left.
		Assert.True(until(() => StorageStruct.my.clanTops != null && StorageStruct.my.clanTops.Count == 0));
	}
}

public class RankTests : Play
{
	const string rank = "UI Root/UIPRank/";

	[Fact]
	public void PlayersAndClansAreRankedAndVisitedFromTheLists()
	{
		login();
		// A clan is made directly through the client, so the lists have a clan row to show.
		Net.Client().createAlliance2("Warriors", "We fight", 3, 1);
		Assert.True(until(() => StorageStruct.my.alliance.id > 0));
		Net.Client().top();
		// The new player is the only one ranked.
		Assert.True(until(() => StorageStruct.my.playerTops.Count == 1));

		string players = run("click UI Root/UIPMyAnchor/clickTops\nwait 0.5\nclick " + rank + "OnActivatePlayer\nwait 0.3\nscreen " + rank + "panel_Player/gridPlayer");
		Assert.Contains("labelName \"" + StorageStruct.my.name + "\"", players);
		Assert.Contains("labelTopNum \"1\"", players);
		// Each tab shows only its own list; the players' rows come back with their tab.
		string clans = run("click " + rank + "OnActivateClan\nwait 1\nscreen UI Root/UIPRank");
		Assert.Contains("labelName \"Warriors\"", clans);
		Assert.Contains("clanIcon [ACastle_lianmeng_004]", clans);
		Assert.DoesNotContain("gridPlayer", clans);

		// A player's line offers his visit and his clan's view.
		Assert.Contains("btn2Lab \"View clan\"", run("click " + rank + "OnActivatePlayer\nwait 0.3\nclick " + rank + "panel_Player/gridPlayer/00000\nwait 0.3\nscreen UI Root/UIPVisit"));
		// The visit panel's second button opens the player's clan, which lists its description and
		// him as a member.
		string clan = run("click UI Root/UIPVisit/clickBtn2\nwait 1\nscreen " + rank + "boxWrapObj/Panel_OneClan");
		Assert.Contains("descLab \"We fight\"", clan);
		Assert.Contains("nameLab \"" + StorageStruct.my.name + "\"", clan);
	}

	[Fact]
	public void RankingsOpenOnThePlayersList()
	{
		login();
		// No `top` request is made here, so the players' list is already filled by the time login
		// has finished.
		Assert.True(until(() => StorageStruct.my.playerTops != null && StorageStruct.my.playerTops.Count == 1));
		Assert.Contains("labelName \"" + StorageStruct.my.name + "\"", run("click UI Root/UIPMyAnchor/clickTops\nwait 0.5\nscreen " + rank + "panel_Player/gridPlayer"));
	}
}
