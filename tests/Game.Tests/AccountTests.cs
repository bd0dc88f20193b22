/*
 * Plays the game end to end by typed commands and checks accounts, server choice, the guide,
 * settings, announcements, the app lifecycle, chat and the samples. Each test makes a Play with
 * server arguments and sends it command scripts through run: wait, click, type, screen, key, tap,
 * sample, pause, resume and quit. It polls game state with until and starts the game again against
 * the same server with restart. The helpers enter (log in and reach the village), device (a second
 * player in another process) and console (capture the log) are shared by the tests. Tests that set
 * static state such as SCfg.channel or Application.platform put it back in finally, because the
 * next test in the process would see the change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Account, settings, guide, announcements, app lifecycle, heartbeat and samples, each through the
/// start program's scene against the server stand-in; each test starts its own server.
/// </summary>
public class AccountTests
{
	// Before a first login the game shows Chinese (its default); a player's language comes from the server.
	const string Guide = "UI Root/UIPGuide/inputNamePanel/", Form = "UI Root/UIPAnnouncement/anWrapObj/managerObj/";

	static string hud()
	{
		// Joins the text of every HUD line with '|', so a Contains check finds a message wherever
		// it sits among the lines shown at that moment; an empty HUD gives "".
		return string.Join("|", SCfg.self.hudtxt.entries.Select(e => e.text));
	}

	static void clickIn(Play p, string path)
	{
		p.run("click " + path + "\n");
	}

	/// <summary>The login button, then the home village or the guide over it.</summary>
	static bool enter(Play p)
	{
		// The two-second wait lets the loading screen settle before the login button is clicked.
		// The result is whatever until returns after up to 15 s of polling for login, a town with
		// buildings and the loading panel gone from the top, so callers assert it.
		p.run("wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\n");
		return p.until(() => GLVar.isLogined && STown.buildings.Count > 0 && NPanelManager.topPanel != UIPLoading.self(), 15);
	}

	/// <summary>Runs a second start program (another device) with the typed commands; returns what it printed.</summary>
	static string device(Play p, string channel, string commands)
	{
		// BaseDirectory ends in a separator, so it is trimmed for Parent and Name to give the last
		// two folders. For an output folder .../bin/Debug/net8.0/, the program path becomes
		// start/bin/Debug/net8.0/Start.dll.
		DirectoryInfo bin = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
		string dll = Path.Combine(Play.repo, "start/bin", bin.Parent.Name, bin.Name, "Start.dll");
		// A fresh temporary home for each call keeps this device's saved settings apart from the
		// test's own game and from other device calls; it is deleted once the process exits.
		string home = Path.Combine(Path.GetTempPath(), "game-device-" + Guid.NewGuid().ToString("N"));
		// gateway points the second game at this test's server, and channel picks its sign-in
		// channel, which decides whether it comes up as a new player or as the same account
		// (compare "none" and "mi" in the heartbeat test).
		ProcessStartInfo si = new ProcessStartInfo("dotnet", "\"" + dll + "\" --gateway " + p.gateway + " --home \"" + home + "\" --channel " + channel) {
			RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process d = Process.Start(si)) {
			// The whole script is written and stdin is closed before the output is read, so the
			// program reaches end of input after its commands. Reading all output before
			// WaitForExit keeps a full output pipe from blocking both sides.
			d.StandardInput.Write(commands);
			d.StandardInput.Close();
			string output = d.StandardOutput.ReadToEnd();
			d.WaitForExit();
			Directory.Delete(home, true);
			return output;
		}
	}

	/// <summary>What the game logs to the console while act runs (OpenURL, the samples).</summary>
	static string console(Action act)
	{
		// Console.Out is swapped for a StringWriter; finally puts the old writer back even if act
		// throws, otherwise every later log line would go into this writer.
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try {
			act();
		} finally {
			Console.SetOut(old);
		}
		return w.ToString();
	}

	[Fact]
	public void ServerListShowsStatesRefusesMaintenanceAndRemembersTheLastTwo()
	{
		// Each "name:state" argument becomes a row of the server grid in the order given, so rows
		// 00000, 00001 and 00002 are Local, East and West.
		using (Play p = new Play("--name Local --name East:busy --name West:maintenance")) {
			string list = p.run("wait 2\nclick UI Root/PanelLoading/OnClickChangServer\nwait 0.2\nscreen UI Root/UIPServers/grid\n");
			Assert.Contains("labelName \"East\"", list);
			Assert.Contains("labelState \"繁忙\"", list);
			Assert.Contains("labelState \"维护\"", list);

			// Picking West, the maintenance server, and pressing login is answered with an alert
			// and no login.
			p.run("click UI Root/UIPServers/grid/00002\nclick UI Root/PanelLoading/OnClickButtonLogin\nwait 0.2\n");
			Assert.Equal("服务器维护中。", UIPAlert.self.conLab.text);
			Assert.False(GLVar.isLogined);

			p.run("click UI Root/UIPAlert/clickSureBtn\nclick UI Root/PanelLoading/OnClickChangServer\nwait 0.2\nclick UI Root/UIPServers/grid/00001\n");
			Assert.Equal("East(繁忙)", UIPLoading.self().LabelServerName.text);
			Assert.True(enter(p));
			// Village ids count up across servers of the one server process: the East village is
			// 10001, and the later Local one is 10002.
			Assert.Equal(10001, StorageStruct.my.id);

			p.restart();
			p.run("wait 2\nclick UI Root/PanelLoading/OnClickChangServer\nwait 0.2\nclick UI Root/UIPServers/grid/00000\n");
			Assert.True(enter(p));
			// A village of its own on the other server.
			Assert.Equal(10002, StorageStruct.my.id);

			p.restart();
			// After logins on East and then Local, the list's remembered slots show the latest
			// first: Local in server1, East in server2.
			string last = p.run("wait 2\nclick UI Root/PanelLoading/OnClickChangServer\nwait 0.2\nscreen UI Root/UIPServers\n");
			Assert.Equal("Local", UIPServers.self.server1.labelName.text);
			Assert.Equal("East", UIPServers.self.server2.labelName.text);
			Assert.Contains("server2", last);
		}
	}

	[Fact]
	public void NameAndPasswordFromTheGuideLogAnotherDeviceIntoThatVillage()
	{
		// Every test that changes SCfg.channel resets it to "mi" in finally, the value the other
		// tests run with.
		try {
			using (Play p = new Play("--guide 1")) {
				SCfg.channel = "Self";
				Assert.True(enter(p));
				// Under the "Self" channel the guide's naming panel also takes a password; "ab" is
				// under the 4 to 16 character range and is refused.
				p.run("click UI Root/UIPGuide/skip\ntype " + Guide + "nameLabel Bob\ntype " + Guide + "passLabel ab\nclick " + Guide + "okbtn\n");
				Assert.Contains("The password must be 4 to 16 characters.", hud());
				// Each "\b" in a type command erases one character, so two clear "ab" before
				// "secret1" is typed.
				p.run("type " + Guide + "passLabel \b\bsecret1\nclick " + Guide + "okbtn\n");
				Assert.True(p.until(() => StorageStruct.my.name == "Bob"));
				// The guide's password is not kept in the player prefs under u_p_pwd.
				Assert.Equal("", PlayerPrefs.GetString("u_p_pwd", ""));

				SCfg.channel = "app";
				// restart(true) is used wherever the next start must come up as a different
				// player, as the other village found after the next restart shows.
				p.restart(true);
				// A wrong password gives the HUD error; the next script's five backspaces clear
				// "wrong" before the right password.
				p.run("wait 2\nclick UI Root/PanelLoading/clickToLoginGameByPwd\ntype " + Form + "inp_ID Bob\ntype " + Form + "inp_PWD wrong\nclick UI Root/UIPAnnouncement/clickSureBtn\n");
				Assert.True(p.until(() => hud().Contains("名字或密码错误。")));
				p.run("click UI Root/PanelLoading/clickToLoginGameByPwd\ntype " + Form + "inp_PWD \b\b\b\b\bsecret1\nclick UI Root/UIPAnnouncement/clickSureBtn\n");
				Assert.True(p.until(() => UIPLoading.self().umBtnLab.text == "Bob"));
				Assert.True(enter(p));
				Assert.Equal("Bob", StorageStruct.my.name);

				// From the settings of another device's own village: switch account.
				p.restart(true);
				Assert.True(enter(p));
				Assert.NotEqual("Bob", StorageStruct.my.name);
				const string R = "UI Root/UIPSet/renameViewObj/";
				// Renaming to an existing account's name with its password switches the session to
				// that account, so the check waits up to 15 s for a new login as Bob.
				p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nclick UI Root/UIPSet/clickToReName\ntype " + R + "renameInp \b\b\b\b\b\bBob\ntype " + R + "inpPWD secret1\nclick " + R + "okBtn\n");
				Assert.True(p.until(() => GLVar.isLogined && StorageStruct.my.name == "Bob" && NPanelManager.topPanel != UIPLoading.self(), 15));
			}
		} finally {
			SCfg.channel = "mi";
		}
	}

	[Fact]
	public void ChinaMobileAccountsRegisterLogInAndListTheirVillages()
	{
		try {
			using (Play p = new Play()) {
				SCfg.channel = "Mobile_CM";
				// Quick registration shows the made-up account (starting with 8) and a six-digit
				// password in an alert; confirming it logs into the first village, 10001.
				p.run("wait 2\nclick UI Root/PanelLoading/clickCMToRegistFast\n");
				Assert.True(p.until(() => UIPAlert.self.gameObject.activeSelf));
				Assert.Matches("账号: 8\\d+\n密码: \\d{6}", UIPAlert.self.conLab.text);
				p.run("click UI Root/UIPAlert/clickSureBtn\n");
				Assert.True(p.until(() => GLVar.isLogined && StorageStruct.my.id == 10001));

				// Registering "bob" twice with the same password gives a new village each time,
				// 10002 and then 10003, so one account holds two villages.
				for (int i = 0; i < 2; i++) {
					p.restart(true);
					p.run("wait 2\nclick UI Root/PanelLoading/clickCMToRegist\ntype " + Form + "inp_ID bob\ntype " + Form + "inp_PWD pw1234\nclick UI Root/UIPAnnouncement/clickSureBtn\n");
					Assert.True(p.until(() => GLVar.isLogined && StorageStruct.my.id == 10002 + i));
				}

				p.restart(true);
				// A login whose password is not the registered one is answered with this alert.
				p.run("wait 2\nclick UI Root/PanelLoading/clickCMToLogin\ntype " + Form + "inp_ID bob\ntype " + Form + "inp_PWD pw12\nclick UI Root/UIPAnnouncement/clickSureBtn\n");
				Assert.True(p.until(() => UIPAlert.self.conLab.text == "此账号在本服务器没有村庄。"));
				// The id is kept for the next login, the password is neither stored nor filled in.
				p.run("click UI Root/UIPAlert/clickSureBtn\nclick UI Root/PanelLoading/clickCMToLogin\n");
				Assert.Equal(new[] { "bob", "" }, new[] { UIPAnnouncement.self.inp_ID.text, UIPAnnouncement.self.inp_PWD.text });
				Assert.Equal("", PlayerPrefs.GetString("cm_login_pwd", ""));
				p.run("type " + Form + "inp_PWD pw1234\nclick UI Root/UIPAnnouncement/clickSureBtn\n");
				// With the right password the account's two villages are listed; picking the
				// second row enters 10003.
				Assert.True(p.until(() => UIPLoading.self().UPlayerUG.transform.childCount == 2));
				p.run("click UI Root/PanelLoading/UPlayerUG/00001\n");
				Assert.True(p.until(() => GLVar.isLogined && StorageStruct.my.id == 10003));
			}
		} finally {
			SCfg.channel = "mi";
		}
	}

	[Fact]
	public void TheGuideNamesTheVillageAndSavesTheInviter()
	{
		try {
			// The first login makes a village; switching the channel before the restart makes the
			// next login another player, for whom Chief1 is taken below.
			using (Play p = new Play("--guide 21")) {
				Assert.True(enter(p));
				SCfg.channel = "none";
				p.restart();
				Assert.True(enter(p));
				p.run("click UI Root/UIPGuide\nwait 0.2\n");
				Assert.True(UIPGuide.self.inputNamePanel.activeSelf);

				p.run("type " + Guide + "nameLabel Bob!\nclick " + Guide + "okbtn\n");
				Assert.Contains("The name has characters that are not allowed", hud());
				// An unknown inviter code and a taken name are reported together after one OK.
				p.run("type " + Guide + "nameLabel \b\b\b\bChief1\ntype " + Guide + "inp_invite 999\nclick " + Guide + "okbtn\n");
				Assert.True(p.until(() => hud().Contains("That name is taken") && hud().Contains("There is no player with this inviter code.")));
				p.run("click " + Guide + "btnRandom\n");
				Assert.True(p.until(() => UIPGuide.self.nameLabel.text.StartsWith("Chief") && UIPGuide.self.nameLabel.text != "Chief1"));

				// A known inviter code is accepted with the name, and the guide moves from step 21
				// to 22.
				p.run("type " + Guide + "nameLabel \b\b\b\b\b\bBob\ntype " + Guide + "inp_invite \b\b\b1000000001\nclick " + Guide + "okbtn\n");
				Assert.True(p.until(() => StorageStruct.my.name == "Bob" && hud().Contains("Your inviter is saved.")));
				Assert.Equal("Bob", UIPMyAnchor.self.unameLab.text);
				Assert.Equal(22, StorageStruct.my.newbie);
			}
		} finally {
			SCfg.channel = "mi";
		}
	}

	[Fact]
	public void TheGuideGoesStepByStepResumesWhereItStoppedAndSkipsToTheName()
	{
		using (Play p = new Play("--guide 1")) {
			Assert.True(enter(p));
			Assert.Same(UIPGuide.self, NPanelManager.topPanel);
			Assert.StartsWith("Long ago", UIPGuide.self.blackLabel.text);
			Assert.True(p.until(() => UIPGuide.self.nextArrow.activeSelf));
			p.run("click UI Root/UIPGuide\nwait 0.2\n");
			// Each click on the guide moves one step; after the second, step 3 has been reported
			// to the server.
			Assert.Equal("Welcome, chief Chief1! I will show you how to run your village.", UIPGuide.self.labelContext.text);
			p.run("click UI Root/UIPGuide\nwait 0.2\n");
			Assert.Equal(3, StorageStruct.my.newbie);
			p.run("click UI Root/UIPGuide\nwait 0.5\n");
			// The third click puts the guide's pointer under the shop button.
			Assert.Same(UIPMyAnchor.self.shopBtnObj.transform, UIPGuide.self.twpos.transform.parent);

			// The server kept the step the guide reported.
			p.restart();
			Assert.True(enter(p));
			Assert.Equal(3, StorageStruct.my.newbie);
			Assert.Equal("Goblins are near. Build a cannon: open the shop.", UIPGuide.self.labelContext.text);
			// Skip jumps to step 21, which opens the naming panel.
			p.run("click UI Root/UIPGuide/skip\nwait 0.2\n");
			Assert.Equal(21, StorageStruct.my.newbie);
			Assert.True(UIPGuide.self.inputNamePanel.activeSelf);
		}
	}

	[Fact]
	public void ANewerVersionOpensTheChannelsDownloadAddress()
	{
		// A server app version above the game's shows the update alert before login, and
		// confirming it opens the channel's download address; config loading does not finish.
		using (Play p = new Play("--appversion 0.998")) {
			Assert.True(p.until(() => UIPAlert.self.gameObject.activeSelf));
			Assert.Equal("游戏有新版本，请更新。", UIPAlert.self.conLab.text);
			Assert.Contains("OpenURL: http://download.example/mi/game.apk", console(() => p.run("click UI Root/UIPAlert/clickSureBtn\n")));
			Assert.False(GLVar.isFinishCfgData);
		}
		// A higher minimum version lets the game start but refuses the login with the same alert.
		using (Play p = new Play("--minversion 0.998")) {
			p.run("wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\n");
			Assert.True(p.until(() => UIPAlert.self.gameObject.activeSelf));
			Assert.Equal("游戏有新版本，请更新。", UIPAlert.self.conLab.text);
			Assert.False(GLVar.isLogined);
		}
	}

	[Fact]
	public void SettingsSwitchMusicChangeLanguageShowHelpAndLinks()
	{
		using (Play p = new Play()) {
			Assert.True(enter(p));
			AudioSource music = SCfg.self.mainCamera.GetComponent<AudioSource>();
			Assert.True(music.isPlaying);
			p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nclick UI Root/UIPSet/clickSetMusic\nclick UI Root/UIPSet/clickSetSound\n");
			Assert.Equal("Off", UIPSet.self().btnMusicLab.text);
			Assert.False(music.isPlaying);
			// Both switches store 1 for "off" in the prefs.
			Assert.Equal(1, PlayerPrefs.GetInt("musicSwitch", 0));
			Assert.Equal(1, PlayerPrefs.GetInt("soundEffect", 0));

			p.run("click UI Root/UIPSet/clickToShowHelp\n");
			Assert.StartsWith("What is a shield?\n", UIPSet.self().helpLab.text);
			string links = console(() => p.run("click UI Root/UIPSet/clickQQQun\nclick UI Root/UIPSet/clickSinaWeiBo\n"));
			Assert.Contains("OpenURL: http://qun.example/group/10001/home", links);
			Assert.Contains("OpenURL: http://weibo.example/u/10003", links);

			// Choosing the second language row and confirming reloads the game, so the wait is up
			// to 15 s for the shop label in the new language.
			p.run("click UI Root/UIPSet/clickSetLanguage\nclick UI Root/UIPSet/chooseLGViewObj/languageTable/00001\nwait 0.2\nclick UI Root/UIPAlert/clickSureBtn\n");
			Assert.True(p.until(() => NPanelManager.topPanel == UIPMyAnchor.self && UIPMyAnchor.self.btnShopLab.text == "商店", 15));
			// The server keeps the switches and the language for the next login.
			Assert.False(StorageStruct.my.music);
			Assert.Equal(1, StorageStruct.my.language);
		}
	}

	[Fact]
	public void SettingsRenameLogOutAndQuit()
	{
		using (Play p = new Play("--newname 玩家")) {
			Assert.True(enter(p));
			const string R = "UI Root/UIPSet/renameViewObj/";
			// The backspaces erase the name, so OK reports an empty name.
			p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nclick UI Root/UIPSet/clickToReName\ntype " + R + "renameInp \b\b\b\nclick " + R + "okBtn\n");
			Assert.Contains("The name cannot be empty.", hud());
			p.run("click " + R + "randomBtnObj\n");
			Assert.True(p.until(() => UIPSet.self().renameInp.text.StartsWith("Chief")));
			string name = UIPSet.self().renameInp.text;
			p.run("click " + R + "okBtn\n");
			Assert.True(p.until(() => UIPMyAnchor.self.unameLab.text == name));

			// Logging out returns to the loading panel with the login form and ends the session.
			p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nclick UI Root/UIPSet/clickToZhuXiao\n");
			Assert.True(p.until(() => NPanelManager.topPanel == UIPLoading.self() && UIPLoading.self().PanelLogin.activeSelf));
			Assert.False(GLVar.isLogined);

			Assert.True(enter(p));
			p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nclick UI Root/UIPSet/clickQuitGame\n");
			Assert.Equal("Quit the game?", UIPAlert.self.conLab.text);
			// Confirming the quit alert only sets EngineHost.quitRequested, so the test process
			// goes on.
			p.run("click UI Root/UIPAlert/clickSureBtn\n");
			Assert.True(EngineHost.quitRequested);
		}
	}

	[Fact]
	public void TheServersNoticeAndTheOfflineGemRewardAreAnnounced()
	{
		// The notice is shown before login. The offline gem reward is announced only on the login
		// after the restart, not on the first one.
		using (Play p = new Play("--notice \"Maintenance on Sunday.\" --offlinegems 20")) {
			Assert.True(p.until(() => UIPAnnouncement.self.gameObject.activeSelf));
			Assert.Equal("Maintenance on Sunday.", UIPAnnouncement.self.conLab.text);
			p.run("click UI Root/UIPAnnouncement/clickSureBtn\n");
			Assert.True(enter(p));
			Assert.False(UIPAnnouncement.self.gameObject.activeSelf);

			p.restart();
			p.run("wait 2\nclick UI Root/UIPAnnouncement/clickSureBtn\n");
			Assert.True(enter(p));
			Assert.True(p.until(() => UIPAnnouncement.self.conLab.text == "You earned 20 gems while you were away. Collect them in your mail."));
		}
	}

	[Fact]
	public void BackKeyIdleAndARefusedSessionTakeThePlayerBack()
	{
		try {
			using (Play p = new Play()) {
				// The Android platform turns the Escape key into the back key; finally puts back
				// LinuxPlayer and the default channel.
				Application.platform = RuntimePlatform.Android;
				SCfg.channel = "none";
				Assert.True(enter(p));
				// The first Escape closes Settings back to the home panel, and the second asks to
				// quit. After Cancel, a pause and resume keep the home panel on top.
				p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nkey Escape\nwait 0.2\n");
				Assert.Same(UIPMyAnchor.self, NPanelManager.topPanel);
				p.run("key Escape\nwait 0.2\n");
				Assert.Equal("Quit the game?", UIPAlert.self.conLab.text);
				p.run("click UI Root/UIPAlert/clickCancelBtn\npause\nwait 0.5\nresume\nwait 0.2\n");
				Assert.Same(UIPMyAnchor.self, NPanelManager.topPanel);

				// Idle past the limit: the next check (every 120 s of game time) drops the connection.
				GLVar.lastClickTime = DateTime.Now.AddMinutes(-6).ToFileTime();
				for (int i = 0; i < 121 / EngineHost.frameStep && GLVar.isLogined; i++) {
					EngineHost.Step();
				}
				Assert.Equal("Connection lost.", UIPAlert.self.conLab.text);
				Assert.Same(UIPLoading.self(), NPanelManager.topPanel);

				// A session the server does not know is refused (-1): back to the loading screen.
				p.run("click UI Root/UIPAlert/clickSureBtn\n");
				Assert.True(enter(p));
				// Any later request carries uid 999999, which the server does not know, so the
				// next call (the music switch) is refused.
				CocService.CallCocServiceI.__uid = 999999;
				p.run("click UI Root/UIPMyAnchor/clickSet\nwait 0.2\nclick UI Root/UIPSet/clickSetMusic\n");
				Assert.True(p.until(() => UIPAlert.self.gameObject.activeSelf && UIPAlert.self.conLab.text == "Connection lost."));
				p.run("click UI Root/UIPAlert/clickSureBtn\n");
				Assert.True(p.until(() => NPanelManager.topPanel == UIPLoading.self()));
			}
		} finally {
			Application.platform = RuntimePlatform.LinuxPlayer;
			SCfg.channel = "mi";
		}
	}

	[Fact]
	public void HeartbeatFetchesAnotherPlayersChatAndCloseWhenTheSameAccountLogsInElsewhere()
	{
		using (Play p = new Play()) {
			Assert.True(enter(p));
			const string C = "UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/";
			p.run("click UI Root/UIPMyAnchor/clickChat\n");
			// On channel "none" the device logs in as another player and sends "hello". With the
			// chat open here, the heartbeat should bring it into the chat table within 8 s.
			device(p, "none", "wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\nwait 4\nclick UI Root/UIPMyAnchor/clickChat\ntype " + C + "chatInput hello\nclick " + C + "clickSendChat\nwait 0.5\nquit\n");
			Assert.True(p.until(() => p.run("screen " + C + "chatTableObj\n").Contains("chatContLab \"hello\""), 8));

			// On channel "mi" the device logs into this game's own account, so this game gets the
			// disabled-login alert and falls back to the loading panel.
			device(p, "mi", "wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\nwait 4\nquit\n");
			Assert.True(p.until(() => UIPAlert.self.conLab.text == "Logins to this server has been disabled.", 8));
			p.run("click UI Root/UIPAlert/clickSureBtn\n");
			Assert.True(p.until(() => NPanelManager.topPanel == UIPLoading.self()));
		}
	}

	[Fact]
	public void TheTickerScrollsTwoOtherPlayersLinesOneAfterTheOther()
	{
		using (Play p = new Play()) {
			Assert.True(enter(p));
			const string C = "UI Root/UIPMyAnchor/chatOffsetObj/Panel_Chat/";
			string say = "wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\nwait 4\nclick UI Root/UIPMyAnchor/clickChat\ntype " + C + "chatInput {0}\nclick " + C + "clickSendChat\nwait 0.5\nquit\n";
			UILabel line = UIPMyAnchor.self.scrollNoteInfoLab;
			// Channels "ca" and "cb" make two different players, each sending one line.
			device(p, "ca", string.Format(say, "first"));
			Assert.True(p.until(() => line.text.EndsWith("first"), 8));
			// The second line comes while the first scrolls (the heartbeat fetches it in real time
			// while no frame runs): it waits for the first's end, then scrolls its whole time.
			device(p, "cb", string.Format(say, "second"));
			// Sleeping passes real time with no frames run, so the heartbeat fetches "second"
			// while the ticker is frozen. After half a second of frames "first" still shows;
			// "second" follows within 8 s, and 3 s later the ticker is still visible.
			System.Threading.Thread.Sleep(5500);
			p.run("wait 0.5\n");
			Assert.EndsWith("first", line.text);
			Assert.True(p.until(() => line.text.EndsWith("second"), 8));
			p.run("wait 3\n");
			Assert.True(line.transform.parent.gameObject.activeSelf);
		}
	}

	[Fact]
	public void SamplesDoWhatTheySayWithTheirInputs()
	{
		using (Play p = new Play()) {
			// Each sample is started by name with key=path inputs, and its console output is
			// checked below.
			string log = console(() => p.run("sample TestSampe\nwait 0.1\nsample BytesSample _levels=samples/levels.tsv _texts=pbs/texts.tsv _lev1=samples/lev.tsv\n"
				+ "sample JSONSample tex=pbs/faq.tsv\nsample HttpSample\nwait 0.1\nclick HttpSample\n"));
			// "\r" is dropped so a line holding just 90 matches with either line ending.
			Assert.Contains("\n90\n", log.Replace("\r", ""));
			Assert.Contains("1    Meadow", log);
			Assert.Contains("Text[ID=1269, TID=TID_SERVER_GOOD, EN=Good, CN=良好]", log);
			Assert.Contains("Faq[ID=2, Name=Clan, TID=TID_FAQ_TITLE_CLAN, InfoTID=TID_FAQ_TEXT_CLAN]", log);
			Assert.Contains("http sample", log);
		}
	}

	[Fact]
	public void TheTutorialBattleSendsTheEngineerToTheDefenceAndWins()
	{
		// Guide step 111 starts at the tutorial battle.
		using (Play p = new Play("--guide 111")) {
			Assert.True(enter(p));
			Assert.Equal("Now we strike at their camp.", UIPGuide.self.labelContext.text);
			p.run("click UI Root/UIPGuide\n");
			// The camp (pve) is attacked by the guide's eight scripted P.E.K.K.As; the guide goes on over it.
			Assert.True(p.until(() => StorageStruct.my.newbie == 112 && NPanelManager.topPanel == UIPGuide.self, 15));
			Assert.Equal(8, SCfg.self.battle.offense.runCharacters.Count);
			p.run("click UI Root/UIPGuide\nclick UI Root/UIPGuide\nwait 0.2\n");
			Assert.Equal("Send in the engineer.", UIPGuide.self.labelContext.text);
			p.run("click UI Root/UIPGuide\n");
			// Ten seconds on, with the guide closed, its arrow points at the engineer in the army bar.
			Assert.True(p.until(() => UIPGuide.self.twpos.activeSelf && UIPGuide.self.twpos.transform.parent.GetComponent<CellAttArmy>() != null, 15));
			// The first army slot is chosen and the point (480, 320) is tapped to place the
			// engineer, who must be the only hero on the defence.
			p.run("click UI Root/UIPAttackTarget/armyGrid/00000\ntap 480 320\n");
			Assert.IsType<SFGnomeEngineer>(Assert.Single(SCfg.self.battle.defense.heros));
			// The defence wins; home again, the guide goes on at its last step and then to the village.
			Assert.True(p.until(() => StorageStruct.my.newbie == 115 && NPanelManager.topPanel == UIPGuide.self, 60));
			Assert.Equal("Victory! Let us go home and build your own village.", UIPGuide.self.labelContext.text);
			p.run("click UI Root/UIPGuide\n");
			Assert.True(p.until(() => StorageStruct.my.newbie == 116 && GLVar.currMode == GLVar.Mode.normal && NPanelManager.topPanel == UIPGuide.self, 15));
			p.run("click UI Root/UIPGuide\n");
			Assert.Contains("blackLabel \"Long ago, goblins took these lands. Now a new chief has come.\"", p.run("screen UI Root/UIPGuide\n"));
		}
	}
}
