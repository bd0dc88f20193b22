using System.Linq;
using CocService;
using Xunit;

public class SocialTests : Play
{
	const string mail = "UI Root/UIPMail/";

	[Fact]
	public void MailIsSentAnnouncedReadCollectedAndDeleted()
	{
		login();
		string me = StorageStruct.my.name;
		run("click UI Root/UIPMyAnchor/clickMail\nclick " + mail + "tagBoxObj/Checkbox_03\ntype " + mail + "playerNameInput " + me
			+ "\ntype " + mail + "mailTitInput First\ntype " + mail + "mailContentInput One\nclick " + mail + "clickSendNewMailToPlayer\nwait 0.3"
			+ "\ntype " + mail + "mailTitInput Second\ntype " + mail + "mailContentInput Two\nclick " + mail + "clickSendNewMailToPlayer\nwait 0.3"
			+ "\ntype " + mail + "playerNameInput x\ntype " + mail + "mailTitInput Lost\ntype " + mail + "mailContentInput Three\nclick " + mail + "clickSendNewMailToPlayer\nwait 0.3");
		Assert.Contains("hud: No player by that name", run("screen " + mail + "playerNameInput"));

		// The heartbeat announces the new mail: the HUD badge shows, and the inbox lists both and the welcome gift.
		Assert.True(until(() => UIPMyAnchor.self.mailPromptSpr.gameObject.activeSelf, 12));
		string inbox = run("click " + mail + "tagBoxObj/Checkbox_01\nscreen " + mail + "tableMailWrap");
		Assert.Contains("00000 {", inbox);
		Assert.Contains("titleLab \"Second\"", inbox);
		Assert.Contains("titleLab \"First\"", inbox);
		Assert.Contains("attachLab \"Gold:500,Gems:10\"", inbox);

		int diamonds = StorageStruct.my.diamond;
		run("click " + mail + "tableMailWrap/00002\nclick " + mail + "tableMailWrap/00002/clickToDelMail\nclick UI Root/UIPAlert/clickSureBtn\n"
			+ "click " + mail + "tableMailWrap/00001\nclick " + mail + "tableMailWrap/00001/clickToDelMail\nclick UI Root/UIPAlert/clickSureBtn\n");
		Assert.True(until(() => StorageStruct.my.diamond == diamonds + 10));
		Assert.True(((NMail)StorageStruct.my.playerMails[1]).isReceive);
		Assert.Equal(new[] { "Second", "Welcome" }, StorageStruct.my.playerMails.Cast<NMail>().Select(m => m.title));

		// What the server keeps: read marks, the collected gift, the deleted mail gone.
		StorageStruct.my.playerMails = null;
		run("click " + mail + "tagBoxObj/Checkbox_00\nclick " + mail + "tagBoxObj/Checkbox_01");
		Net.Client().getEmail(0);
		Assert.True(until(() => StorageStruct.my.playerMails != null));
		Assert.Equal(new[] { false, true }, StorageStruct.my.playerMails.Cast<NMail>().Select(m => m.viewed));
		Assert.True(((NMail)StorageStruct.my.playerMails[1]).isReceive);
	}
}

public class ChatTests : Play
{
	const string chat = "UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/";

	static string[] lines(int topic)
	{
		return StorageStruct.my.getKindChatLst(topic).Cast<NChat>().Select(c => c.fromUserName + ": " + c.content).ToArray();
	}

	[Fact]
	public void WorldAndPrivateChatsAreSentMaskedListedAndMuted()
	{
		login();
		string me = StorageStruct.my.name;
		run("click UI Root/UIPMyAnchor/clickChat\nwait 0.5\ntype " + chat + "chatInput Hello you shit\nclick " + chat + "clickSendChat\nwait 0.2");
		Assert.Contains("chatContLab \"Hello you ****\"", run("screen " + chat + "chatTableObj"));

		// The server masks the same words, so its echo (fetched on the next heartbeat) matches the
		// local copy and is not listed twice.
		run("wait 5.5");
		Assert.Equal(new[] { me + ": Hello you ****" }, lines(1));

		// A tap on another player's line offers a private chat with him.
		StorageStruct.my.addNewChat(new NChat { id = 99, topic = 1, fromUser = 99, fromUserName = "Other", content = "Hi", createDate = Toolkit.DateEx.newDateLong(false) });
		run("click " + chat + "chatTagWrapObj/Checkbox_01\nclick " + chat + "chatTagWrapObj/Checkbox_00\nwait 0.2\nclick " + chat + "chatTableObj/00000\nwait 0.2");
		Assert.Contains("titleLab \"Other\"", run("screen UI Root/UIPVisit"));
		Assert.Contains("label \"Other\"", run("click UI Root/UIPVisit/clickBtn1\nwait 0.2\nscreen " + chat + "chatPlayerName"));

		run("type " + chat + "chatPlayerName " + new string('\b', 5) + me + "\nwait 6.5\ntype " + chat + "chatInput Psst\nclick " + chat + "clickSendChat\nwait 0.2");
		Assert.Equal(new[] { me + ": Psst" }, lines(2));

		StorageStruct.my.gagEndDatePri = Toolkit.DateEx.newDateLong(false) + 60000;
		Assert.Contains("hud: You are muted", run("wait 6.5\ntype " + chat + "chatInput Again\nclick " + chat + "clickSendChat\nscreen " + chat + "chatInput"));
		Assert.Single(lines(2));
	}
}
