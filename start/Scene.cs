using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds what the game's scene holds: Main, SCfg with its town, battle, background, cameras and
/// HUD text, the A* graph, the SDK holders, and the UI root with every panel (inactive, as they
/// start). A game component's public fields that the scene would have linked to another of its
/// objects are pointed at that object, or at a new child holding the component.
/// </summary>
public static class Scene
{
	static readonly Type[] sdkHolders = {
		typeof(TaklingData), typeof(TalingDataFree), typeof(WebAlipay), typeof(AppStore), typeof(StoreKitEventListener),
		typeof(Channel360), typeof(Channel91And), typeof(Channel91Ios), typeof(Channel25PP), typeof(ChannelAnZhi), typeof(ChannelCM),
		typeof(ChannelMI), typeof(ChannelDownjoy), typeof(ChannelUCAnd), typeof(ChannelIapppay), typeof(ChannelNduoa),
		typeof(ChannelGfanAnd), typeof(ChannelMumayi), typeof(ChannelLenovo), typeof(ChannelMobileMM), typeof(GetuiListener),
		typeof(CBPushNotify),
	};

	static List<Component> built = new List<Component>();
	static HashSet<Component> fieldChildren = new HashSet<Component>();

	public static void build()
	{
		built.Clear();
		EngineHost.prefabMade = prefabMade;
		fieldChildren.Clear();
		add<Main>(null, "Main");
		SCfg cfg = add<SCfg>(null, "SCfg");
		cfg.hz6k = new TextAsset(commonCharacters());
		cfg.paraCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		GameObject camera = new GameObject("MainCamera");
		camera.tag = "MainCamera";
		camera.transform.parent = cfg.transform;
		// The map camera stands in front of the map, whose units lie at depths -700 to 510.
		camera.transform.localPosition = new Vector3(0, 0, -1000);
		camera.AddComponent<Camera>().orthographicSize = 320;
		camera.AddComponent<AudioSource>();
		add<SmoothFollow>(camera, null).target = null;
		cfg.mainCamera = add<MyMainCamera>(camera, null);
		cfg.town = add<STown>(cfg.gameObject, "Town");
		cfg.battle = add<FBattle>(cfg.gameObject, "Battle");
		cfg.background = add<SBackGround>(cfg.gameObject, "Background");
		// The ground takes the touches that meet no unit, over the whole map and round it.
		cfg.background.gameObject.AddComponent<BoxCollider>().size = new Vector3(4000, 3000, 0);
		add<MyUIDragObject>(cfg.panelScreemProc, null);
		// The A* graph's obstacles are the map units' ground boxes, on the Ignore Raycast layer (2).
		add<AstarPath>(null, "AstarPath").mask = 1 << 2;
		GameObject sdk = new GameObject("SDK");
		foreach (Type t in sdkHolders) {
			add(sdk, t.Name, t);
		}
		GameObject ui = new GameObject("UI Root");
		add<UIRootCameraScroll>(ui, "UIRootCameraScroll");
		add<UIPCloud>(ui, "UIPCloud");
		foreach (Type t in typeof(NAbsPanel).Assembly.GetTypes()) {
			if (t.IsSubclassOf(typeof(NAbsPanel)) && !t.IsAbstract && isSingleton(t)) {
				GameObject go = new GameObject(t == typeof(UIPLoading) ? "PanelLoading" : t.Name);
				go.SetActive(false);
				go.transform.parent = ui.transform;
				add(go, null, t);
			}
		}
		for (int i = 0; i < built.Count; i++) {
			link(built[i]);
		}
		// The UI lies aside the map, out of the map camera's rays (in Unity its own layer and camera).
		ui.transform.position = new Vector3(10000, 0, 0);
		prefabParts();
		// The map is laid out in the town's x/y; the world's ground is x/z with y the height (unit
		// paths, SDepthManager.setObstacleDepth): SCfg is turned a quarter about x, its camera looking down.
		cfg.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
	}

	/// <summary>
	/// GetComponent answers null for the component types the game adds itself, as in Unity; where
	/// the code reads one without a null test, the missing prefab held it, so the scene gives it.
	/// </summary>
	static void prefabParts()
	{
		EngineHost.addedByCode.UnionWith(new[] { typeof(UIPanel), typeof(TweenScale), typeof(TweenPosition), typeof(TweenAlpha),
			typeof(UITable), typeof(UISlicedSprite), typeof(BoxCollider), typeof(SRole), typeof(SScreenShakes) });
		UIPMyAnchor hud = UIPMyAnchor.self;
		Transform ticker = new GameObject("scrollNoteInfo").transform;
		ticker.parent = hud.transform;
		hud.scrollNoteInfoLab.transform.parent = ticker;
		TweenPosition scroll = hud.scrollNoteInfoLab.gameObject.AddComponent<TweenPosition>();
		scroll.enabled = false;
		scroll.from = hud.scrollNoteInfoLab.transform.localPosition;
		scroll.eventReceiver = hud.gameObject;
		scroll.callWhenFinished = "exceFunWhenNoteInfoEnd";
		// The chat prefab holds its message table. Its copy stands under the name that
		// UICChat.preInitOneClanView looks for, which would otherwise find a blank placeholder.
		UICChat chatPrefab = hud.prefableUIChat.AddComponent<UICChat>();
		chatPrefab.chatTableObj.AddComponent<UITable>();
		// A chat cell's buttons and troop bar sit in its bottom row.
		CellChat cell = chatPrefab.chatPreable.AddComponent<CellChat>();
		cell.btn1Obj.transform.parent = cell.btn2Obj.transform.parent = cell.requestTroopLab.transform.parent = cell.troopSSpr.transform.parent = cell.botObj.transform;
		tabs(chatPrefab.chatTagWrapObj, chatPrefab.gameObject, "pubChatOnActivate", "priChatOnActivate", "clanChatOnActivate");
		hud.prefableUIChat.SetActive(false);
		GameObject chat = NGUITools.AddChild(hud.chatOffsetObj, hud.prefableUIChat);
		chat.name = "Panel_Chat";
		chat.SetActive(true);
		UIPActivity.self.tableObj.AddComponent<UITable>();
		// The task cell's done button (shown only for a reached goal) claims the reward.
		CellTask task = UIPTask.self.taskPrefable.AddComponent<CellTask>();
		button(task.btnHaveObj, task.gameObject, "clickCompleteBtn");
		// The events panel's reward button, shown while the chosen activity can be claimed.
		button(UIPActivity.self.btnRewardObj, UIPActivity.self.gameObject, "clickBtnReward");
		// The prize wheel, under the name preInitActiveTurntableView looks for: a label on its start
		// button and one prize tile (icon and count) that it copies to eight.
		GameObject view = new GameObject("Panel_ActiveTurntable");
		view.transform.parent = UIPActivity.self.boxWrapObj.transform;
		UICActiveTurntable wheel = view.AddComponent<UICActiveTurntable>();
		view.SetActive(false);
		wheel.btnStart.gameObject.AddComponent<UILabel>();
		button(wheel.btnStart.gameObject, view, "btnStart_onclick");
		button(wheel.oInfo, view, "onHideInfo");
		wheel.oRewrdInfo.AddComponent<compent_turntable_reward>();
		wheel.oRewrdInfo.AddComponent<UISprite>();
		wheel.oRewrdInfo.AddComponent<UILabel>();
		// An orc camp row's attack button; the invite view's SMS button.
		OrcsItem orc = UIPActivity.self.OrcaPrefab.AddComponent<UIAOrcsAttack>().OrcsItemPrefab.AddComponent<OrcsItem>();
		button(orc.AttackBtn, orc.gameObject, "OnBtnClick");
		UIAInviteCode invite = UIPActivity.self.InviteCodePrefab.AddComponent<UIAInviteCode>();
		button(invite.LabelBtn.gameObject, invite.gameObject, "SendMs");
		UIPActivity.self.OrcaPrefab.SetActive(false);
		UIPActivity.self.InviteCodePrefab.SetActive(false);
		UIPMail.self.tableMailWrap.AddComponent<UITable>();
		UIPMail.self.mailWrap.AddComponent<UITable>();
		tabs(UIPMail.self.tagBoxObj, UIPMail.self.gameObject, "OnActivateAttLog", "OnActivateInbox", "OnActivateService", "OnActivateToWriteMail");
		// The clan screen's tabs 3 to 5 are the ones it shows and hides by field.
		UIOwnerAC clan = UIOwnerAC.self;
		GameObject[] clanTabs = tabs(new GameObject("tags"), clan.gameObject, "OnActivateTag1", "OnActivateTag2", "OnActivateTag3", "OnActivateTag4", "OnActivateTag5");
		clanTabs[0].transform.parent.parent = clan.transform;
		UnityEngine.Object.Destroy(clan.tag3Obj);
		UnityEngine.Object.Destroy(clan.tag4Obj);
		UnityEngine.Object.Destroy(clan.tag5Obj);
		clan.tag3Obj = clanTabs[2];
		clan.tag4Obj = clanTabs[3];
		clan.tag5Obj = clanTabs[4];
		// The rankings' tabs, the players' on when it starts; the top-up tab,
		// with its label, shown only in a top-up contest.
		UIPRank rank = UIPRank.self;
		GameObject[] rankTabs = tabs(new GameObject("tags"), rank.gameObject, "OnActivatePlayer", "OnActivateClan", "OnActivateSearch", "OnActivateMoney");
		rankTabs[0].transform.parent.parent = rank.transform;
		rankTabs[0].GetComponent<UICheckbox>().startsChecked = true;
		UnityEngine.Object.Destroy(rank.tagMoneyObj);
		rank.tagMoneyObj = rankTabs[3];
		rank.tagMoneyLab.transform.parent = rankTabs[3].transform;
		rankTabs[3].SetActive(false);
		// Each tab's list, with its next-page button, sits in the panel its tab shows; the clans' starts hidden.
		rank.gridPlayer.transform.parent = rank.nextPagePlayer.transform.parent = rank.panel_Player.transform;
		rank.gridClan.transform.parent = rank.nextPageClan.transform.parent = rank.panel_Clan.transform;
		rank.panel_Clan.gameObject.SetActive(false);
		// A shop cell's labels sit in the parts that the view of its kind of goods shows (CellShop2.viewModel);
		// the time part holds its clock first, which the shields' view hides. The cell the list copies is hidden.
		CellShop2 shop = UIPShop.self.prefabOneShop.AddComponent<CellShop2>();
		part<UISprite>(shop.timeObj, "clock");
		shop.viewTimeMs.transform.parent = shop.viewTimeVal.transform.parent = shop.viewOrdVal.transform.parent = shop.timeObj.transform;
		shop.viewTit.transform.parent = shop.topOther.transform;
		shop.needVal.transform.parent = shop.nedObj.transform;
		shop.viewDiaTit.transform.parent = shop.viewDiaVal.transform.parent = shop.topBuyDia.transform;
		shop.viewResTit.transform.parent = shop.viewResVal.transform.parent = shop.viewResOrignVal.transform.parent = shop.topBuyRes.transform;
		shop.topChannelMS.transform.parent = shop.topChannelObj.transform;
		shop.infoName.transform.parent = shop.infoVal.transform.parent = shop.infoObj.transform;
		UIPShop.self.prefabOneShop.SetActive(false);
		// The alert's labels sit in the part its view type shows (UIPAlert.exceInitView), the buttons' on
		// their buttons (a one-button alert hides Cancel), the medal search's note in the empty history's part.
		UIPAlert alert = UIPAlert.self;
		alert.titlLab.transform.parent = alert.conLab.transform.parent = alert.alertViewObj.transform;
		alert.btnSureLab.transform.parent = alert.alertBtnOkObj.transform;
		alert.btnCancelLab.transform.parent = alert.alertBtnCancelObj.transform;
		alert.costTitLab.transform.parent = alert.cosConLab.transform.parent = alert.costDiaValLab.transform.parent = alert.costDiaObj.transform;
		alert.diaTitLab.transform.parent = alert.diaConLab.transform.parent = alert.diaBtnLab.transform.parent = alert.diaNotEnoughObj.transform;
		alert.asaNoneMSLab.transform.parent = alert.noneTargetObj.transform;
		alert.asaTitLab.transform.parent = alert.asaMSLab.transform.parent = alert.asaBtnLab.transform.parent = alert.inp_asa_name.transform.parent = alert.noneTargetObj.transform.parent = alert.asaObj.transform;
		Resources.Load<GameObject>("ui/prefab/Twpos").AddComponent<UIPanel>();
		// Buttons the prefabs link to a method not named click*, and the guide's name and password
		// labels, which sit in inputs; the guide's name form starts hidden.
		UIPGuide guide = UIPGuide.self;
		foreach (Component part in new Component[] { guide.nameLabel, guide.passLabel, guide.inp_invite }) {
			part.transform.parent = guide.inputNamePanel.transform;
		}
		foreach (GameObject part in new[] { guide.okbtn, guide.btnRandom, guide.passInput }) {
			part.transform.parent = guide.inputNamePanel.transform;
		}
		guide.inputNamePanel.SetActive(false);
		// The guide makes its arrow from the Twpos prefab when it first needs one.
		UnityEngine.Object.Destroy(guide._twpos);
		guide._twpos = null;
		message(guide.skip, guide, "OnSkip");
		message(guide.okbtn, guide, "updateUserName");
		message(guide.btnRandom, guide, "randomName");
		guide.nameLabel.gameObject.AddComponent<UIInput>().label = guide.nameLabel;
		guide.passLabel.gameObject.AddComponent<UIInput>().label = guide.passLabel;
		// The settings' rename form, help page and language list sit in their views.
		UIPSet set = UIPSet.self();
		message(set.randomBtnObj, set, "randomName");
		GameObject ok = new GameObject("okBtn");
		message(ok, set, "updateUserName");
		foreach (Component part in new Component[] { set.unameLab, set.upwdLab, set.renameInp, set.inpPWD, ok.transform, set.randomBtnObj.transform, set.pwdObj.transform }) {
			part.transform.parent = set.renameViewObj.transform;
		}
		set.renameLab.transform.parent = set.renameObj.transform;
		set.helpLab.transform.parent = set.helpViewObj.transform;
		set.languageTable.transform.parent = set.chooseLGViewObj.transform;
		// The dialog's name and password form, its text, and the China Mobile sound menu.
		UIPAnnouncement an = UIPAnnouncement.self;
		foreach (Component part in new Component[] { an.idLab, an.pwdLab, an.inp_ID, an.inp_PWD }) {
			part.transform.parent = an.managerObj.transform;
		}
		an.conLab.transform.parent = an.txtObj.transform;
		foreach (Component part in new Component[] { an.titLab, an.managerObj.transform, an.txtObj.transform }) {
			part.transform.parent = an.anWrapObj.transform;
		}
		foreach (Component part in new Component[] { an.musicMs, an.btnMusicLab, an.soundMs, an.btnSoundLab, an.btnMusicSSpr, an.btnSoundSSpr }) {
			part.transform.parent = an.cmSetObj.transform;
		}
		// The hero popup's labels, pictures and bars sit in the view that fills them (UIPHeroAlert.initObjState):
		// the level-up's, the owned skill's and the drawn skill's (with its Replace button) apart.
		UIPHeroAlert ha = UIPHeroAlert.self;
		foreach (Component part in new Component[] { ha.atackLab, ha.bloodLab, ha.expLab, ha.needLvlLab, ha.upBtnLab, ha.heroSpr, ha.bloodBar, ha.expBar, ha.ataBar }) {
			part.transform.parent = ha.upHeroObj.transform;
		}
		foreach (Component part in new Component[] { ha.hasSkillName, ha.hasSkillMS, ha.btnUpSkillLab, ha.hasSkillSpr, ha.hasGradeSpr }) {
			part.transform.parent = ha.hasSkillObj.transform;
		}
		foreach (Component part in new Component[] { ha.reSkillName, ha.reSkillMS, ha.btnNewSkillLab, ha.reSkillSpr, ha.reGradeSpr, ha.btnReplaceObj.transform }) {
			part.transform.parent = ha.reSkillObj.transform;
		}
		ha.btnReplaceLab.transform.parent = ha.btnReplaceObj.transform;
		ha.hasSkillObj.transform.parent = ha.reSkillObj.transform.parent = ha.heroSkillObj.transform;
		// Its effect sprites fade in and out after a level-up, the fade's end drawing the view anew (resetHeroEffect).
		foreach (UISprite effect in new[] { ha.ata_effict_spr, ha.bld_effect_spr, ha.exp_effect_spr }) {
			TweenAlpha fade = effect.gameObject.AddComponent<TweenAlpha>();
			fade.from = 0f;
			fade.eventReceiver = ha.gameObject;
			fade.enabled = false;
			effect.gameObject.SetActive(false);
		}
		// The hero popup's upgrade labels sit on their buttons, which it hides through the label's parent.
		foreach (UILabel l in new[] { UIPHeroAlert.self.upBtnLab, UIPHeroAlert.self.btnUpSkillLab }) {
			GameObject btn = new GameObject(l.name + "Btn");
			btn.transform.parent = l.transform.parent;
			l.transform.parent = btn.transform;
		}
		// A skill's uses bar tells the hero view when a finger moves it.
		UIPHero.self.sk1NumBar.eventReceiver = UIPHero.self.sk2NumBar.eventReceiver = UIPHero.self.gameObject;
		UIPHero.self.sk1NumBar.functionName = "Skill01SliderChange";
		UIPHero.self.sk2NumBar.functionName = "Skill02SliderChange";
		// The training queues, their times and finish buttons sit in the top part the panels hide when empty.
		UIBarrackTrain train = UIBarrackTrain.self;
		foreach (Component part in new Component[] { train.finishBtn.transform, train.trainTopGrid.transform, train.totalTime, train.totalTimeVal, train.finishTrain, train.finishBtnLab }) {
			part.transform.parent = train.topObj.transform;
		}
		UICreateSpell brew = UICreateSpell.self;
		foreach (Component part in new Component[] { brew.finishBtn.transform, brew.trainTopGrid.transform, brew.totalTime, brew.totalTimeVal, brew.finishTrain, brew.finishBtnLab }) {
			part.transform.parent = brew.topObj.transform;
		}
		// The army camp prefab holds the spots its trained troops walk to.
		Transform spots = Resources.Load<GameObject>("buildings/Prefab/Troop_Housing").GetComponent<STroop_Housing>().standingPanel.transform;
		for (int i = 0; i < 4; i++) {
			new GameObject("spot" + i).transform.parent = spots;
		}
		// The loot text's labels sit in their parts and rise with their tweens, whose end hides a
		// cleared tombstone (three parents up) and sends an obstacle's builder home.
		// A unit's prefab holds its own class (prefabMade): asked of another unit, that of a tombstone or obstacle is absent.
		EngineHost.addedByCode.UnionWith(new[] { typeof(STombStone), typeof(SObstacle) });
		Drift drift = Resources.Load<GameObject>("ui/prefab/Drift").GetComponent<Drift>();
		foreach (UILabel l in new[] { drift.gemLabel, drift.typefaceLabel }) {
			l.transform.parent = (l == drift.gemLabel ? drift.gem : drift.typeface).transform;
			l.gameObject.AddComponent<TweenPosition>().enabled = false;
		}
		// The stage map holds a cell for each row of the npcs table, matched by index, with three stars.
		for (int i = 0; i < 2; i++) {
			GameObject stageCell = NGUITools.AddChild(UIPAttackMap.self.pveBtnBoxObj);
			stageCell.name = "stage" + i;
			CellSiglePlayer stage = stageCell.AddComponent<CellSiglePlayer>();
			for (int k = 0; k < 3; k++) {
				GameObject star = NGUITools.AddChild(stage.starGroup);
				star.name = "00" + k;
				star.AddComponent<UISprite>();
			}
		}
		// The cloud's blank clip plays at the prefab's rate: its opening outlasts the white flash's 1 s fade.
		UIPCloud.self.clound.fps = 2;
		// The cloud covers the screen only while it changes scene.
		UIPCloud.self.gameObject.SetActive(false);
		// The tick and the cross over a unit being placed.
		message(STown.self.panelAdd.addSprite.gameObject, STown.self.panelAdd, "addClick");
		message(STown.self.panelAdd.delSprite.gameObject, STown.self.panelAdd, "delClick");
	}

	static void message(GameObject button, Component target, string method)
	{
		UIButtonMessage m = button.AddComponent<UIButtonMessage>();
		m.target = target.gameObject;
		m.functionName = method;
	}

	/// <summary>
	/// The scene's list of the characters a name may use, one a line: the 6763 Chinese characters of
	/// GB 2312 and the Latin letters and digits.
	/// </summary>
	static string commonCharacters()
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		Encoding gb = Encoding.GetEncoding(936);
		StringBuilder sb = new StringBuilder();
		foreach (char c in "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789") {
			sb.Append(c).Append('\n');
		}
		for (int row = 0xB0; row <= 0xF7; row++) {
			for (int col = 0xA1; col <= 0xFE; col++) {
				string c = gb.GetString(new[] { (byte)row, (byte)col });
				if (c.Length == 1 && c[0] >= 0x4E00 && c[0] <= 0x9FA5) {
					sb.Append(c).Append('\n');
				}
			}
		}
		return sb.ToString();
	}

	/// <summary>The prefab's tabs: one UITagBox a handler, Checkbox_00 on, in one radio group under wrap.</summary>
	static GameObject[] tabs(GameObject wrap, GameObject receiver, params string[] handlers)
	{
		GameObject[] r = new GameObject[handlers.Length];
		for (int i = 0; i < handlers.Length; i++) {
			r[i] = new GameObject("Checkbox_0" + i);
			r[i].transform.parent = wrap.transform;
			UITagBox tab = r[i].AddComponent<UITagBox>();
			tab.eventReceiver = receiver;
			tab.functionName = handlers[i];
			tab.radioButtonRoot = wrap.transform;
		}
		return r;
	}

	/// <summary>A button of the missing prefab: a click on go calls method on target.</summary>
	static void button(GameObject go, GameObject target, string method)
	{
		UIButtonMessage b = go.AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = method;
	}

	/// <summary>
	/// A map unit's prefab (buildings/, obstacies/, decos/, traps/Prefab/NAME) holds its footprint
	/// as wide as the table's Width (tiled._num) with a collider over its middle (two thirds of
	/// the diamond's bounds, so that a neighbour's middle stays clear of it), and sits at the
	/// footprint's middle, 777 above the map's top corner less half the footprint (as
	/// initLocalPosition puts the buildings). It holds the unit's class (named after the unit, or
	/// with an S before it) with the parts the pools give theirs and its boost effect hidden, and a
	/// player may drag it unless it is an obstacle. The builder's prefab (characters/worker) and the
	/// engineer's run (characters/gnomeEngineerRun) hold their figures, the building site's fence its work points.
	/// </summary>
	static void prefabMade(string path, GameObject prefab)
	{
		if (path.StartsWith("characters/")) {
			// A walker's path ends on the ground (x/z): its height is its depth, as a building's is.
			prefab.AddComponent<SAIPath>().ignoreDirection = AIPath2.IgnoreDirection.Y;
		}
		if (path == "characters/worker") {
			// The builder's prefab holds its figure and its shadow beside the walker.
			SFWorker worker = prefab.AddComponent<SFWorker>();
			worker.role = part<ERole>(prefab, "role");
			worker.shadow = part<SShadow>(prefab, "shadow");
			return;
		}
		if (path == "characters/gnomeEngineerRun") {
			// The engineer running off after his last skill: his figure, moved by a Reposition.
			SFGnomeEngineerRun run = prefab.AddComponent<SFGnomeEngineerRun>();
			run.role = part<ERole>(prefab, "role");
			run.moveing = prefab.AddComponent<Reposition>();
			return;
		}
		if (path == "ui/prefab/Fence_const") {
			// The building site's fence holds the points a builder works at, round its middle.
			UIPanel points = part<UIPanel>(prefab, "points");
			prefab.AddComponent<FenceConst>().points = points;
			for (int i = 0; i < 4; i++) {
				new GameObject("point" + i).transform.parent = points.transform;
				points.transform.GetChild(i).localPosition = new Vector3(i < 2 ? 40 - 80 * i : 0, i < 2 ? 0 : 30 - 60 * (i - 2), 0);
			}
			return;
		}
		string[] p = path.Split('/');
		string table = p.Length != 3 || p[1] != "Prefab" ? null : p[0] == "buildings" ? "buildings" : p[0] == "obstacies" ? "obstacles"
			: p[0] == "decos" ? "decos" : p[0] == "traps" ? "traps" : null;
		int w = table == null ? 0 : width(table, p[2]);
		if (w == 0) {
			return;
		}
		prefab.transform.localPosition = new Vector3(0, 777 - 21 * w, 0);
		prefab.AddComponent<BoxCollider>().size = new Vector3(36 * w, 28 * w, 0);
		part<UITiledSprite>(prefab, "tiled")._num = w;
		Type t = typeof(SMapUnit).Assembly.GetType(p[2]) ?? typeof(SMapUnit).Assembly.GetType("S" + p[2]);
		t = t != null && t.IsSubclassOf(typeof(SMapUnit)) ? t : p[0] == "decos" ? typeof(SDeco) : p[0] == "traps" ? typeof(STrap) : typeof(SObstacle);
		SMapUnit unit = (SMapUnit)prefab.AddComponent(t);
		unit.isDrag = p[0] != "obstacies";
		// Its obstacle child holds the A* graph's box (none for a trap, which troops walk over), on the layer taps
		// pass through; it is hidden when the unit falls.
		if (p[0] != "traps") {
			unit.Obstacle.AddComponent<BoxCollider>().size = prefab.GetComponent<BoxCollider>().size;
			unit.Obstacle.layer = 2;
		}
		unit.accelerationEffects.SetActive(false);
		ObjectPool<SMapUnit>.addParts(unit);
	}

	static readonly Dictionary<string, string[]> tables = new Dictionary<string, string[]>();

	/// <summary>
	/// The Width of the unit called name in the config table (its text, as the server hands it out:
	/// the scene's prefabs are made before the game has loaded its tables); 0 for none.
	/// </summary>
	static int width(string table, string name)
	{
		string[] lines;
		if (!tables.TryGetValue(table, out lines)) {
			tables[table] = lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(Application.streamingAssetsPath, "pbs", table + ".tsv"));
		}
		List<string> header = new List<string>(lines[0].Split('\t'));
		foreach (string l in lines) {
			string[] c = l.Split('\t');
			if (c[header.IndexOf("Name")] == name) {
				return int.Parse(c[header.IndexOf("Width")]);
			}
		}
		return 0;
	}

	static T part<T>(GameObject prefab, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = prefab.transform;
		return go.AddComponent<T>();
	}

	/// <summary>A scene panel is reached through a static self (or _self) of its own type.</summary>
	static bool isSingleton(Type t)
	{
		const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		FieldInfo f = t.GetField("self", all) ?? t.GetField("_self", all);
		return f != null && f.FieldType == t;
	}

	static T add<T>(GameObject parent, string name) where T : Component
	{
		return (T)add(parent, name, typeof(T));
	}

	static Component add(GameObject parent, string name, Type t)
	{
		GameObject go = parent;
		if (name != null) {
			go = new GameObject(name);
			if (parent != null) {
				go.transform.parent = parent.transform;
			}
		}
		Component c = go.AddComponent(t);
		built.Add(c);
		return c;
	}

	/// <summary>
	/// Fills the unset public fields whose type is a game component: with the scene's one object
	/// of that type if there is one, else with a child named after the field (each field its own).
	/// </summary>
	static void link(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (t.Assembly != typeof(Main).Assembly || !t.IsSubclassOf(typeof(Component)) || t.IsAbstract
				|| f.GetValue(c) as UnityEngine.Object != null) {
				continue;
			}
			Component found = built.Find(b => b.GetType() == t && !fieldChildren.Contains(b));
			if (found == null) {
				fieldChildren.Add(found = add(c.gameObject, f.Name, t));
			}
			f.SetValue(c, found);
		}
	}

	/// <summary>A new object named after the game's script NAME, holding it (the samples).</summary>
	public static Component place(string name)
	{
		return add(null, name, typeof(Main).Assembly.GetType(name, true));
	}

	/// <summary>The object at a hierarchy path such as "UI Root/PanelLoading/btn", active or not.</summary>
	public static GameObject find(string path)
	{
		string[] parts = path.Split('/');
		foreach (Component c in built) {
			Transform root = c.transform.root;
			if (root.name == parts[0]) {
				Transform t = root;
				for (int i = 1; i < parts.Length && t != null; i++) {
					t = child(t, parts[i]);
				}
				return t == null ? null : t.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// The buttons a prefab would have given an object: one per method of its game components
	/// named click*, OnClick* (taking nothing or the button) or OnActivate* (a tab, taking its
	/// checked state).
	/// </summary>
	public static List<string> buttons(GameObject go)
	{
		List<string> r = new List<string>();
		foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) {
			for (Type t = m.GetType(); t != null && t.Assembly == typeof(Main).Assembly; t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = mi.GetParameters();
					bool click = (mi.Name.StartsWith("click") || mi.Name.StartsWith("OnClick")) && mi.Name != "OnClick"
						&& (ps.Length == 0 || ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(GameObject)));
					bool tab = mi.Name.StartsWith("OnActivate") && ps.Length == 1 && ps[0].ParameterType == typeof(bool);
					if ((click || tab) && !r.Contains(mi.Name)) {
						r.Add(mi.Name);
					}
				}
			}
		}
		return r;
	}

	/// <summary>
	/// The object at path, or, where the path ends in one of its parent's buttons, that button, made
	/// as the prefab holds it: linked to the method by name, or a tab checkbox among its siblings.
	/// </summary>
	public static GameObject findOrButton(string path)
	{
		GameObject go = find(path);
		int cut = path.LastIndexOf('/');
		if (go != null || cut < 0) {
			return go;
		}
		GameObject parent = find(path.Substring(0, cut));
		string name = path.Substring(cut + 1);
		if (parent == null || !buttons(parent).Contains(name)) {
			return null;
		}
		go = new GameObject(name);
		go.transform.parent = parent.transform;
		if (name.StartsWith("OnActivate")) {
			UICheckbox tab = go.AddComponent<UICheckbox>();
			tab.eventReceiver = parent;
			tab.functionName = name;
			tab.radioButtonRoot = parent.transform;
		} else {
			button(go, parent, name);
		}
		return go;
	}

	/// <summary>The child named name; "name#k" is the k-th child of that name (screen shows the suffix from #2 on).</summary>
	static Transform child(Transform t, string name)
	{
		int cut = name.LastIndexOf('#'), k = 1;
		if (cut > 0 && int.TryParse(name.Substring(cut + 1), out k)) {
			name = name.Substring(0, cut);
		} else {
			k = 1;
		}
		foreach (Transform c in t) {
			if (c.name == name && --k == 0) {
				return c;
			}
		}
		return null;
	}

	/// <summary>The name that find takes for t: its own, with "#k" when k-1 earlier siblings share it.</summary>
	public static string pathName(Transform t)
	{
		int k = 1;
		if (t.parent != null) {
			foreach (Transform c in t.parent) {
				if (c == t) {
					break;
				}
				k += c.name == t.name ? 1 : 0;
			}
		}
		return k > 1 ? t.name + "#" + k : t.name;
	}

	public static IEnumerable<Transform> roots()
	{
		HashSet<Transform> seen = new HashSet<Transform>();
		foreach (Component c in built) {
			Transform r = c.transform.root;
			if (r != null && seen.Add(r)) {
				yield return r;
			}
		}
	}
}
