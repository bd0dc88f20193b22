/*
 * Client-side proxy for a request/reply game protocol. Each public request method writes a fixed
 * header and its arguments into a MemoryStream obtained from getOutStream, then hands the bytes to
 * a TcpChannel. Replies come back through disp, which switches on the command id and passes the
 * input to a private __onCallback_ reader. That reader decodes a ReturnStatus followed by the
 * command's payload objects in a fixed order, then calls the matching abstract on-method that a
 * subclass implements. Every operation's integer id appears in three places, the request writer,
 * the CMD set used by withIn and a case in disp, and all three must agree.
 */
namespace CocService
{
using System;
using System.Collections;
using UnityEngine;
	/// <summary>
	/// Abstract because a subclass supplies both the output streams (getOutStream and
	/// freeOutStream) and every reply handler (the on-methods); an instance itself holds only the
	/// channel. A request method returns as soon as its bytes are passed to chn.send. The result
	/// arrives later, when something calls disp with the reply, and becomes a call to the matching
	/// on-method. Nothing in this class links a reply to the particular request that caused it
	/// except the shared command id.
	/// </summary>
	public abstract class CallCocServiceI:Toolkit.B2Serial
	{

		/// <summary>
		/// Written as the first int of every request frame, ahead of the command id. It is static,
		/// so every instance of every subclass in the process shares it, and a change affects all
		/// channels at once. Code in this class only reads it and never assigns it after the
		/// initializer.
		/// </summary>
		public static int __uid = 0;

			/// <summary>
			/// Supplies the buffer each request writes into; every request method calls it once
			/// before writing anything. ToArray later returns the stream's whole contents, not just
			/// the bytes written by the current call. An implementation that reuses streams must
			/// therefore return one that is empty, or bytes left from an earlier frame would go out
			/// in front of or behind the new one.
			/// </summary>
			public abstract System.IO.MemoryStream getOutStream();
			/// <summary>
			/// Called at the end of every request method with the same stream that getOutStream
			/// returned. It runs after ToArray has copied the bytes into a new array for chn.send,
			/// so an implementation may clear or reuse the stream at once without altering the
			/// frame that was handed to the channel.
			/// </summary>
			public abstract void freeOutStream(System.IO.MemoryStream baos);

		/// <summary>
		/// Reply handlers are called from disp through their __onCallback_ readers. In every
		/// handler the decoded ReturnStatus is the last parameter, although it is the first value
		/// read from the wire. A handler runs on whichever thread called disp.
		/// </summary>
		public abstract void onUnlock(ReturnStatus val);

		/// <summary>
		/// The uid string is decoded after the status. The reader swaps the two into parameter
		/// order, so this method sees uid first and val second.
		/// </summary>
		public abstract void onForgetUIDForIOS(OutStrVal uid,ReturnStatus val);

		/// <summary>
		/// Carries the generated name as an OutStrVal, decoded right after the status.
		/// </summary>
		public abstract void onRandomName(OutStrVal name,ReturnStatus val);

		/// <summary>
		/// Receives the NHeartBeat object decoded after the status.
		/// </summary>
		public abstract void onHeartbeat(NHeartBeat types,ReturnStatus val);

		/// <summary>
		/// Receives the full home-state snapshot: 22 values after the status, in the order that
		/// __onCallback_login reads them. onLoginUser and onGoHome have the identical parameter
		/// list and their readers decode the same sequence, so one implementation body can serve
		/// all three.
		/// </summary>
		public abstract void onLogin(NSession nSession,NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NCharacterFactorys characterFactorys,NSpellfactorys spellfactorys,NLaboratoryfactory laboratoryfactory,NTraps traps,NObstacles obstacles,NDecos decos,NCharacters characters,NHeros heros,NSpells spells,NAttackMails attackMails,NAlliance alliance,NAllianceCharacters allianceCharacters,NCharacterLvls characterLvls,NSpellLvls spellLvls,NShields shields,NNpcs npcs,NTasks tasks,OutIntVal cdTime,ReturnStatus val);

		public abstract void onSessionTimeOut(ReturnStatus val);

		public abstract void onCreateNetworkProcessingTime(ReturnStatus val);

		/// <summary>
		/// Gets the ping outcome as an OutBoolVal decoded after the status.
		/// </summary>
		public abstract void onPing(OutBoolVal outSucc,ReturnStatus val);

		/// <summary>
		/// Same 22-value layout as onLogin; it is reached only through the loginUser command id.
		/// </summary>
		public abstract void onLoginUser(NSession nSession,NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NCharacterFactorys characterFactorys,NSpellfactorys spellfactorys,NLaboratoryfactory laboratoryfactory,NTraps traps,NObstacles obstacles,NDecos decos,NCharacters characters,NHeros heros,NSpells spells,NAttackMails attackMails,NAlliance alliance,NAllianceCharacters allianceCharacters,NCharacterLvls characterLvls,NSpellLvls spellLvls,NShields shields,NNpcs npcs,NTasks tasks,OutIntVal cdTime,ReturnStatus val);

		/// <summary>
		/// Same 22-value layout as onLogin; it is reached only through the goHome command id.
		/// </summary>
		public abstract void onGoHome(NSession nSession,NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NCharacterFactorys characterFactorys,NSpellfactorys spellfactorys,NLaboratoryfactory laboratoryfactory,NTraps traps,NObstacles obstacles,NDecos decos,NCharacters characters,NHeros heros,NSpells spells,NAttackMails attackMails,NAlliance alliance,NAllianceCharacters allianceCharacters,NCharacterLvls characterLvls,NSpellLvls spellLvls,NShields shields,NNpcs npcs,NTasks tasks,OutIntVal cdTime,ReturnStatus val);

		public abstract void onDeleteUser(ReturnStatus val);

		public abstract void onGuide(ReturnStatus val);

		public abstract void onBuy(ReturnStatus val);

		public abstract void onBuyDiamond(ReturnStatus val);

		public abstract void onBuyResource(ReturnStatus val);

		public abstract void onBuyShield(ReturnStatus val);

		public abstract void onBuildBuilding(ReturnStatus val);

		public abstract void onUpgradeBuilding(ReturnStatus val);

		public abstract void onBuildFinish(ReturnStatus val);

		public abstract void onMoveBuilding(ReturnStatus val);

		public abstract void onCancelBuilding(ReturnStatus val);

		public abstract void onFinishNow(ReturnStatus val);

		public abstract void onMoveBuildings(ReturnStatus val);

		public abstract void onBuildTrap(ReturnStatus val);

		public abstract void onSellTrap(ReturnStatus val);

		public abstract void onMoveTrap(ReturnStatus val);

		public abstract void onBuildObstacle(ReturnStatus val);

		public abstract void onRemoveObstacle(ReturnStatus val);

		public abstract void onRemoveObstacleFinish(ReturnStatus val);

		public abstract void onCancelRemoveObstacle(ReturnStatus val);

		public abstract void onRemoveObstacleFinishNow(ReturnStatus val);

		public abstract void onBuildDeco(ReturnStatus val);

		public abstract void onSellDeco(ReturnStatus val);

		public abstract void onMoveDeco(ReturnStatus val);

		public abstract void onBuildCharacter(ReturnStatus val);

		public abstract void onBuildCharacterFinish(ReturnStatus val);

		public abstract void onCancelCharacter(ReturnStatus val);

		public abstract void onFastBuildCharacter(ReturnStatus val);

		public abstract void onBuildSpell(ReturnStatus val);

		public abstract void onCancelSpell(ReturnStatus val);

		public abstract void onFastBuildSpell(ReturnStatus val);

		public abstract void onBuildSpellFinish(ReturnStatus val);

		public abstract void onUpgradeSpell(ReturnStatus val);

		public abstract void onUpgradeSpellFinish(ReturnStatus val);

		public abstract void onUpgradeCharacter(ReturnStatus val);

		public abstract void onUpgradeCharacterFinish(ReturnStatus val);

		public abstract void onUpgradeLvlFinishNow(ReturnStatus val);

		public abstract void onHarvestResource(ReturnStatus val);

		/// <summary>
		/// Smaller than the home snapshot. It holds the target's user, buildings, resource
		/// factories, traps, obstacles, decos and heroes, with no alliance data and nothing about
		/// the caller's own army.
		/// </summary>
		public abstract void onPve(NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NTraps traps,NObstacles obstacles,NDecos decos,NHeros heros,ReturnStatus val);

		/// <summary>
		/// Holds two NHeros and two NAllianceCharacters values whose types alone do not tell them
		/// apart. Only their parameter position, set by the read order in __onCallback_findOthers2,
		/// separates the found player's data from the my-prefixed values.
		/// </summary>
		public abstract void onFindOthers2(NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NTraps traps,NObstacles obstacles,NDecos decos,NHeros heros,NAlliance alliance,NAllianceCharacters allianceCharacters,NCharacters myCharacters,NHeros myHeros,NSpells mySpells,NAllianceCharacters myAllianceCharacters,ReturnStatus val);

		public abstract void onBeginAttack(ReturnStatus val);

		public abstract void onBeginAttack2(ReturnStatus val);

		public abstract void onBeginAttack3(ReturnStatus val);

		public abstract void onBeginAttack4(ReturnStatus val);

		public abstract void onDropCharacter(ReturnStatus val);

		public abstract void onFireSpell(ReturnStatus val);

		public abstract void onDropAlliance(ReturnStatus val);

		public abstract void onDestroyBuilding(ReturnStatus val);

		public abstract void onHarvest(ReturnStatus val);

		public abstract void onDestroyTrap(ReturnStatus val);

		public abstract void onDead(ReturnStatus val);

		public abstract void onAttackFinish(ReturnStatus val);

		/// <summary>
		/// onMailsSummary, onMails and onMailsForPage all receive an NAttackMails list; they differ
		/// only in which request produced it.
		/// </summary>
		public abstract void onMailsSummary(NAttackMails mails,ReturnStatus val);

		public abstract void onMails(NAttackMails mails,ReturnStatus val);

		public abstract void onMailsForPage(NAttackMails mails,ReturnStatus val);

		public abstract void onDestoryTombStone(ReturnStatus val);

		/// <summary>
		/// The two NAllianceCharacters values and the two NHeros values are told apart only by
		/// position. The first of each pair is decoded before the second, as
		/// __onCallback_viewReport2 reads them.
		/// </summary>
		public abstract void onViewReport2(NAttackReport report,NUser nUser,NBuildings nBuildings,NObstacles nObstacles,NTraps nTraps,NDecos decos,NAlliance alliance,NAllianceCharacters allianceCharacters,NAllianceCharacters offensiveAllianceCharacters,NHeros fromHeros,NHeros toHeros,ReturnStatus val);

		/// <summary>
		/// Unlike the attack-target replies, this one carries NCharacters and NCharacterLvls and
		/// has no traps or resource factories.
		/// </summary>
		public abstract void onViewUser2(NUser nUser,NBuildings nBuildings,NObstacles nObstacles,NDecos decos,NCharacters characters,NCharacterLvls characterLvls,NAlliance alliance,NAllianceCharacters allianceCharacters,NHeros heros,ReturnStatus val);

		/// <summary>
		/// Takes the same parameter types as onFindOthers2, but heros comes after
		/// allianceCharacters here. A handler shared with onFindOthers2 would therefore need its
		/// arguments mapped, not passed straight through.
		/// </summary>
		public abstract void onRevenge3(NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NTraps traps,NObstacles obstacles,NDecos decos,NAlliance alliance,NAllianceCharacters allianceCharacters,NHeros heros,NCharacters myCharacters,NHeros myHeros,NSpells mySpells,NAllianceCharacters myAllianceCharacters,ReturnStatus val);

		public abstract void onDestroyAllianceCharacter(ReturnStatus val);

		public abstract void onAttackGetPoint(ReturnStatus val);

		public abstract void onAttackSchedule(ReturnStatus val);

		public abstract void onAttackEnd(ReturnStatus val);

		/// <summary>
		/// onCanJoinAlliances and onSearchAlliance both receive an NAlliances collection, while the
		/// create, get, refresh and view replies carry a single NAlliance.
		/// </summary>
		public abstract void onCanJoinAlliances(NAlliances alliances,ReturnStatus val);

		/// <summary>
		/// Status only; the reader decodes no alliance list for this command.
		/// </summary>
		public abstract void onRecommendAlliances(ReturnStatus val);

		public abstract void onCreateAlliance(NAlliance alliance,ReturnStatus val);

		public abstract void onCreateAlliance2(NAlliance alliance,ReturnStatus val);

		public abstract void onUpdateAlliance(ReturnStatus val);

		public abstract void onUpdateAllianceGod(ReturnStatus val);

		public abstract void onDisbandAlliance(ReturnStatus val);

		public abstract void onSearchAlliance(NAlliances alliance,ReturnStatus val);

		public abstract void onJoinAlliance(ReturnStatus val);

		public abstract void onQuitAlliance(ReturnStatus val);

		public abstract void onRequestAllianceReinforce(ReturnStatus val);

		public abstract void onReinforceAlliance(ReturnStatus val);

		/// <summary>
		/// onViewJoinRequest and onGetNewJoinRequest share the NJoinAllianceRequests payload type.
		/// </summary>
		public abstract void onViewJoinRequest(NJoinAllianceRequests requests,ReturnStatus val);

		public abstract void onRejectJoinAlliance(ReturnStatus val);

		public abstract void onGetNewJoinRequest(NJoinAllianceRequests requests,ReturnStatus val);

		public abstract void onAgreeJoinAlliance(ReturnStatus val);

		public abstract void onGetAlliance(NAlliance alliance,ReturnStatus val);

		public abstract void onRefreshAlliance(NAlliance alliance,ReturnStatus val);

		public abstract void onViewAlliance(NAlliance alliance,ReturnStatus val);

		/// <summary>
		/// onGetAllianceEvent and onNewAllianceEvent both receive NAllianceEvents.
		/// </summary>
		public abstract void onGetAllianceEvent(NAllianceEvents events,ReturnStatus val);

		public abstract void onNewAllianceEvent(NAllianceEvents events,ReturnStatus val);

		public abstract void onExpelMember(ReturnStatus val);

		public abstract void onUpgradeMember(ReturnStatus val);

		/// <summary>
		/// onGetNeedHelps and onGetNewNeedHelps both receive NeedHelpRequests.
		/// </summary>
		public abstract void onGetNeedHelps(NeedHelpRequests requests,ReturnStatus val);

		public abstract void onGetNewNeedHelps(NeedHelpRequests requests,ReturnStatus val);

		public abstract void onGetNAllianceCharacters(NAllianceCharacters cs,ReturnStatus val);

		public abstract void onComplateTask(ReturnStatus val);

		public abstract void onSendGlobal(ReturnStatus val);

		public abstract void onSendPrivate(ReturnStatus val);

		public abstract void onSendPrivate2(ReturnStatus val);

		/// <summary>
		/// Every chat fetch (all, new, new private, alliance, new alliance) delivers an NChats
		/// object. The sending calls get a status only.
		/// </summary>
		public abstract void onGetChats(NChats chats,ReturnStatus val);

		public abstract void onGetNewChats(NChats chats,ReturnStatus val);

		public abstract void onGetNewPrivateChats(NChats chats,ReturnStatus val);

		public abstract void onGetAllianceChats(NChats chats,ReturnStatus val);

		public abstract void onSendAllianceChats(ReturnStatus val);

		public abstract void onGetNewAllianceChats(NChats chats,ReturnStatus val);

		public abstract void onFeedback(ReturnStatus val);

		/// <summary>
		/// onTop and onTopAlliance get different collection types, NTopUsers and NTopAlliances,
		/// under the same parameter name.
		/// </summary>
		public abstract void onTop(NTopUsers topUser,ReturnStatus val);

		public abstract void onTopAlliance(NTopAlliances topUser,ReturnStatus val);

		public abstract void onSystemSet(ReturnStatus val);

		/// <summary>
		/// Receives the order id as an OutIntVal right after the status.
		/// </summary>
		public abstract void onNewOrder(OutIntVal orderId,ReturnStatus val);

		/// <summary>
		/// Despite the similar names, getDiamond replies with NOrderNotifys and getDiamond2 replies
		/// with a single OutIntVal.
		/// </summary>
		public abstract void onGetDiamond(NOrderNotifys notifys,ReturnStatus val);

		public abstract void onGetDiamond2(OutIntVal diamonds,ReturnStatus val);

		public abstract void onGetOrderNotifys(NOrderNotifys notifys,ReturnStatus val);

		public abstract void onDeleteOrderNotifys(ReturnStatus val);

		public abstract void onQuickenCharacter(ReturnStatus val);

		public abstract void onQuickenSpell(ReturnStatus val);

		public abstract void onQuickenResource(ReturnStatus val);

		/// <summary>
		/// onGetEmail and onGetNewEmail both receive NMails.
		/// </summary>
		public abstract void onGetEmail(NMails mails,ReturnStatus val);

		public abstract void onReceiveAttachment(ReturnStatus val);

		public abstract void onGetNewEmail(NMails mails,ReturnStatus val);

		public abstract void onViewed(ReturnStatus val);

		public abstract void onDeleteMail(ReturnStatus val);

		public abstract void onSend(ReturnStatus val);

		public abstract void onSendAllianceMail(ReturnStatus val);

		public abstract void onSend2(ReturnStatus val);

		public abstract void onGetActivity(NActivitys activitys,ReturnStatus val);

		public abstract void onCompleteActivity(ReturnStatus val);

		/// <summary>
		/// Three OutIntVal values arrive in the order gold, elixir, diamond. They share a type, so
		/// reordering the reads in __onCallback_refreshResource would swap the amounts without any
		/// compile error.
		/// </summary>
		public abstract void onRefreshResource(OutIntVal gold,OutIntVal elixir,OutIntVal diamond,ReturnStatus val);

		public abstract void onActivationCode(ReturnStatus val);

		public abstract void onBuyHero(ReturnStatus val);

		public abstract void onRestoreHeroLife(ReturnStatus val);

		public abstract void onUpgradeHero(ReturnStatus val);

		public abstract void onRestoreHeroSkill(ReturnStatus val);

		public abstract void onUpgradeHeroSkill(ReturnStatus val);

		/// <summary>
		/// Receives an OutIntVal id decoded after the status.
		/// </summary>
		public abstract void onRefreshHeroSkill(OutIntVal id,ReturnStatus val);

		public abstract void onUpdateHeroSkill(ReturnStatus val);

		public abstract void onDefendHero(ReturnStatus val);

		public abstract void onDropHero(ReturnStatus val);

		public abstract void onSetDefeneHero(ReturnStatus val);

		public abstract void onSetFromHeroLife(ReturnStatus val);

		public abstract void onSetToHeroLife(ReturnStatus val);

		public abstract void onSetFromHeroSkill(ReturnStatus val);

		public abstract void onSetToHeroSkill(ReturnStatus val);

		public abstract void onBuyReserve(ReturnStatus val);

		/// <summary>
		/// Same parameter list and same decode order as onFindOthers2.
		/// </summary>
		public abstract void onFindOthersForMedal(NUser nUser,NBuildings buildings,NResourceFactorys resourceFactorys,NTraps traps,NObstacles obstacles,NDecos decos,NHeros heros,NAlliance alliance,NAllianceCharacters allianceCharacters,NCharacters myCharacters,NHeros myHeros,NSpells mySpells,NAllianceCharacters myAllianceCharacters,ReturnStatus val);

		public abstract void onAttackHistory(NAttackHistorys historys,ReturnStatus val);

		public abstract void onSetClientId(ReturnStatus val);

		/// <summary>
		/// The two OutStrVal values, uid then access_token, share a type; read order is all that
		/// tells them apart.
		/// </summary>
		public abstract void onGetUIDFor360(OutStrVal uid,OutStrVal access_token,ReturnStatus val);

		public abstract void onGetUIDForLenovo(OutStrVal uid,ReturnStatus val);

		public abstract void onInviteJoinAlliance(ReturnStatus val);

		public abstract void onAcceptedInvite(ReturnStatus val);

		public abstract void onRejectInvite(ReturnStatus val);

		public abstract void onSendInvite(ReturnStatus val);

		public abstract void onSendAttackQuit(ReturnStatus val);

		public abstract void onQuit(ReturnStatus val);

		/// <summary>
		/// The reply carries only the NUser record, not the buildings or other home-state
		/// collections.
		/// </summary>
		public abstract void onRefreshUserBase(NUser nUser,ReturnStatus val);

		/// <summary>
		/// Receives an OutIntVal id after the status.
		/// </summary>
		public abstract void onTurntable(OutIntVal id,ReturnStatus val);

		/// <summary>
		/// Receives an NTopOrderUsers list after the status.
		/// </summary>
		public abstract void onGetOrderTop(NTopOrderUsers topOrderUsers,ReturnStatus val);

		public abstract void onSaveMyInviter(ReturnStatus val);

		/// <summary>
		/// onGetUsersForUid and onLoingCM both receive an NUsers collection.
		/// </summary>
		public abstract void onGetUsersForUid(NUsers users,ReturnStatus val);

		public abstract void onBeginEvpAttack(ReturnStatus val);

		public abstract void onEndEvpAttack(ReturnStatus val);

		public abstract void onLoingCM(NUsers users,ReturnStatus val);

		/// <summary>
		/// onFastRegisterCM and onOrdinaryRegisterCM both receive an NCmUser record.
		/// </summary>
		public abstract void onFastRegisterCM(NCmUser cmUser,ReturnStatus val);

		public abstract void onOrdinaryRegisterCM(NCmUser cmUser,ReturnStatus val);

		public abstract void onSetName(ReturnStatus val);


		/// <summary>
		/// Every request is sent through this channel. It is public and not readonly, so it can be
		/// replaced after construction, and each request reads it only at send time, after the
		/// payload is built. If it is null, the send line throws NullReferenceException and
		/// freeOutStream for that call is never reached.
		/// </summary>
		public TcpChannel chn;
		/// <summary>
		/// Only stores the channel. Nothing in this class reads incoming data from it; replies
		/// reach the handlers only when a caller passes a command id and input to disp.
		/// </summary>
		public CallCocServiceI(TcpChannel chn)
		{
			this.chn = chn;
		}
		/// <summary>
		/// Every command id this class sends and dispatches, added in the same order as the request
		/// methods below. withIn checks membership here, while disp has its own switch. Adding an
		/// operation therefore means adding its id here, in the new request writer and as a disp
		/// case, or withIn and disp will disagree about that id.
		/// </summary>
		public static Toolkit.NewSet CMD = Toolkit.NewSet.create().Add(-840442044).Add(-540690553).Add(115456494).Add(200896764).Add(103149417).Add(458290635).Add(-406759758).Add(3441010).Add(-1719242028).Add(-1241398809).Add(1764628502).Add(98712316).Add(97926).Add(649132014).Add(-1459896140).Add(-797241969).Add(-1938690238).Add(1259287792).Add(1871393953).Add(-1657056859).Add(933071694).Add(591329603).Add(170845038).Add(-1400977733).Add(1197587871).Add(-104410466).Add(-146108643).Add(-1232516301).Add(1718702502).Add(-1955436467).Add(1561179984).Add(-1401466821).Add(1197098783).Add(-104899554).Add(-1300271013).Add(-1670317874).Add(1825002959).Add(1698055127).Add(-481616038).Add(-1582833970).Add(-1534127914).Add(-157864819).Add(-1348114324).Add(-158932961).Add(-947199891).Add(-279407776).Add(-632643715).Add(1915255447).Add(111391).Add(-310150858).Add(-740593583).Add(-1483564543).Add(-1483564542).Add(-1483564541).Add(-599586566).Add(-297431918).Add(-2003633082).Add(-735216434).Add(697027433).Add(-1982399929).Add(3079268).Add(115577083).Add(250594922).Add(103657884).Add(1429927356).Add(406975041).Add(1085037337).Add(-1582284254).Add(-264631543).Add(-1094994984).Add(2036762178).Add(-623829761).Add(-478929549).Add(676500258).Add(956457408).Add(-1565453997).Add(-1284433601).Add(-1617851360).Add(713201724).Add(-1861595878).Add(-331585025).Add(365772673).Add(1117753254).Add(1006670349).Add(-444319574).Add(-911331808).Add(-1045524288).Add(-1233653445).Add(-1416797107).Add(-410122835).Add(-1139166158).Add(1510404604).Add(1420230893).Add(624783075).Add(-189315266).Add(976423894).Add(1045168038).Add(-1309250798).Add(921915353).Add(334932314).Add(133953867).Add(-577968933).Add(-737167689).Add(1950449253).Add(-865959983).Add(-1074324510).Add(1417963118).Add(-662075524).Add(-856474662).Add(-191501435).Add(115029).Add(-1325938516).Add(1129115571).Add(1362489742).Add(-1603052258).Add(1844987604).Add(350929298).Add(1762648167).Add(1157943411).Add(83118962).Add(-215622268).Add(1952444902).Add(-433084314).Add(-863964334).Add(-816631292).Add(1764372994).Add(3526536).Add(1780049462).Add(109322666).Add(421933189).Add(-2065219736).Add(1007792137).Add(-1344788445).Add(244649888).Add(2002857668).Add(-1844940746).Add(1965573001).Add(-223929413).Add(1152354780).Add(-801984594).Add(-275397680).Add(-432905335).Add(201908563).Add(-506911390).Add(-162843725).Add(1472143531).Add(-746660742).Add(91153238).Add(-1791883702).Add(1067871532).Add(-1397238584).Add(-321537410).Add(-382819486).Add(-1361609430).Add(-1050467952).Add(2013076360).Add(193275057).Add(166003295).Add(3482191).Add(1081832759).Add(-105414287).Add(-982772579).Add(-1684046272).Add(-1513047623).Add(619222622).Add(-494559636).Add(344333353).Add(1372523465).Add(1617057999).Add(1984801293);

		/// <summary>
		/// Header-only request: just __uid and the command id. The reply is decoded by
		/// __onCallback_unlock and delivered to onUnlock.
		/// </summary>
		public void unlock()
		{
			// Gets the write buffer from the subclass; the same stream must go back through
			// freeOutStream at the end of this method.
			System.IO.MemoryStream outstream = getOutStream();
			// B2Output wraps the stream so the static B2Serial writers below append to it in call
			// order.
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			// First header int: the shared __uid.
			Toolkit.B2Serial.writeInt(@out, __uid);
			// Second header int: the command id. It must equal the disp case that routes the reply
			// and the entry in CMD.
			Toolkit.B2Serial.writeInt(@out, -840442044);
			// ToArray copies everything written so far into a new array. The method name string
			// goes to the channel alongside the bytes, and every request in this class passes
			// false as the last argument.
			chn.send("unlock", outstream.ToArray(),false);
			// The stream goes back only after ToArray has copied it, so reusing it cannot change
			// what was sent.
			freeOutStream(outstream);
		}



		/// <summary>
		/// Payload is name then password, both strings. No field tags are written, so position
		/// alone identifies each value, and swapping the arguments at a call site changes their
		/// meaning with no error here. The reply brings a uid string.
		/// </summary>
		public void forgetUIDForIOS(string name,string password)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -540690553);
			Toolkit.B2Serial.writeString(@out, name);
			Toolkit.B2Serial.writeString(@out, password);
			chn.send("forgetUIDForIOS", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply delivers a generated name as an OutStrVal.
		/// </summary>
		public void randomName()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 115456494);
			chn.send("randomName", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply delivers an NHeartBeat object.
		/// </summary>
		public void heartbeat()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 200896764);
			chn.send("heartbeat", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Payload order: serverId (int), then uuid, userId, platform and phoneType (strings), then
		/// language (int), then screen and version (strings). userId is a string here but an int in
		/// loginUser, so the two calls are not interchangeable. fastRegisterCM writes exactly this
		/// sequence under a different command id.
		/// </summary>
		public void login(int serverId,string uuid,string userId,string platform,string phoneType,int language,string screen,string version)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 103149417);
			// serverId is the only int ahead of the string block; language is the next int, fifth
			// field after the header.
			Toolkit.B2Serial.writeInt(@out, serverId);
			Toolkit.B2Serial.writeString(@out, uuid);
			Toolkit.B2Serial.writeString(@out, userId);
			Toolkit.B2Serial.writeString(@out, platform);
			Toolkit.B2Serial.writeString(@out, phoneType);
			Toolkit.B2Serial.writeInt(@out, language);
			Toolkit.B2Serial.writeString(@out, screen);
			Toolkit.B2Serial.writeString(@out, version);
			chn.send("login", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply is a status alone.
		/// </summary>
		public void sessionTimeOut()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 458290635);
			chn.send("sessionTimeOut", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Two doubles, x and y, are written first, then three strings. The timing figures travel
		/// as strings, so the caller formats them before the call.
		/// </summary>
		public void createNetworkProcessingTime(double x,double y,string maxProcessingTime,string avgProcessingTime,string remark)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -406759758);
			Toolkit.B2Serial.writeDouble(@out, x);
			Toolkit.B2Serial.writeDouble(@out, y);
			Toolkit.B2Serial.writeString(@out, maxProcessingTime);
			Toolkit.B2Serial.writeString(@out, avgProcessingTime);
			Toolkit.B2Serial.writeString(@out, remark);
			chn.send("createNetworkProcessingTime", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Two strings, s then s2. The reply carries an OutBoolVal after the status.
		/// </summary>
		public void ping(string s,string s2)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 3441010);
			Toolkit.B2Serial.writeString(@out, s);
			Toolkit.B2Serial.writeString(@out, s2);
			chn.send("ping", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Shares the tail of login (phoneType, language, screen, version) but starts with an int
		/// userId and leaves out serverId, uuid and platform. Its reply is decoded with the same
		/// 22-value layout as login.
		/// </summary>
		public void loginUser(int userId,string phoneType,int language,string screen,string version)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1719242028);
			Toolkit.B2Serial.writeInt(@out, userId);
			Toolkit.B2Serial.writeString(@out, phoneType);
			Toolkit.B2Serial.writeInt(@out, language);
			Toolkit.B2Serial.writeString(@out, screen);
			Toolkit.B2Serial.writeString(@out, version);
			chn.send("loginUser", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply uses the same full home-state layout as login.
		/// </summary>
		public void goHome()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1241398809);
			chn.send("goHome", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string field, uuid; the reply is a status only.
		/// </summary>
		public void deleteUser(string uuid)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1764628502);
			Toolkit.B2Serial.writeString(@out, uuid);
			chn.send("deleteUser", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int field; the parameter has the same name as the method.
		/// </summary>
		public void guide(int guide)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 98712316);
			Toolkit.B2Serial.writeInt(@out, guide);
			chn.send("guide", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, productId. The reply holds a status only, so the handler gets no updated
		/// balance and must ask for one separately, for example through refreshResource.
		/// </summary>
		public void buy(int productId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 97926);
			Toolkit.B2Serial.writeInt(@out, productId);
			chn.send("buy", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, billingPackagesId; the reply is a status only.
		/// </summary>
		public void buyDiamond(int billingPackagesId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 649132014);
			Toolkit.B2Serial.writeInt(@out, billingPackagesId);
			chn.send("buyDiamond", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Three ints in the order resourcePackId, diamond, resourceNum. All share a type, so the
		/// compiler will not catch a swapped pair at the call site.
		/// </summary>
		public void buyResource(int resourcePackId,int diamond,int resourceNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1459896140);
			Toolkit.B2Serial.writeInt(@out, resourcePackId);
			Toolkit.B2Serial.writeInt(@out, diamond);
			Toolkit.B2Serial.writeInt(@out, resourceNum);
			chn.send("buyResource", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// shieldId then surplusDiamond, both ints. Like many calls here, the client writes its own
		/// remaining-balance figure into the request.
		/// </summary>
		public void buyShield(int shieldId,int surplusDiamond)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -797241969);
			Toolkit.B2Serial.writeInt(@out, shieldId);
			Toolkit.B2Serial.writeInt(@out, surplusDiamond);
			chn.send("buyShield", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Wire order: useDiamonds (bool), clientId, buildingId, resourceType (string), spendCost,
		/// surplusCost, x, y, surplusCanBuildNum. For example, a call with x 12 and y 30 puts 12 in
		/// the seventh payload field and 30 in the eighth. buildDeco uses this same layout with
		/// decoId in place of buildingId.
		/// </summary>
		public void buildBuilding(bool useDiamonds,int clientId,int buildingId,string resourceType,int spendCost,int surplusCost,int x,int y,int surplusCanBuildNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1938690238);
			// The bool comes first, before any id; buildCharacter and buildSpell put their flag in
			// a different position.
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, buildingId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			Toolkit.B2Serial.writeInt(@out, surplusCost);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			Toolkit.B2Serial.writeInt(@out, surplusCanBuildNum);
			chn.send("buildBuilding", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Same leading fields as buildBuilding (useDiamonds, clientId, resourceType, spendCost,
		/// surplusCost) without buildingId, position or count. removeObstacle writes this exact
		/// layout.
		/// </summary>
		public void upgradeBuilding(bool useDiamonds,int clientId,string resourceType,int spendCost,int surplusCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1259287792);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			Toolkit.B2Serial.writeInt(@out, surplusCost);
			chn.send("upgradeBuilding", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, clientId; the reply is a status only.
		/// </summary>
		public void buildFinish(int clientId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1871393953);
			Toolkit.B2Serial.writeInt(@out, clientId);
			chn.send("buildFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, x, y. moveTrap and moveDeco write the same three ints and differ only in
		/// command id and name.
		/// </summary>
		public void moveBuilding(int clientId,int x,int y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1657056859);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			chn.send("moveBuilding", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, resourceType (string), returnCost, surplusCost. The string sits between the id
		/// and the amounts.
		/// </summary>
		public void cancelBuilding(int clientId,string resourceType,int returnCost,int surplusCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 933071694);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, returnCost);
			Toolkit.B2Serial.writeInt(@out, surplusCost);
			chn.send("cancelBuilding", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Four ints: clientId, surplusBuildTime, spendDiamond, surplusDiamond.
		/// removeObstacleFinishNow sends the same diamond pair but no time field.
		/// </summary>
		public void finishNow(int clientId,int surplusBuildTime,int spendDiamond,int surplusDiamond)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 591329603);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, surplusBuildTime);
			Toolkit.B2Serial.writeInt(@out, spendDiamond);
			Toolkit.B2Serial.writeInt(@out, surplusDiamond);
			chn.send("finishNow", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// The whole batch after the header comes from MoveItems.writeObject, which defines its own
		/// layout. A null items argument throws NullReferenceException at that call, before
		/// anything is sent, and this method then skips freeOutStream.
		/// </summary>
		public void moveBuildings(MoveItems items)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 170845038);
			// Everything after the header is whatever MoveItems chooses to write.
			items.writeObject(@out);
			chn.send("moveBuildings", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Like buildBuilding without surplusCost: useDiamonds, clientId, trapId, resourceType,
		/// spendCost, x, y, surplusCanBuildNum. Copying the buildBuilding call and keeping
		/// surplusCost would shift x and y by one field.
		/// </summary>
		public void buildTrap(bool useDiamonds,int clientId,int trapId,string resourceType,int spendCost,int x,int y,int surplusCanBuildNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1400977733);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, trapId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			Toolkit.B2Serial.writeInt(@out, surplusCanBuildNum);
			chn.send("buildTrap", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, resourceType, returnCost, surplusCanBuildNum. sellDeco inserts surplusCost
		/// before the count, so the two layouts differ by one field.
		/// </summary>
		public void sellTrap(int clientId,string resourceType,int returnCost,int surplusCanBuildNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1197587871);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, returnCost);
			Toolkit.B2Serial.writeInt(@out, surplusCanBuildNum);
			chn.send("sellTrap", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, x, y; same shape as moveBuilding.
		/// </summary>
		public void moveTrap(int clientId,int x,int y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -104410466);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			chn.send("moveTrap", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Four ints, clientId, obstacleId, x, y, with no cost fields and no diamond flag.
		/// </summary>
		public void buildObstacle(int clientId,int obstacleId,int x,int y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -146108643);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, obstacleId);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			chn.send("buildObstacle", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Same layout as upgradeBuilding. The id parameter is spelled cleintId in all four
		/// obstacle-removal calls.
		/// </summary>
		public void removeObstacle(bool useDiamonds,int cleintId,string resourceType,int spendCost,int surplusCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1232516301);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeInt(@out, cleintId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			Toolkit.B2Serial.writeInt(@out, surplusCost);
			chn.send("removeObstacle", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, the obstacle's cleintId. cancelRemoveObstacle writes the same single field and
		/// differs only in command id.
		/// </summary>
		public void removeObstacleFinish(int cleintId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1718702502);
			Toolkit.B2Serial.writeInt(@out, cleintId);
			chn.send("removeObstacleFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, cleintId; only the command id tells this apart from removeObstacleFinish.
		/// </summary>
		public void cancelRemoveObstacle(int cleintId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1955436467);
			Toolkit.B2Serial.writeInt(@out, cleintId);
			chn.send("cancelRemoveObstacle", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// cleintId, spendDiamond, surplusDiamond. Unlike finishNow, no remaining-time field is
		/// sent.
		/// </summary>
		public void removeObstacleFinishNow(int cleintId,int spendDiamond,int surplusDiamond)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1561179984);
			Toolkit.B2Serial.writeInt(@out, cleintId);
			Toolkit.B2Serial.writeInt(@out, spendDiamond);
			Toolkit.B2Serial.writeInt(@out, surplusDiamond);
			chn.send("removeObstacleFinishNow", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Field-for-field the same layout as buildBuilding, with decoId in the buildingId slot.
		/// </summary>
		public void buildDeco(bool useDiamonds,int clientId,int decoId,string resourceType,int spendCost,int surplusCost,int x,int y,int surplusCanBuildNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1401466821);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, decoId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			Toolkit.B2Serial.writeInt(@out, surplusCost);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			Toolkit.B2Serial.writeInt(@out, surplusCanBuildNum);
			chn.send("buildDeco", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, resourceType, returnCost, surplusCost, surplusCanBuildNum: sellTrap's layout
		/// plus surplusCost.
		/// </summary>
		public void sellDeco(int clientId,string resourceType,int returnCost,int surplusCost,int surplusCanBuildNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1197098783);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, returnCost);
			Toolkit.B2Serial.writeInt(@out, surplusCost);
			Toolkit.B2Serial.writeInt(@out, surplusCanBuildNum);
			chn.send("sellDeco", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, x, y; same shape as moveBuilding and moveTrap.
		/// </summary>
		public void moveDeco(int clientId,int x,int y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -104899554);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeInt(@out, x);
			Toolkit.B2Serial.writeInt(@out, y);
			chn.send("moveDeco", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Unlike the building calls, clientId comes before the useDiamonds flag. The unit details
		/// follow as a BuildCharacter object whose writeObject sets its own layout; a null
		/// buildCharacter throws before sending.
		/// </summary>
		public void buildCharacter(int clientId,bool useDiamonds,BuildCharacter buildCharacter)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1300271013);
			Toolkit.B2Serial.writeInt(@out, clientId);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			// The BuildCharacter bytes go after the bool, so they sit at the end of the frame.
			buildCharacter.writeObject(@out);
			chn.send("buildCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, clientId; the reply is a status only.
		/// </summary>
		public void buildCharacterFinish(int clientId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1670317874);
			Toolkit.B2Serial.writeInt(@out, clientId);
			chn.send("buildCharacterFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// clientId, then the BuildCharacter object, then resourceType and spendCost. Unlike
		/// buildCharacter, the object is in the middle, so its writeObject output must be
		/// self-delimiting for the fields after it to line up.
		/// </summary>
		public void cancelCharacter(int clientId,BuildCharacter buildCharacter,string resourceType,int spendCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1825002959);
			Toolkit.B2Serial.writeInt(@out, clientId);
			// The object's bytes come before the trailing string and int.
			buildCharacter.writeObject(@out);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			chn.send("cancelCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// userBuildingId, spendDiamond, surplusDiamond. It identifies the building by
		/// userBuildingId rather than by a clientId.
		/// </summary>
		public void fastBuildCharacter(int userBuildingId,int spendDiamond,int surplusDiamond)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1698055127);
			Toolkit.B2Serial.writeInt(@out, userBuildingId);
			Toolkit.B2Serial.writeInt(@out, spendDiamond);
			Toolkit.B2Serial.writeInt(@out, surplusDiamond);
			chn.send("fastBuildCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// spellId first, then the useDiamonds bool in second position, then buildNum, resourceType
		/// and spendCost.
		/// </summary>
		public void buildSpell(int spellId,bool useDiamonds,int buildNum,string resourceType,int spendCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -481616038);
			Toolkit.B2Serial.writeInt(@out, spellId);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeInt(@out, buildNum);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			chn.send("buildSpell", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// spellId, cancelNum, resourceType, returnCost; the string again separates ids from
		/// amounts.
		/// </summary>
		public void cancelSpell(int spellId,int cancelNum,string resourceType,int returnCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1582833970);
			Toolkit.B2Serial.writeInt(@out, spellId);
			Toolkit.B2Serial.writeInt(@out, cancelNum);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, returnCost);
			chn.send("cancelSpell", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Only the two diamond ints; no id is written, unlike fastBuildCharacter, which names the
		/// building.
		/// </summary>
		public void fastBuildSpell(int spendDiamond,int surplusDiamond)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1534127914);
			Toolkit.B2Serial.writeInt(@out, spendDiamond);
			Toolkit.B2Serial.writeInt(@out, surplusDiamond);
			chn.send("fastBuildSpell", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, spellId; the reply is a status only.
		/// </summary>
		public void buildSpellFinish(int spellId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -157864819);
			Toolkit.B2Serial.writeInt(@out, spellId);
			chn.send("buildSpellFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// spellId, useDiamonds, resourceType, spendCost. upgradeCharacter writes the identical
		/// layout with characterId.
		/// </summary>
		public void upgradeSpell(int spellId,bool useDiamonds,string resourceType,int spendCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1348114324);
			Toolkit.B2Serial.writeInt(@out, spellId);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			chn.send("upgradeSpell", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, spellId; it pairs with upgradeSpell.
		/// </summary>
		public void upgradeSpellFinish(int spellId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -158932961);
			Toolkit.B2Serial.writeInt(@out, spellId);
			chn.send("upgradeSpellFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// characterId, useDiamonds, resourceType, spendCost, the same layout as upgradeSpell.
		/// </summary>
		public void upgradeCharacter(int characterId,bool useDiamonds,string resourceType,int spendCost)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -947199891);
			Toolkit.B2Serial.writeInt(@out, characterId);
			Toolkit.B2Serial.writeBool(@out, useDiamonds);
			Toolkit.B2Serial.writeString(@out, resourceType);
			Toolkit.B2Serial.writeInt(@out, spendCost);
			chn.send("upgradeCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, characterId; it pairs with upgradeCharacter.
		/// </summary>
		public void upgradeCharacterFinish(int characterId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -279407776);
			Toolkit.B2Serial.writeInt(@out, characterId);
			chn.send("upgradeCharacterFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Sends only a diamond amount, with no spell or character id.
		/// </summary>
		public void upgradeLvlFinishNow(int diamonds)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -632643715);
			Toolkit.B2Serial.writeInt(@out, diamonds);
			chn.send("upgradeLvlFinishNow", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Five ints: userBuildingId, harvestNum, then the caller's remaining gold, elixir and dark
		/// elixir, in that order.
		/// </summary>
		public void harvestResource(int userBuildingId,int harvestNum,int surplusGold,int surplusElixir,int surplusDarkElixir)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1915255447);
			Toolkit.B2Serial.writeInt(@out, userBuildingId);
			Toolkit.B2Serial.writeInt(@out, harvestNum);
			Toolkit.B2Serial.writeInt(@out, surplusGold);
			Toolkit.B2Serial.writeInt(@out, surplusElixir);
			Toolkit.B2Serial.writeInt(@out, surplusDarkElixir);
			chn.send("harvestResource", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, userId. The reply holds the target's base without alliance data or the caller's
		/// own army.
		/// </summary>
		public void pve(int userId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 111391);
			Toolkit.B2Serial.writeInt(@out, userId);
			chn.send("pve", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Layout is bool, int, bool (useDiamond, surplusGold, isNewFind). The reply decodes the
		/// found player's base plus the caller's own units.
		/// </summary>
		public void findOthers2(bool useDiamond,int surplusGold,bool isNewFind)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -310150858);
			// Two bools surround the int, so swapping useDiamond and isNewFind at a call site
			// compiles and sends the wrong flags.
			Toolkit.B2Serial.writeBool(@out, useDiamond);
			Toolkit.B2Serial.writeInt(@out, surplusGold);
			Toolkit.B2Serial.writeBool(@out, isNewFind);
			chn.send("findOthers2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// newReportId then targetUser, both ints.
		/// </summary>
		public void beginAttack(int newReportId,int targetUser)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -740593583);
			Toolkit.B2Serial.writeInt(@out, newReportId);
			Toolkit.B2Serial.writeInt(@out, targetUser);
			chn.send("beginAttack", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Same start as beginAttack, then subPoint and addPoint appended.
		/// </summary>
		public void beginAttack2(int newReportId,int targetUser,int subPoint,int addPoint)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1483564543);
			Toolkit.B2Serial.writeInt(@out, newReportId);
			Toolkit.B2Serial.writeInt(@out, targetUser);
			Toolkit.B2Serial.writeInt(@out, subPoint);
			Toolkit.B2Serial.writeInt(@out, addPoint);
			chn.send("beginAttack2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// beginAttack2's fields with the canRevenge bool appended at the end.
		/// </summary>
		public void beginAttack3(int newReportId,int targetUser,int subPoint,int addPoint,bool canRevenge)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1483564542);
			Toolkit.B2Serial.writeInt(@out, newReportId);
			Toolkit.B2Serial.writeInt(@out, targetUser);
			Toolkit.B2Serial.writeInt(@out, subPoint);
			Toolkit.B2Serial.writeInt(@out, addPoint);
			Toolkit.B2Serial.writeBool(@out, canRevenge);
			chn.send("beginAttack3", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// subMedal is written before the ids, not appended, so beginAttack4 is not beginAttack3
		/// plus a trailing field. The ids of beginAttack2, 3 and 4 are adjacent integers, so a
		/// one-digit slip in any copy sends the reply to a sibling handler.
		/// </summary>
		public void beginAttack4(bool subMedal,int newReportId,int targetUser,int subPoint,int addPoint,bool canRevenge)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1483564541);
			// This bool leads the payload, ahead of newReportId.
			Toolkit.B2Serial.writeBool(@out, subMedal);
			Toolkit.B2Serial.writeInt(@out, newReportId);
			Toolkit.B2Serial.writeInt(@out, targetUser);
			Toolkit.B2Serial.writeInt(@out, subPoint);
			Toolkit.B2Serial.writeInt(@out, addPoint);
			Toolkit.B2Serial.writeBool(@out, canRevenge);
			chn.send("beginAttack4", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, then the NAttackPoints object written by its own writeObject.
		/// </summary>
		public void dropCharacter(int reportId,NAttackPoints attackPoints)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -599586566);
			Toolkit.B2Serial.writeInt(@out, reportId);
			attackPoints.writeObject(@out);
			chn.send("dropCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, spellId, lazyTimeMs, then x and y as doubles. The delay comes before the
		/// coordinates, as in dropAlliance; dropHero reverses that order.
		/// </summary>
		public void fireSpell(int reportId,int spellId,int lazyTimeMs,double x,double y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -297431918);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, spellId);
			Toolkit.B2Serial.writeInt(@out, lazyTimeMs);
			Toolkit.B2Serial.writeDouble(@out, x);
			Toolkit.B2Serial.writeDouble(@out, y);
			chn.send("fireSpell", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, lazyTimeMs, x, y. It matches fireSpell without spellId.
		/// </summary>
		public void dropAlliance(int reportId,int lazyTimeMs,double x,double y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -2003633082);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, lazyTimeMs);
			Toolkit.B2Serial.writeDouble(@out, x);
			Toolkit.B2Serial.writeDouble(@out, y);
			chn.send("dropAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, then the DestroyBuildings object. harvest, destroyTrap and dead follow the
		/// same report-id-plus-object pattern.
		/// </summary>
		public void destroyBuilding(int reportId,DestroyBuildings destroyBuildings)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -735216434);
			Toolkit.B2Serial.writeInt(@out, reportId);
			destroyBuildings.writeObject(@out);
			chn.send("destroyBuilding", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, then the RobResource object.
		/// </summary>
		public void harvest(int reportId,RobResource robResource)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 697027433);
			Toolkit.B2Serial.writeInt(@out, reportId);
			robResource.writeObject(@out);
			chn.send("harvest", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, then the DestroyTraps object.
		/// </summary>
		public void destroyTrap(int reportId,DestroyTraps destroyTraps)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1982399929);
			Toolkit.B2Serial.writeInt(@out, reportId);
			destroyTraps.writeObject(@out);
			chn.send("destroyTrap", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, then the Deads object.
		/// </summary>
		public void dead(int reportId,Deads deads)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 3079268);
			Toolkit.B2Serial.writeInt(@out, reportId);
			deads.writeObject(@out);
			chn.send("dead", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// point, exp and star as ints, then destoryPercentage as a double. attackGetPoint sends
		/// star, point, exp in a different order, so the two cannot share a call site by copy and
		/// paste.
		/// </summary>
		public void attackFinish(int reportId,int point,int exp,int star,double destoryPercentage)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 115577083);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, point);
			Toolkit.B2Serial.writeInt(@out, exp);
			Toolkit.B2Serial.writeInt(@out, star);
			Toolkit.B2Serial.writeDouble(@out, destoryPercentage);
			chn.send("attackFinish", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// The only 64-bit field written by this class: createDate goes out through writeLong.
		/// </summary>
		public void mailsSummary(long createDate)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 250594922);
			// writeLong rather than writeInt, so the field is wider than the int fields elsewhere.
			Toolkit.B2Serial.writeLong(@out, createDate);
			chn.send("mailsSummary", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NAttackMails, as mailsSummary and mailsForPage do.
		/// </summary>
		public void mails()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 103657884);
			chn.send("mails", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, page; the reply is an NAttackMails list.
		/// </summary>
		public void mailsForPage(int page)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1429927356);
			Toolkit.B2Serial.writeInt(@out, page);
			chn.send("mailsForPage", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, count.
		/// </summary>
		public void destoryTombStone(int count)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 406975041);
			Toolkit.B2Serial.writeInt(@out, count);
			chn.send("destoryTombStone", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, reportId. The reply decodes an NAttackReport and the defender's base along with
		/// both sides' heroes.
		/// </summary>
		public void viewReport2(int reportId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1085037337);
			Toolkit.B2Serial.writeInt(@out, reportId);
			chn.send("viewReport2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, userId. The reply includes characters and levels but no traps.
		/// </summary>
		public void viewUser2(int userId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1582284254);
			Toolkit.B2Serial.writeInt(@out, userId);
			chn.send("viewUser2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, mailId. The reply uses the findOthers2 types, but heroes are read after
		/// alliance characters.
		/// </summary>
		public void revenge3(int mailId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -264631543);
			Toolkit.B2Serial.writeInt(@out, mailId);
			chn.send("revenge3", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Takes a mailId, not a reportId, as its only field.
		/// </summary>
		public void destroyAllianceCharacter(int mailId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1094994984);
			Toolkit.B2Serial.writeInt(@out, mailId);
			chn.send("destroyAllianceCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, star, point, exp, all ints; note the order differs from attackFinish.
		/// </summary>
		public void attackGetPoint(int reportId,int star,int point,int exp)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 2036762178);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, star);
			Toolkit.B2Serial.writeInt(@out, point);
			Toolkit.B2Serial.writeInt(@out, exp);
			chn.send("attackGetPoint", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// star is sent as a double here. endEvpAttack sends star as an int.
		/// </summary>
		public void attackSchedule(int reportId,double star)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -623829761);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeDouble(@out, star);
			chn.send("attackSchedule", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, reportId; the reply is a status only.
		/// </summary>
		public void attackEnd(int reportId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -478929549);
			Toolkit.B2Serial.writeInt(@out, reportId);
			chn.send("attackEnd", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries an NAlliances collection.
		/// </summary>
		public void canJoinAlliances()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 676500258);
			chn.send("canJoinAlliances", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply is a status alone, with no list decoded.
		/// </summary>
		public void recommendAlliances()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 956457408);
			chn.send("recommendAlliances", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// name, summary (strings), icon (int). The reply returns the created NAlliance.
		/// </summary>
		public void createAlliance(string name,string summary,int icon)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1565453997);
			Toolkit.B2Serial.writeString(@out, name);
			Toolkit.B2Serial.writeString(@out, summary);
			Toolkit.B2Serial.writeInt(@out, icon);
			chn.send("createAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// createAlliance's fields with god appended as a fourth field.
		/// </summary>
		public void createAlliance2(string name,string summary,int icon,int god)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1284433601);
			Toolkit.B2Serial.writeString(@out, name);
			Toolkit.B2Serial.writeString(@out, summary);
			Toolkit.B2Serial.writeInt(@out, icon);
			Toolkit.B2Serial.writeInt(@out, god);
			chn.send("createAlliance2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// icon comes before summary here, the reverse of createAlliance, where summary precedes
		/// icon.
		/// </summary>
		public void updateAlliance(int icon,string summary)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1617851360);
			Toolkit.B2Serial.writeInt(@out, icon);
			Toolkit.B2Serial.writeString(@out, summary);
			chn.send("updateAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, god.
		/// </summary>
		public void updateAllianceGod(int god)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 713201724);
			Toolkit.B2Serial.writeInt(@out, god);
			chn.send("updateAllianceGod", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only.
		/// </summary>
		public void disbandAlliance()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1861595878);
			chn.send("disbandAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, name; the reply carries an NAlliances collection.
		/// </summary>
		public void searchAlliance(string name)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -331585025);
			Toolkit.B2Serial.writeString(@out, name);
			chn.send("searchAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, allianceId; the reply is a status only.
		/// </summary>
		public void joinAlliance(int allianceId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 365772673);
			Toolkit.B2Serial.writeInt(@out, allianceId);
			chn.send("joinAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only.
		/// </summary>
		public void quitAlliance()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1117753254);
			chn.send("quitAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; no character type or count is sent with the request.
		/// </summary>
		public void requestAllianceReinforce()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1006670349);
			chn.send("requestAllianceReinforce", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// requestId, characterId, characterNum, three ints that are easy to transpose at a call
		/// site.
		/// </summary>
		public void reinforceAlliance(int requestId,int characterId,int characterNum)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -444319574);
			Toolkit.B2Serial.writeInt(@out, requestId);
			Toolkit.B2Serial.writeInt(@out, characterId);
			Toolkit.B2Serial.writeInt(@out, characterNum);
			chn.send("reinforceAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NJoinAllianceRequests.
		/// </summary>
		public void viewJoinRequest()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -911331808);
			chn.send("viewJoinRequest", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, requestId.
		/// </summary>
		public void rejectJoinAlliance(int requestId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1045524288);
			Toolkit.B2Serial.writeInt(@out, requestId);
			chn.send("rejectJoinAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, maxId. The reply has the same NJoinAllianceRequests type as viewJoinRequest.
		/// </summary>
		public void getNewJoinRequest(int maxId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1233653445);
			Toolkit.B2Serial.writeInt(@out, maxId);
			chn.send("getNewJoinRequest", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, requestId; it mirrors rejectJoinAlliance apart from the command id.
		/// </summary>
		public void agreeJoinAlliance(int requestId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1416797107);
			Toolkit.B2Serial.writeInt(@out, requestId);
			chn.send("agreeJoinAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only, with an NAlliance reply. refreshAlliance has the same shape and differs
		/// only in command id.
		/// </summary>
		public void getAlliance()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -410122835);
			chn.send("getAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only, with an NAlliance reply.
		/// </summary>
		public void refreshAlliance()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1139166158);
			chn.send("refreshAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, allianceId; unlike getAlliance, the alliance is named explicitly.
		/// </summary>
		public void viewAlliance(int allianceId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1510404604);
			Toolkit.B2Serial.writeInt(@out, allianceId);
			chn.send("viewAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NAllianceEvents.
		/// </summary>
		public void getAllianceEvent()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1420230893);
			chn.send("getAllianceEvent", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, maxId; the reply carries NAllianceEvents.
		/// </summary>
		public void newAllianceEvent(int maxId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 624783075);
			Toolkit.B2Serial.writeInt(@out, maxId);
			chn.send("newAllianceEvent", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, targetUserId.
		/// </summary>
		public void expelMember(int targetUserId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -189315266);
			Toolkit.B2Serial.writeInt(@out, targetUserId);
			chn.send("expelMember", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// targetUserId then post, both ints.
		/// </summary>
		public void upgradeMember(int targetUserId,int post)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 976423894);
			Toolkit.B2Serial.writeInt(@out, targetUserId);
			Toolkit.B2Serial.writeInt(@out, post);
			chn.send("upgradeMember", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NeedHelpRequests.
		/// </summary>
		public void getNeedHelps()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1045168038);
			chn.send("getNeedHelps", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, maxId; the reply carries NeedHelpRequests.
		/// </summary>
		public void getNewNeedHelps(int maxId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1309250798);
			Toolkit.B2Serial.writeInt(@out, maxId);
			chn.send("getNewNeedHelps", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries an NAllianceCharacters collection.
		/// </summary>
		public void getNAllianceCharacters()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 921915353);
			chn.send("getNAllianceCharacters", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, taskId.
		/// </summary>
		public void complateTask(int taskId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 334932314);
			Toolkit.B2Serial.writeInt(@out, taskId);
			chn.send("complateTask", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, content.
		/// </summary>
		public void sendGlobal(string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 133953867);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("sendGlobal", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// targetUserId (int) then content. sendPrivate2 addresses the target by name instead.
		/// </summary>
		public void sendPrivate(int targetUserId,string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -577968933);
			Toolkit.B2Serial.writeInt(@out, targetUserId);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("sendPrivate", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// targetUserName then content, both strings, so swapping them compiles without complaint.
		/// </summary>
		public void sendPrivate2(string targetUserName,string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -737167689);
			Toolkit.B2Serial.writeString(@out, targetUserName);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("sendPrivate2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NChats.
		/// </summary>
		public void getChats()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1950449253);
			chn.send("getChats", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only, with no cursor, unlike getNewAllianceChats.
		/// </summary>
		public void getNewChats()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -865959983);
			chn.send("getNewChats", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only.
		/// </summary>
		public void getNewPrivateChats()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1074324510);
			chn.send("getNewPrivateChats", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NChats.
		/// </summary>
		public void getAllianceChats()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1417963118);
			chn.send("getAllianceChats", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, content.
		/// </summary>
		public void sendAllianceChats(string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -662075524);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("sendAllianceChats", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// The only new-chat fetch that sends a cursor (last). getNewChats and getNewPrivateChats
		/// send only the header.
		/// </summary>
		public void getNewAllianceChats(int last)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -856474662);
			Toolkit.B2Serial.writeInt(@out, last);
			chn.send("getNewAllianceChats", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, content.
		/// </summary>
		public void feedback(string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -191501435);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("feedback", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NTopUsers.
		/// </summary>
		public void top()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 115029);
			chn.send("top", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NTopAlliances.
		/// </summary>
		public void topAlliance()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1325938516);
			chn.send("topAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// music and soundEffect as bools, then languge as an int.
		/// </summary>
		public void systemSet(bool music,bool soundEffect,int languge)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1129115571);
			Toolkit.B2Serial.writeBool(@out, music);
			Toolkit.B2Serial.writeBool(@out, soundEffect);
			Toolkit.B2Serial.writeInt(@out, languge);
			chn.send("systemSet", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, produceCode; the reply carries an OutIntVal order id.
		/// </summary>
		public void newOrder(string produceCode)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1362489742);
			Toolkit.B2Serial.writeString(@out, produceCode);
			chn.send("newOrder", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NOrderNotifys.
		/// </summary>
		public void getDiamond()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1603052258);
			chn.send("getDiamond", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; unlike getDiamond, the reply is a single OutIntVal.
		/// </summary>
		public void getDiamond2()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1844987604);
			chn.send("getDiamond2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NOrderNotifys.
		/// </summary>
		public void getOrderNotifys()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 350929298);
			chn.send("getOrderNotifys", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, id.
		/// </summary>
		public void deleteOrderNotifys(int id)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1762648167);
			Toolkit.B2Serial.writeInt(@out, id);
			chn.send("deleteOrderNotifys", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, clientId. quickenSpell and quickenResource write the same single field.
		/// </summary>
		public void quickenCharacter(int clientId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1157943411);
			Toolkit.B2Serial.writeInt(@out, clientId);
			chn.send("quickenCharacter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, clientId.
		/// </summary>
		public void quickenSpell(int clientId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 83118962);
			Toolkit.B2Serial.writeInt(@out, clientId);
			chn.send("quickenSpell", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, clientId.
		/// </summary>
		public void quickenResource(int clientId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -215622268);
			Toolkit.B2Serial.writeInt(@out, clientId);
			chn.send("quickenResource", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, page; the reply carries NMails.
		/// </summary>
		public void getEmail(int page)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1952444902);
			Toolkit.B2Serial.writeInt(@out, page);
			chn.send("getEmail", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, mailId.
		/// </summary>
		public void receiveAttachment(int mailId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -433084314);
			Toolkit.B2Serial.writeInt(@out, mailId);
			chn.send("receiveAttachment", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NMails.
		/// </summary>
		public void getNewEmail()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -863964334);
			chn.send("getNewEmail", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, mailId.
		/// </summary>
		public void viewed(int mailId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -816631292);
			Toolkit.B2Serial.writeInt(@out, mailId);
			chn.send("viewed", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, mailId.
		/// </summary>
		public void deleteMail(int mailId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1764372994);
			Toolkit.B2Serial.writeInt(@out, mailId);
			chn.send("deleteMail", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// targetUserId (int), then title and content (strings).
		/// </summary>
		public void send(int targetUserId,string title,string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 3526536);
			Toolkit.B2Serial.writeInt(@out, targetUserId);
			Toolkit.B2Serial.writeString(@out, title);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("send", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// title and content only; no recipient is written.
		/// </summary>
		public void sendAllianceMail(string title,string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1780049462);
			Toolkit.B2Serial.writeString(@out, title);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("sendAllianceMail", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Like send, but the recipient is a name string. All three fields are strings, so order
		/// alone identifies them.
		/// </summary>
		public void send2(string targetUserName,string title,string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 109322666);
			Toolkit.B2Serial.writeString(@out, targetUserName);
			Toolkit.B2Serial.writeString(@out, title);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("send2", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NActivitys.
		/// </summary>
		public void getActivity()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 421933189);
			chn.send("getActivity", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, id.
		/// </summary>
		public void completeActivity(int id)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -2065219736);
			Toolkit.B2Serial.writeInt(@out, id);
			chn.send("completeActivity", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries three OutIntVal amounts.
		/// </summary>
		public void refreshResource()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1007792137);
			chn.send("refreshResource", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// userHDId (int) then code (string).
		/// </summary>
		public void activationCode(int userHDId,string code)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1344788445);
			Toolkit.B2Serial.writeInt(@out, userHDId);
			Toolkit.B2Serial.writeString(@out, code);
			chn.send("activationCode", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, heroId. restoreHeroLife and upgradeHero write the same single field.
		/// </summary>
		public void buyHero(int heroId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 244649888);
			Toolkit.B2Serial.writeInt(@out, heroId);
			chn.send("buyHero", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, heroId.
		/// </summary>
		public void restoreHeroLife(int heroId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 2002857668);
			Toolkit.B2Serial.writeInt(@out, heroId);
			chn.send("restoreHeroLife", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, heroId.
		/// </summary>
		public void upgradeHero(int heroId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1844940746);
			Toolkit.B2Serial.writeInt(@out, heroId);
			chn.send("upgradeHero", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// heroId, skillId, count, all ints.
		/// </summary>
		public void restoreHeroSkill(int heroId,int skillId,int count)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1965573001);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, skillId);
			Toolkit.B2Serial.writeInt(@out, count);
			chn.send("restoreHeroSkill", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// heroId then skillId.
		/// </summary>
		public void upgradeHeroSkill(int heroId,int skillId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -223929413);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, skillId);
			chn.send("upgradeHeroSkill", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, heroId; the reply carries an OutIntVal id.
		/// </summary>
		public void refreshHeroSkill(int heroId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1152354780);
			Toolkit.B2Serial.writeInt(@out, heroId);
			chn.send("refreshHeroSkill", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// heroId then skillId, the same layout as upgradeHeroSkill.
		/// </summary>
		public void updateHeroSkill(int heroId,int skillId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -801984594);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, skillId);
			chn.send("updateHeroSkill", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// heroId (int) then isDefend (bool).
		/// </summary>
		public void defendHero(int heroId,bool isDefend)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -275397680);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeBool(@out, isDefend);
			chn.send("defendHero", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, heroId, x, y, lazyTimeMs. The delay is written after the coordinates here,
		/// whereas fireSpell and dropAlliance write it before them.
		/// </summary>
		public void dropHero(int reportId,int heroId,double x,double y,int lazyTimeMs)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -432905335);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeDouble(@out, x);
			Toolkit.B2Serial.writeDouble(@out, y);
			// This int follows two doubles, so it sits at the end of the frame.
			Toolkit.B2Serial.writeInt(@out, lazyTimeMs);
			chn.send("dropHero", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, heroId, x, y, with no delay field.
		/// </summary>
		public void setDefeneHero(int reportId,int heroId,double x,double y)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 201908563);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeDouble(@out, x);
			Toolkit.B2Serial.writeDouble(@out, y);
			chn.send("setDefeneHero", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, heroId, life, exp. setToHeroLife has the identical layout.
		/// </summary>
		public void setFromHeroLife(int reportId,int heroId,int life,int exp)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -506911390);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, life);
			Toolkit.B2Serial.writeInt(@out, exp);
			chn.send("setFromHeroLife", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Same four ints as setFromHeroLife; only the command id differs.
		/// </summary>
		public void setToHeroLife(int reportId,int heroId,int life,int exp)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -162843725);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, life);
			Toolkit.B2Serial.writeInt(@out, exp);
			chn.send("setToHeroLife", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// reportId, heroId, skillId, count, exp. setToHeroSkill has the identical layout.
		/// </summary>
		public void setFromHeroSkill(int reportId,int heroId,int skillId,int count,int exp)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1472143531);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, skillId);
			Toolkit.B2Serial.writeInt(@out, count);
			Toolkit.B2Serial.writeInt(@out, exp);
			chn.send("setFromHeroSkill", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Same five ints as setFromHeroSkill; only the command id differs.
		/// </summary>
		public void setToHeroSkill(int reportId,int heroId,int skillId,int count,int exp)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -746660742);
			Toolkit.B2Serial.writeInt(@out, reportId);
			Toolkit.B2Serial.writeInt(@out, heroId);
			Toolkit.B2Serial.writeInt(@out, skillId);
			Toolkit.B2Serial.writeInt(@out, count);
			Toolkit.B2Serial.writeInt(@out, exp);
			chn.send("setToHeroSkill", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only.
		/// </summary>
		public void buyReserve()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 91153238);
			chn.send("buyReserve", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, name. The reply is decoded in the same order as findOthers2.
		/// </summary>
		public void findOthersForMedal(string name)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1791883702);
			Toolkit.B2Serial.writeString(@out, name);
			chn.send("findOthersForMedal", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries NAttackHistorys.
		/// </summary>
		public void attackHistory()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1067871532);
			chn.send("attackHistory", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Here clientId is a string, unlike the int clientId parameters of the building calls.
		/// </summary>
		public void setClientId(string clientId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1397238584);
			Toolkit.B2Serial.writeString(@out, clientId);
			chn.send("setClientId", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, authorization_code. The reply carries two OutStrVal values.
		/// </summary>
		public void getUIDFor360(string authorization_code)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -321537410);
			Toolkit.B2Serial.writeString(@out, authorization_code);
			chn.send("getUIDFor360", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// lpsust then realm, both strings; the reply carries a single OutStrVal uid.
		/// </summary>
		public void getUIDForLenovo(string lpsust,string realm)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -382819486);
			Toolkit.B2Serial.writeString(@out, lpsust);
			Toolkit.B2Serial.writeString(@out, realm);
			chn.send("getUIDForLenovo", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Names the invitee by userName. acceptedInvite and rejectInvite take an allianceId.
		/// </summary>
		public void inviteJoinAlliance(string userName)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1361609430);
			Toolkit.B2Serial.writeString(@out, userName);
			chn.send("inviteJoinAlliance", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, allianceId.
		/// </summary>
		public void acceptedInvite(int allianceId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1050467952);
			Toolkit.B2Serial.writeInt(@out, allianceId);
			chn.send("acceptedInvite", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, allianceId; only the command id separates it from acceptedInvite.
		/// </summary>
		public void rejectInvite(int allianceId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 2013076360);
			Toolkit.B2Serial.writeInt(@out, allianceId);
			chn.send("rejectInvite", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, content.
		/// </summary>
		public void sendInvite(string content)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 193275057);
			Toolkit.B2Serial.writeString(@out, content);
			chn.send("sendInvite", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, reportId.
		/// </summary>
		public void sendAttackQuit(int reportId)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 166003295);
			Toolkit.B2Serial.writeInt(@out, reportId);
			chn.send("sendAttackQuit", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only.
		/// </summary>
		public void quit()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 3482191);
			chn.send("quit", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries an NUser.
		/// </summary>
		public void refreshUserBase()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1081832759);
			chn.send("refreshUserBase", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Header only; the reply carries an OutIntVal id.
		/// </summary>
		public void turntable()
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -105414287);
			chn.send("turntable", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// page then pageCount, both ints.
		/// </summary>
		public void getOrderTop(int page,int pageCount)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -982772579);
			Toolkit.B2Serial.writeInt(@out, page);
			Toolkit.B2Serial.writeInt(@out, pageCount);
			chn.send("getOrderTop", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, code.
		/// </summary>
		public void saveMyInviter(string code)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1684046272);
			Toolkit.B2Serial.writeString(@out, code);
			chn.send("saveMyInviter", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One string, uid; the reply carries NUsers.
		/// </summary>
		public void getUsersForUid(string uid)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -1513047623);
			Toolkit.B2Serial.writeString(@out, uid);
			chn.send("getUsersForUid", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// One int, eid.
		/// </summary>
		public void beginEvpAttack(int eid)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 619222622);
			Toolkit.B2Serial.writeInt(@out, eid);
			chn.send("beginEvpAttack", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// eid then star, with star as an int here.
		/// </summary>
		public void endEvpAttack(int eid,int star)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, -494559636);
			Toolkit.B2Serial.writeInt(@out, eid);
			Toolkit.B2Serial.writeInt(@out, star);
			chn.send("endEvpAttack", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// card then pass, both strings. The reply carries NUsers, the same type as getUsersForUid.
		/// </summary>
		public void loingCM(string card,string pass)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 344333353);
			Toolkit.B2Serial.writeString(@out, card);
			Toolkit.B2Serial.writeString(@out, pass);
			chn.send("loingCM", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// Writes exactly the eight fields of login in the same order, under a different command
		/// id, and gets an NCmUser reply instead of the home snapshot.
		/// </summary>
		public void fastRegisterCM(int serverId,string uuid,string userId,string platform,string phoneType,int language,string screen,string version)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1372523465);
			Toolkit.B2Serial.writeInt(@out, serverId);
			Toolkit.B2Serial.writeString(@out, uuid);
			Toolkit.B2Serial.writeString(@out, userId);
			Toolkit.B2Serial.writeString(@out, platform);
			Toolkit.B2Serial.writeString(@out, phoneType);
			Toolkit.B2Serial.writeInt(@out, language);
			Toolkit.B2Serial.writeString(@out, screen);
			Toolkit.B2Serial.writeString(@out, version);
			chn.send("fastRegisterCM", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// fastRegisterCM's eight fields with card and pass appended as the ninth and tenth.
		/// </summary>
		public void ordinaryRegisterCM(int serverId,string uuid,string userId,string platform,string phoneType,int language,string screen,string version,string card,string pass)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1617057999);
			Toolkit.B2Serial.writeInt(@out, serverId);
			Toolkit.B2Serial.writeString(@out, uuid);
			Toolkit.B2Serial.writeString(@out, userId);
			Toolkit.B2Serial.writeString(@out, platform);
			Toolkit.B2Serial.writeString(@out, phoneType);
			Toolkit.B2Serial.writeInt(@out, language);
			Toolkit.B2Serial.writeString(@out, screen);
			Toolkit.B2Serial.writeString(@out, version);
			Toolkit.B2Serial.writeString(@out, card);
			Toolkit.B2Serial.writeString(@out, pass);
			chn.send("ordinaryRegisterCM", outstream.ToArray(),false);
			freeOutStream(outstream);
		}



		/// <summary>
		/// name then password, the same layout as forgetUIDForIOS under a different command id.
		/// </summary>
		public void setName(string name,string password)
		{
			System.IO.MemoryStream outstream = getOutStream();
			Toolkit.B2Output @out = new Toolkit.B2Output(outstream);
			Toolkit.B2Serial.writeInt(@out, __uid);
			Toolkit.B2Serial.writeInt(@out, 1984801293);
			Toolkit.B2Serial.writeString(@out, name);
			Toolkit.B2Serial.writeString(@out, password);
			chn.send("setName", outstream.ToArray(),false);
			freeOutStream(outstream);
		}

		/// <summary>
		/// Tells whether a message map belongs to this class by looking up its command id in CMD.
		/// </summary>
		public static bool withIn(Hashtable map)
		{
			// Key 0 of the map is read as the command id; whatever MapEx.getInt returns for it is
			// what gets tested.
			int cmd = Toolkit.MapEx.getInt(map, 0);
			// True only for ids in CMD. For example, 97926, the id buy writes, gives true; an id
			// absent from CMD gives false, and disp would throw for it.
			return CMD.Contains(cmd);
		}

		/// <summary>
		/// Routes one reply body to its reader by command id. The id is passed in, not read here.
		/// _in must be positioned at the reply's ReturnStatus, because every reader starts by
		/// decoding it.
		/// </summary>
		public void disp(int cmd,Toolkit.B2Input _in)
		{
			// Each case calls exactly one reader and then breaks. The cases follow the same order
			// as the request methods and CMD, so comparing the three lists shows any id that is
			// missing from one of them.
			switch(cmd)
			{
				case -840442044:
				{
					__onCallback_unlock(_in);
					break;
				}
				case -540690553:
				{
					__onCallback_forgetUIDForIOS(_in);
					break;
				}
				case 115456494:
				{
					__onCallback_randomName(_in);
					break;
				}
				case 200896764:
				{
					__onCallback_heartbeat(_in);
					break;
				}
				// Routes the login reply to the reader that decodes the full home-state snapshot.
				case 103149417:
				{
					__onCallback_login(_in);
					break;
				}
				case 458290635:
				{
					__onCallback_sessionTimeOut(_in);
					break;
				}
				case -406759758:
				{
					__onCallback_createNetworkProcessingTime(_in);
					break;
				}
				case 3441010:
				{
					__onCallback_ping(_in);
					break;
				}
				case -1719242028:
				{
					__onCallback_loginUser(_in);
					break;
				}
				case -1241398809:
				{
					__onCallback_goHome(_in);
					break;
				}
				case 1764628502:
				{
					__onCallback_deleteUser(_in);
					break;
				}
				case 98712316:
				{
					__onCallback_guide(_in);
					break;
				}
				case 97926:
				{
					__onCallback_buy(_in);
					break;
				}
				case 649132014:
				{
					__onCallback_buyDiamond(_in);
					break;
				}
				case -1459896140:
				{
					__onCallback_buyResource(_in);
					break;
				}
				case -797241969:
				{
					__onCallback_buyShield(_in);
					break;
				}
				case -1938690238:
				{
					__onCallback_buildBuilding(_in);
					break;
				}
				case 1259287792:
				{
					__onCallback_upgradeBuilding(_in);
					break;
				}
				case 1871393953:
				{
					__onCallback_buildFinish(_in);
					break;
				}
				case -1657056859:
				{
					__onCallback_moveBuilding(_in);
					break;
				}
				case 933071694:
				{
					__onCallback_cancelBuilding(_in);
					break;
				}
				case 591329603:
				{
					__onCallback_finishNow(_in);
					break;
				}
				case 170845038:
				{
					__onCallback_moveBuildings(_in);
					break;
				}
				case -1400977733:
				{
					__onCallback_buildTrap(_in);
					break;
				}
				case 1197587871:
				{
					__onCallback_sellTrap(_in);
					break;
				}
				case -104410466:
				{
					__onCallback_moveTrap(_in);
					break;
				}
				case -146108643:
				{
					__onCallback_buildObstacle(_in);
					break;
				}
				case -1232516301:
				{
					__onCallback_removeObstacle(_in);
					break;
				}
				case 1718702502:
				{
					__onCallback_removeObstacleFinish(_in);
					break;
				}
				case -1955436467:
				{
					__onCallback_cancelRemoveObstacle(_in);
					break;
				}
				case 1561179984:
				{
					__onCallback_removeObstacleFinishNow(_in);
					break;
				}
				case -1401466821:
				{
					__onCallback_buildDeco(_in);
					break;
				}
				case 1197098783:
				{
					__onCallback_sellDeco(_in);
					break;
				}
				case -104899554:
				{
					__onCallback_moveDeco(_in);
					break;
				}
				case -1300271013:
				{
					__onCallback_buildCharacter(_in);
					break;
				}
				case -1670317874:
				{
					__onCallback_buildCharacterFinish(_in);
					break;
				}
				case 1825002959:
				{
					__onCallback_cancelCharacter(_in);
					break;
				}
				case 1698055127:
				{
					__onCallback_fastBuildCharacter(_in);
					break;
				}
				case -481616038:
				{
					__onCallback_buildSpell(_in);
					break;
				}
				case -1582833970:
				{
					__onCallback_cancelSpell(_in);
					break;
				}
				case -1534127914:
				{
					__onCallback_fastBuildSpell(_in);
					break;
				}
				case -157864819:
				{
					__onCallback_buildSpellFinish(_in);
					break;
				}
				case -1348114324:
				{
					__onCallback_upgradeSpell(_in);
					break;
				}
				case -158932961:
				{
					__onCallback_upgradeSpellFinish(_in);
					break;
				}
				case -947199891:
				{
					__onCallback_upgradeCharacter(_in);
					break;
				}
				case -279407776:
				{
					__onCallback_upgradeCharacterFinish(_in);
					break;
				}
				case -632643715:
				{
					__onCallback_upgradeLvlFinishNow(_in);
					break;
				}
				case 1915255447:
				{
					__onCallback_harvestResource(_in);
					break;
				}
				case 111391:
				{
					__onCallback_pve(_in);
					break;
				}
				case -310150858:
				{
					__onCallback_findOthers2(_in);
					break;
				}
				case -740593583:
				{
					__onCallback_beginAttack(_in);
					break;
				}
				// This case and the next two are the adjacent beginAttack2–4 ids; each must stay
				// paired with its own reader.
				case -1483564543:
				{
					__onCallback_beginAttack2(_in);
					break;
				}
				case -1483564542:
				{
					__onCallback_beginAttack3(_in);
					break;
				}
				case -1483564541:
				{
					__onCallback_beginAttack4(_in);
					break;
				}
				case -599586566:
				{
					__onCallback_dropCharacter(_in);
					break;
				}
				case -297431918:
				{
					__onCallback_fireSpell(_in);
					break;
				}
				case -2003633082:
				{
					__onCallback_dropAlliance(_in);
					break;
				}
				case -735216434:
				{
					__onCallback_destroyBuilding(_in);
					break;
				}
				case 697027433:
				{
					__onCallback_harvest(_in);
					break;
				}
				case -1982399929:
				{
					__onCallback_destroyTrap(_in);
					break;
				}
				case 3079268:
				{
					__onCallback_dead(_in);
					break;
				}
				case 115577083:
				{
					__onCallback_attackFinish(_in);
					break;
				}
				case 250594922:
				{
					__onCallback_mailsSummary(_in);
					break;
				}
				case 103657884:
				{
					__onCallback_mails(_in);
					break;
				}
				case 1429927356:
				{
					__onCallback_mailsForPage(_in);
					break;
				}
				case 406975041:
				{
					__onCallback_destoryTombStone(_in);
					break;
				}
				case 1085037337:
				{
					__onCallback_viewReport2(_in);
					break;
				}
				case -1582284254:
				{
					__onCallback_viewUser2(_in);
					break;
				}
				case -264631543:
				{
					__onCallback_revenge3(_in);
					break;
				}
				case -1094994984:
				{
					__onCallback_destroyAllianceCharacter(_in);
					break;
				}
				case 2036762178:
				{
					__onCallback_attackGetPoint(_in);
					break;
				}
				case -623829761:
				{
					__onCallback_attackSchedule(_in);
					break;
				}
				case -478929549:
				{
					__onCallback_attackEnd(_in);
					break;
				}
				case 676500258:
				{
					__onCallback_canJoinAlliances(_in);
					break;
				}
				case 956457408:
				{
					__onCallback_recommendAlliances(_in);
					break;
				}
				case -1565453997:
				{
					__onCallback_createAlliance(_in);
					break;
				}
				case -1284433601:
				{
					__onCallback_createAlliance2(_in);
					break;
				}
				case -1617851360:
				{
					__onCallback_updateAlliance(_in);
					break;
				}
				case 713201724:
				{
					__onCallback_updateAllianceGod(_in);
					break;
				}
				case -1861595878:
				{
					__onCallback_disbandAlliance(_in);
					break;
				}
				case -331585025:
				{
					__onCallback_searchAlliance(_in);
					break;
				}
				case 365772673:
				{
					__onCallback_joinAlliance(_in);
					break;
				}
				case 1117753254:
				{
					__onCallback_quitAlliance(_in);
					break;
				}
				case 1006670349:
				{
					__onCallback_requestAllianceReinforce(_in);
					break;
				}
				case -444319574:
				{
					__onCallback_reinforceAlliance(_in);
					break;
				}
				case -911331808:
				{
					__onCallback_viewJoinRequest(_in);
					break;
				}
				case -1045524288:
				{
					__onCallback_rejectJoinAlliance(_in);
					break;
				}
				case -1233653445:
				{
					__onCallback_getNewJoinRequest(_in);
					break;
				}
				case -1416797107:
				{
					__onCallback_agreeJoinAlliance(_in);
					break;
				}
				case -410122835:
				{
					__onCallback_getAlliance(_in);
					break;
				}
				case -1139166158:
				{
					__onCallback_refreshAlliance(_in);
					break;
				}
				case 1510404604:
				{
					__onCallback_viewAlliance(_in);
					break;
				}
				case 1420230893:
				{
					__onCallback_getAllianceEvent(_in);
					break;
				}
				case 624783075:
				{
					__onCallback_newAllianceEvent(_in);
					break;
				}
				case -189315266:
				{
					__onCallback_expelMember(_in);
					break;
				}
				case 976423894:
				{
					__onCallback_upgradeMember(_in);
					break;
				}
				case 1045168038:
				{
					__onCallback_getNeedHelps(_in);
					break;
				}
				case -1309250798:
				{
					__onCallback_getNewNeedHelps(_in);
					break;
				}
				case 921915353:
				{
					__onCallback_getNAllianceCharacters(_in);
					break;
				}
				case 334932314:
				{
					__onCallback_complateTask(_in);
					break;
				}
				case 133953867:
				{
					__onCallback_sendGlobal(_in);
					break;
				}
				case -577968933:
				{
					__onCallback_sendPrivate(_in);
					break;
				}
				case -737167689:
				{
					__onCallback_sendPrivate2(_in);
					break;
				}
				case 1950449253:
				{
					__onCallback_getChats(_in);
					break;
				}
				case -865959983:
				{
					__onCallback_getNewChats(_in);
					break;
				}
				case -1074324510:
				{
					__onCallback_getNewPrivateChats(_in);
					break;
				}
				case 1417963118:
				{
					__onCallback_getAllianceChats(_in);
					break;
				}
				case -662075524:
				{
					__onCallback_sendAllianceChats(_in);
					break;
				}
				case -856474662:
				{
					__onCallback_getNewAllianceChats(_in);
					break;
				}
				case -191501435:
				{
					__onCallback_feedback(_in);
					break;
				}
				case 115029:
				{
					__onCallback_top(_in);
					break;
				}
				case -1325938516:
				{
					__onCallback_topAlliance(_in);
					break;
				}
				case 1129115571:
				{
					__onCallback_systemSet(_in);
					break;
				}
				case 1362489742:
				{
					__onCallback_newOrder(_in);
					break;
				}
				case -1603052258:
				{
					__onCallback_getDiamond(_in);
					break;
				}
				case 1844987604:
				{
					__onCallback_getDiamond2(_in);
					break;
				}
				case 350929298:
				{
					__onCallback_getOrderNotifys(_in);
					break;
				}
				case 1762648167:
				{
					__onCallback_deleteOrderNotifys(_in);
					break;
				}
				case 1157943411:
				{
					__onCallback_quickenCharacter(_in);
					break;
				}
				case 83118962:
				{
					__onCallback_quickenSpell(_in);
					break;
				}
				case -215622268:
				{
					__onCallback_quickenResource(_in);
					break;
				}
				case 1952444902:
				{
					__onCallback_getEmail(_in);
					break;
				}
				case -433084314:
				{
					__onCallback_receiveAttachment(_in);
					break;
				}
				case -863964334:
				{
					__onCallback_getNewEmail(_in);
					break;
				}
				case -816631292:
				{
					__onCallback_viewed(_in);
					break;
				}
				case 1764372994:
				{
					__onCallback_deleteMail(_in);
					break;
				}
				case 3526536:
				{
					__onCallback_send(_in);
					break;
				}
				case 1780049462:
				{
					__onCallback_sendAllianceMail(_in);
					break;
				}
				case 109322666:
				{
					__onCallback_send2(_in);
					break;
				}
				case 421933189:
				{
					__onCallback_getActivity(_in);
					break;
				}
				case -2065219736:
				{
					__onCallback_completeActivity(_in);
					break;
				}
				case 1007792137:
				{
					__onCallback_refreshResource(_in);
					break;
				}
				case -1344788445:
				{
					__onCallback_activationCode(_in);
					break;
				}
				case 244649888:
				{
					__onCallback_buyHero(_in);
					break;
				}
				case 2002857668:
				{
					__onCallback_restoreHeroLife(_in);
					break;
				}
				case -1844940746:
				{
					__onCallback_upgradeHero(_in);
					break;
				}
				case 1965573001:
				{
					__onCallback_restoreHeroSkill(_in);
					break;
				}
				case -223929413:
				{
					__onCallback_upgradeHeroSkill(_in);
					break;
				}
				case 1152354780:
				{
					__onCallback_refreshHeroSkill(_in);
					break;
				}
				case -801984594:
				{
					__onCallback_updateHeroSkill(_in);
					break;
				}
				case -275397680:
				{
					__onCallback_defendHero(_in);
					break;
				}
				case -432905335:
				{
					__onCallback_dropHero(_in);
					break;
				}
				case 201908563:
				{
					__onCallback_setDefeneHero(_in);
					break;
				}
				case -506911390:
				{
					__onCallback_setFromHeroLife(_in);
					break;
				}
				case -162843725:
				{
					__onCallback_setToHeroLife(_in);
					break;
				}
				case 1472143531:
				{
					__onCallback_setFromHeroSkill(_in);
					break;
				}
				case -746660742:
				{
					__onCallback_setToHeroSkill(_in);
					break;
				}
				case 91153238:
				{
					__onCallback_buyReserve(_in);
					break;
				}
				case -1791883702:
				{
					__onCallback_findOthersForMedal(_in);
					break;
				}
				case 1067871532:
				{
					__onCallback_attackHistory(_in);
					break;
				}
				case -1397238584:
				{
					__onCallback_setClientId(_in);
					break;
				}
				case -321537410:
				{
					__onCallback_getUIDFor360(_in);
					break;
				}
				case -382819486:
				{
					__onCallback_getUIDForLenovo(_in);
					break;
				}
				case -1361609430:
				{
					__onCallback_inviteJoinAlliance(_in);
					break;
				}
				case -1050467952:
				{
					__onCallback_acceptedInvite(_in);
					break;
				}
				case 2013076360:
				{
					__onCallback_rejectInvite(_in);
					break;
				}
				case 193275057:
				{
					__onCallback_sendInvite(_in);
					break;
				}
				case 166003295:
				{
					__onCallback_sendAttackQuit(_in);
					break;
				}
				case 3482191:
				{
					__onCallback_quit(_in);
					break;
				}
				case 1081832759:
				{
					__onCallback_refreshUserBase(_in);
					break;
				}
				case -105414287:
				{
					__onCallback_turntable(_in);
					break;
				}
				case -982772579:
				{
					__onCallback_getOrderTop(_in);
					break;
				}
				case -1684046272:
				{
					__onCallback_saveMyInviter(_in);
					break;
				}
				case -1513047623:
				{
					__onCallback_getUsersForUid(_in);
					break;
				}
				case 619222622:
				{
					__onCallback_beginEvpAttack(_in);
					break;
				}
				case -494559636:
				{
					__onCallback_endEvpAttack(_in);
					break;
				}
				case 344333353:
				{
					__onCallback_loingCM(_in);
					break;
				}
				case 1372523465:
				{
					__onCallback_fastRegisterCM(_in);
					break;
				}
				case 1617057999:
				{
					__onCallback_ordinaryRegisterCM(_in);
					break;
				}
				case 1984801293:
				{
					__onCallback_setName(_in);
					break;
				}
				// Reached only by an id with no case, including any id added to CMD without a
				// matching case here.
				default:
				{
					// For example, disp(12345, in) throws with the message " cmd: 12345 not found
					// processor." and leaves the input unread.
					throw new System.Exception(" cmd: " + cmd + " not found processor.");
				}
			}
		}
				/// <summary>
				/// Status-only reader: it consumes the ReturnStatus and nothing else from _in.
				/// </summary>
				private void __onCallback_unlock(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUnlock(val);
		}

				/// <summary>
				/// Reads the status, then the uid, but calls the handler with uid first. Edits must
				/// keep the read order, which follows the wire and not the parameter list.
				/// </summary>
				private void __onCallback_forgetUIDForIOS(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutStrVal uid = OutStrVal.readInstance(_in);
			onForgetUIDForIOS(uid, val);
		}

				/// <summary>
				/// Status, then one OutStrVal holding the name.
				/// </summary>
				private void __onCallback_randomName(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutStrVal name = OutStrVal.readInstance(_in);
			onRandomName(name, val);
		}

				/// <summary>
				/// Status, then the NHeartBeat object.
				/// </summary>
				private void __onCallback_heartbeat(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NHeartBeat types = NHeartBeat.readInstance(_in);
			onHeartbeat(types, val);
		}

				/// <summary>
				/// Reads the status and then 22 objects strictly in wire order. Each readInstance
				/// consumes its bytes from _in, so inserting, removing or reordering any line
				/// shifts every later read.
				/// </summary>
				private void __onCallback_login(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NSession nSession = NSession.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NCharacterFactorys characterFactorys = NCharacterFactorys.readInstance(_in);
			NSpellfactorys spellfactorys = NSpellfactorys.readInstance(_in);
			NLaboratoryfactory laboratoryfactory = NLaboratoryfactory.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NCharacters characters = NCharacters.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			NSpells spells = NSpells.readInstance(_in);
			NAttackMails attackMails = NAttackMails.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NCharacterLvls characterLvls = NCharacterLvls.readInstance(_in);
			NSpellLvls spellLvls = NSpellLvls.readInstance(_in);
			NShields shields = NShields.readInstance(_in);
			NNpcs npcs = NNpcs.readInstance(_in);
			NTasks tasks = NTasks.readInstance(_in);
			OutIntVal cdTime = OutIntVal.readInstance(_in);
			// Arguments are passed in read order, except that val, read first, goes last.
			onLogin(nSession, nUser, buildings, resourceFactorys, characterFactorys, spellfactorys, laboratoryfactory, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, shields, npcs, tasks, cdTime, val);
		}

				private void __onCallback_sessionTimeOut(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSessionTimeOut(val);
		}

				private void __onCallback_createNetworkProcessingTime(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onCreateNetworkProcessingTime(val);
		}

				/// <summary>
				/// Status, then one OutBoolVal.
				/// </summary>
				private void __onCallback_ping(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutBoolVal outSucc = OutBoolVal.readInstance(_in);
			onPing(outSucc, val);
		}

				/// <summary>
				/// Decodes exactly the same sequence as __onCallback_login; a change to one layout
				/// normally applies to all three login-style readers.
				/// </summary>
				private void __onCallback_loginUser(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NSession nSession = NSession.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NCharacterFactorys characterFactorys = NCharacterFactorys.readInstance(_in);
			NSpellfactorys spellfactorys = NSpellfactorys.readInstance(_in);
			NLaboratoryfactory laboratoryfactory = NLaboratoryfactory.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NCharacters characters = NCharacters.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			NSpells spells = NSpells.readInstance(_in);
			NAttackMails attackMails = NAttackMails.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NCharacterLvls characterLvls = NCharacterLvls.readInstance(_in);
			NSpellLvls spellLvls = NSpellLvls.readInstance(_in);
			NShields shields = NShields.readInstance(_in);
			NNpcs npcs = NNpcs.readInstance(_in);
			NTasks tasks = NTasks.readInstance(_in);
			OutIntVal cdTime = OutIntVal.readInstance(_in);
			onLoginUser(nSession, nUser, buildings, resourceFactorys, characterFactorys, spellfactorys, laboratoryfactory, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, shields, npcs, tasks, cdTime, val);
		}

				/// <summary>
				/// Same 22-object sequence as the login readers, delivered to onGoHome.
				/// </summary>
				private void __onCallback_goHome(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NSession nSession = NSession.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NCharacterFactorys characterFactorys = NCharacterFactorys.readInstance(_in);
			NSpellfactorys spellfactorys = NSpellfactorys.readInstance(_in);
			NLaboratoryfactory laboratoryfactory = NLaboratoryfactory.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NCharacters characters = NCharacters.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			NSpells spells = NSpells.readInstance(_in);
			NAttackMails attackMails = NAttackMails.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NCharacterLvls characterLvls = NCharacterLvls.readInstance(_in);
			NSpellLvls spellLvls = NSpellLvls.readInstance(_in);
			NShields shields = NShields.readInstance(_in);
			NNpcs npcs = NNpcs.readInstance(_in);
			NTasks tasks = NTasks.readInstance(_in);
			OutIntVal cdTime = OutIntVal.readInstance(_in);
			onGoHome(nSession, nUser, buildings, resourceFactorys, characterFactorys, spellfactorys, laboratoryfactory, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, shields, npcs, tasks, cdTime, val);
		}

				private void __onCallback_deleteUser(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDeleteUser(val);
		}

				private void __onCallback_guide(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onGuide(val);
		}

				private void __onCallback_buy(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuy(val);
		}

				private void __onCallback_buyDiamond(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuyDiamond(val);
		}

				private void __onCallback_buyResource(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuyResource(val);
		}

				private void __onCallback_buyShield(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuyShield(val);
		}

				private void __onCallback_buildBuilding(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildBuilding(val);
		}

				private void __onCallback_upgradeBuilding(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeBuilding(val);
		}

				private void __onCallback_buildFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildFinish(val);
		}

				private void __onCallback_moveBuilding(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onMoveBuilding(val);
		}

				private void __onCallback_cancelBuilding(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onCancelBuilding(val);
		}

				private void __onCallback_finishNow(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onFinishNow(val);
		}

				private void __onCallback_moveBuildings(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onMoveBuildings(val);
		}

				private void __onCallback_buildTrap(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildTrap(val);
		}

				private void __onCallback_sellTrap(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSellTrap(val);
		}

				private void __onCallback_moveTrap(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onMoveTrap(val);
		}

				private void __onCallback_buildObstacle(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildObstacle(val);
		}

				private void __onCallback_removeObstacle(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRemoveObstacle(val);
		}

				private void __onCallback_removeObstacleFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRemoveObstacleFinish(val);
		}

				private void __onCallback_cancelRemoveObstacle(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onCancelRemoveObstacle(val);
		}

				private void __onCallback_removeObstacleFinishNow(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRemoveObstacleFinishNow(val);
		}

				private void __onCallback_buildDeco(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildDeco(val);
		}

				private void __onCallback_sellDeco(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSellDeco(val);
		}

				private void __onCallback_moveDeco(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onMoveDeco(val);
		}

				private void __onCallback_buildCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildCharacter(val);
		}

				private void __onCallback_buildCharacterFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildCharacterFinish(val);
		}

				private void __onCallback_cancelCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onCancelCharacter(val);
		}

				private void __onCallback_fastBuildCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onFastBuildCharacter(val);
		}

				private void __onCallback_buildSpell(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildSpell(val);
		}

				private void __onCallback_cancelSpell(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onCancelSpell(val);
		}

				private void __onCallback_fastBuildSpell(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onFastBuildSpell(val);
		}

				private void __onCallback_buildSpellFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuildSpellFinish(val);
		}

				private void __onCallback_upgradeSpell(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeSpell(val);
		}

				private void __onCallback_upgradeSpellFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeSpellFinish(val);
		}

				private void __onCallback_upgradeCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeCharacter(val);
		}

				private void __onCallback_upgradeCharacterFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeCharacterFinish(val);
		}

				private void __onCallback_upgradeLvlFinishNow(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeLvlFinishNow(val);
		}

				private void __onCallback_harvestResource(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onHarvestResource(val);
		}

				/// <summary>
				/// Status, then the seven target-base objects, ending with NHeros.
				/// </summary>
				private void __onCallback_pve(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			onPve(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, val);
		}

				/// <summary>
				/// The second NHeros read (myHeros) and the second NAllianceCharacters read
				/// (myAllianceCharacters) share types with earlier reads, so only their position
				/// separates the found player's data from the caller's.
				/// </summary>
				private void __onCallback_findOthers2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NCharacters myCharacters = NCharacters.readInstance(_in);
			NHeros myHeros = NHeros.readInstance(_in);
			NSpells mySpells = NSpells.readInstance(_in);
			NAllianceCharacters myAllianceCharacters = NAllianceCharacters.readInstance(_in);
			onFindOthers2(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, myCharacters, myHeros, mySpells, myAllianceCharacters, val);
		}

				private void __onCallback_beginAttack(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBeginAttack(val);
		}

				private void __onCallback_beginAttack2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBeginAttack2(val);
		}

				private void __onCallback_beginAttack3(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBeginAttack3(val);
		}

				private void __onCallback_beginAttack4(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBeginAttack4(val);
		}

				private void __onCallback_dropCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDropCharacter(val);
		}

				private void __onCallback_fireSpell(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onFireSpell(val);
		}

				private void __onCallback_dropAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDropAlliance(val);
		}

				private void __onCallback_destroyBuilding(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDestroyBuilding(val);
		}

				private void __onCallback_harvest(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onHarvest(val);
		}

				private void __onCallback_destroyTrap(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDestroyTrap(val);
		}

				private void __onCallback_dead(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDead(val);
		}

				private void __onCallback_attackFinish(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onAttackFinish(val);
		}

				/// <summary>
				/// Status, then NAttackMails; the mails and mailsForPage readers are identical
				/// apart from the handler they call.
				/// </summary>
				private void __onCallback_mailsSummary(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAttackMails mails = NAttackMails.readInstance(_in);
			onMailsSummary(mails, val);
		}

				private void __onCallback_mails(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAttackMails mails = NAttackMails.readInstance(_in);
			onMails(mails, val);
		}

				private void __onCallback_mailsForPage(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAttackMails mails = NAttackMails.readInstance(_in);
			onMailsForPage(mails, val);
		}

				private void __onCallback_destoryTombStone(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDestoryTombStone(val);
		}

				/// <summary>
				/// Reads NObstacles before NTraps, the reverse of the attack-target readers, and
				/// ends with two NHeros objects, fromHeros then toHeros.
				/// </summary>
				private void __onCallback_viewReport2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAttackReport report = NAttackReport.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings nBuildings = NBuildings.readInstance(_in);
			NObstacles nObstacles = NObstacles.readInstance(_in);
			NTraps nTraps = NTraps.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NAllianceCharacters offensiveAllianceCharacters = NAllianceCharacters.readInstance(_in);
			NHeros fromHeros = NHeros.readInstance(_in);
			NHeros toHeros = NHeros.readInstance(_in);
			onViewReport2(report, nUser, nBuildings, nObstacles, nTraps, decos, alliance, allianceCharacters, offensiveAllianceCharacters, fromHeros, toHeros, val);
		}

				/// <summary>
				/// Status, then nine objects with no traps or resource factories; NCharacters and
				/// NCharacterLvls sit between decos and alliance.
				/// </summary>
				private void __onCallback_viewUser2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings nBuildings = NBuildings.readInstance(_in);
			NObstacles nObstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NCharacters characters = NCharacters.readInstance(_in);
			NCharacterLvls characterLvls = NCharacterLvls.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			onViewUser2(nUser, nBuildings, nObstacles, decos, characters, characterLvls, alliance, allianceCharacters, heros, val);
		}

				/// <summary>
				/// Same types as findOthers2, but heros is read after allianceCharacters instead of
				/// after decos.
				/// </summary>
				private void __onCallback_revenge3(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			NCharacters myCharacters = NCharacters.readInstance(_in);
			NHeros myHeros = NHeros.readInstance(_in);
			NSpells mySpells = NSpells.readInstance(_in);
			NAllianceCharacters myAllianceCharacters = NAllianceCharacters.readInstance(_in);
			onRevenge3(nUser, buildings, resourceFactorys, traps, obstacles, decos, alliance, allianceCharacters, heros, myCharacters, myHeros, mySpells, myAllianceCharacters, val);
		}

				private void __onCallback_destroyAllianceCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDestroyAllianceCharacter(val);
		}

				private void __onCallback_attackGetPoint(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onAttackGetPoint(val);
		}

				private void __onCallback_attackSchedule(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onAttackSchedule(val);
		}

				private void __onCallback_attackEnd(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onAttackEnd(val);
		}

				/// <summary>
				/// Status, then an NAlliances collection.
				/// </summary>
				private void __onCallback_canJoinAlliances(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliances alliances = NAlliances.readInstance(_in);
			onCanJoinAlliances(alliances, val);
		}

				/// <summary>
				/// Reads only the status; no alliance list is decoded for this command.
				/// </summary>
				private void __onCallback_recommendAlliances(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRecommendAlliances(val);
		}

				/// <summary>
				/// Status, then the created NAlliance; the createAlliance2 reader is identical.
				/// </summary>
				private void __onCallback_createAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			onCreateAlliance(alliance, val);
		}

				private void __onCallback_createAlliance2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			onCreateAlliance2(alliance, val);
		}

				private void __onCallback_updateAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpdateAlliance(val);
		}

				private void __onCallback_updateAllianceGod(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpdateAllianceGod(val);
		}

				private void __onCallback_disbandAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDisbandAlliance(val);
		}

				/// <summary>
				/// Reads an NAlliances collection even though the local is named alliance.
				/// </summary>
				private void __onCallback_searchAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliances alliance = NAlliances.readInstance(_in);
			onSearchAlliance(alliance, val);
		}

				private void __onCallback_joinAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onJoinAlliance(val);
		}

				private void __onCallback_quitAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onQuitAlliance(val);
		}

				private void __onCallback_requestAllianceReinforce(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRequestAllianceReinforce(val);
		}

				private void __onCallback_reinforceAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onReinforceAlliance(val);
		}

				/// <summary>
				/// Status, then NJoinAllianceRequests.
				/// </summary>
				private void __onCallback_viewJoinRequest(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NJoinAllianceRequests requests = NJoinAllianceRequests.readInstance(_in);
			onViewJoinRequest(requests, val);
		}

				private void __onCallback_rejectJoinAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRejectJoinAlliance(val);
		}

				private void __onCallback_getNewJoinRequest(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NJoinAllianceRequests requests = NJoinAllianceRequests.readInstance(_in);
			onGetNewJoinRequest(requests, val);
		}

				private void __onCallback_agreeJoinAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onAgreeJoinAlliance(val);
		}

				private void __onCallback_getAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			onGetAlliance(alliance, val);
		}

				private void __onCallback_refreshAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			onRefreshAlliance(alliance, val);
		}

				private void __onCallback_viewAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			onViewAlliance(alliance, val);
		}

				/// <summary>
				/// Status, then NAllianceEvents.
				/// </summary>
				private void __onCallback_getAllianceEvent(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAllianceEvents events = NAllianceEvents.readInstance(_in);
			onGetAllianceEvent(events, val);
		}

				private void __onCallback_newAllianceEvent(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAllianceEvents events = NAllianceEvents.readInstance(_in);
			onNewAllianceEvent(events, val);
		}

				private void __onCallback_expelMember(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onExpelMember(val);
		}

				private void __onCallback_upgradeMember(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeMember(val);
		}

				/// <summary>
				/// Status, then NeedHelpRequests.
				/// </summary>
				private void __onCallback_getNeedHelps(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NeedHelpRequests requests = NeedHelpRequests.readInstance(_in);
			onGetNeedHelps(requests, val);
		}

				private void __onCallback_getNewNeedHelps(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NeedHelpRequests requests = NeedHelpRequests.readInstance(_in);
			onGetNewNeedHelps(requests, val);
		}

				/// <summary>
				/// Status, then NAllianceCharacters.
				/// </summary>
				private void __onCallback_getNAllianceCharacters(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAllianceCharacters cs = NAllianceCharacters.readInstance(_in);
			onGetNAllianceCharacters(cs, val);
		}

				private void __onCallback_complateTask(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onComplateTask(val);
		}

				private void __onCallback_sendGlobal(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendGlobal(val);
		}

				private void __onCallback_sendPrivate(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendPrivate(val);
		}

				private void __onCallback_sendPrivate2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendPrivate2(val);
		}

				/// <summary>
				/// Status, then NChats; every chat-fetch reader has this shape.
				/// </summary>
				private void __onCallback_getChats(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NChats chats = NChats.readInstance(_in);
			onGetChats(chats, val);
		}

				private void __onCallback_getNewChats(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NChats chats = NChats.readInstance(_in);
			onGetNewChats(chats, val);
		}

				private void __onCallback_getNewPrivateChats(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NChats chats = NChats.readInstance(_in);
			onGetNewPrivateChats(chats, val);
		}

				private void __onCallback_getAllianceChats(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NChats chats = NChats.readInstance(_in);
			onGetAllianceChats(chats, val);
		}

				private void __onCallback_sendAllianceChats(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendAllianceChats(val);
		}

				private void __onCallback_getNewAllianceChats(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NChats chats = NChats.readInstance(_in);
			onGetNewAllianceChats(chats, val);
		}

				private void __onCallback_feedback(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onFeedback(val);
		}

				/// <summary>
				/// Status, then NTopUsers.
				/// </summary>
				private void __onCallback_top(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NTopUsers topUser = NTopUsers.readInstance(_in);
			onTop(topUser, val);
		}

				/// <summary>
				/// Status, then NTopAlliances, stored in a local named topUser.
				/// </summary>
				private void __onCallback_topAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NTopAlliances topUser = NTopAlliances.readInstance(_in);
			onTopAlliance(topUser, val);
		}

				private void __onCallback_systemSet(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSystemSet(val);
		}

				/// <summary>
				/// Status, then an OutIntVal order id.
				/// </summary>
				private void __onCallback_newOrder(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutIntVal orderId = OutIntVal.readInstance(_in);
			onNewOrder(orderId, val);
		}

				/// <summary>
				/// Status, then NOrderNotifys, unlike the getDiamond2 reader, which takes an
				/// OutIntVal.
				/// </summary>
				private void __onCallback_getDiamond(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NOrderNotifys notifys = NOrderNotifys.readInstance(_in);
			onGetDiamond(notifys, val);
		}

				/// <summary>
				/// Status, then one OutIntVal.
				/// </summary>
				private void __onCallback_getDiamond2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutIntVal diamonds = OutIntVal.readInstance(_in);
			onGetDiamond2(diamonds, val);
		}

				private void __onCallback_getOrderNotifys(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NOrderNotifys notifys = NOrderNotifys.readInstance(_in);
			onGetOrderNotifys(notifys, val);
		}

				private void __onCallback_deleteOrderNotifys(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDeleteOrderNotifys(val);
		}

				private void __onCallback_quickenCharacter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onQuickenCharacter(val);
		}

				private void __onCallback_quickenSpell(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onQuickenSpell(val);
		}

				private void __onCallback_quickenResource(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onQuickenResource(val);
		}

				/// <summary>
				/// Status, then NMails.
				/// </summary>
				private void __onCallback_getEmail(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NMails mails = NMails.readInstance(_in);
			onGetEmail(mails, val);
		}

				private void __onCallback_receiveAttachment(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onReceiveAttachment(val);
		}

				private void __onCallback_getNewEmail(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NMails mails = NMails.readInstance(_in);
			onGetNewEmail(mails, val);
		}

				private void __onCallback_viewed(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onViewed(val);
		}

				private void __onCallback_deleteMail(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDeleteMail(val);
		}

				private void __onCallback_send(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSend(val);
		}

				private void __onCallback_sendAllianceMail(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendAllianceMail(val);
		}

				private void __onCallback_send2(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSend2(val);
		}

				/// <summary>
				/// Status, then NActivitys.
				/// </summary>
				private void __onCallback_getActivity(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NActivitys activitys = NActivitys.readInstance(_in);
			onGetActivity(activitys, val);
		}

				private void __onCallback_completeActivity(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onCompleteActivity(val);
		}

				/// <summary>
				/// Three OutIntVal reads in the order gold, elixir, diamond; the same type
				/// throughout means order is the only thing that pairs each amount with its name.
				/// </summary>
				private void __onCallback_refreshResource(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutIntVal gold = OutIntVal.readInstance(_in);
			OutIntVal elixir = OutIntVal.readInstance(_in);
			OutIntVal diamond = OutIntVal.readInstance(_in);
			onRefreshResource(gold, elixir, diamond, val);
		}

				private void __onCallback_activationCode(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onActivationCode(val);
		}

				private void __onCallback_buyHero(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuyHero(val);
		}

				private void __onCallback_restoreHeroLife(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRestoreHeroLife(val);
		}

				private void __onCallback_upgradeHero(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeHero(val);
		}

				private void __onCallback_restoreHeroSkill(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRestoreHeroSkill(val);
		}

				private void __onCallback_upgradeHeroSkill(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpgradeHeroSkill(val);
		}

				/// <summary>
				/// Status, then an OutIntVal id.
				/// </summary>
				private void __onCallback_refreshHeroSkill(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutIntVal id = OutIntVal.readInstance(_in);
			onRefreshHeroSkill(id, val);
		}

				private void __onCallback_updateHeroSkill(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onUpdateHeroSkill(val);
		}

				private void __onCallback_defendHero(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDefendHero(val);
		}

				private void __onCallback_dropHero(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onDropHero(val);
		}

				private void __onCallback_setDefeneHero(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetDefeneHero(val);
		}

				private void __onCallback_setFromHeroLife(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetFromHeroLife(val);
		}

				private void __onCallback_setToHeroLife(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetToHeroLife(val);
		}

				private void __onCallback_setFromHeroSkill(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetFromHeroSkill(val);
		}

				private void __onCallback_setToHeroSkill(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetToHeroSkill(val);
		}

				private void __onCallback_buyReserve(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBuyReserve(val);
		}

				/// <summary>
				/// Line-for-line the same decode as __onCallback_findOthers2, delivered to
				/// onFindOthersForMedal.
				/// </summary>
				private void __onCallback_findOthersForMedal(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			NBuildings buildings = NBuildings.readInstance(_in);
			NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
			NTraps traps = NTraps.readInstance(_in);
			NObstacles obstacles = NObstacles.readInstance(_in);
			NDecos decos = NDecos.readInstance(_in);
			NHeros heros = NHeros.readInstance(_in);
			NAlliance alliance = NAlliance.readInstance(_in);
			NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
			NCharacters myCharacters = NCharacters.readInstance(_in);
			NHeros myHeros = NHeros.readInstance(_in);
			NSpells mySpells = NSpells.readInstance(_in);
			NAllianceCharacters myAllianceCharacters = NAllianceCharacters.readInstance(_in);
			onFindOthersForMedal(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, myCharacters, myHeros, mySpells, myAllianceCharacters, val);
		}

				/// <summary>
				/// Status, then NAttackHistorys.
				/// </summary>
				private void __onCallback_attackHistory(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NAttackHistorys historys = NAttackHistorys.readInstance(_in);
			onAttackHistory(historys, val);
		}

				private void __onCallback_setClientId(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetClientId(val);
		}

				/// <summary>
				/// Status, then two OutStrVal values, uid before access_token.
				/// </summary>
				private void __onCallback_getUIDFor360(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutStrVal uid = OutStrVal.readInstance(_in);
			OutStrVal access_token = OutStrVal.readInstance(_in);
			onGetUIDFor360(uid, access_token, val);
		}

				/// <summary>
				/// Status, then one OutStrVal uid.
				/// </summary>
				private void __onCallback_getUIDForLenovo(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutStrVal uid = OutStrVal.readInstance(_in);
			onGetUIDForLenovo(uid, val);
		}

				private void __onCallback_inviteJoinAlliance(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onInviteJoinAlliance(val);
		}

				private void __onCallback_acceptedInvite(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onAcceptedInvite(val);
		}

				private void __onCallback_rejectInvite(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onRejectInvite(val);
		}

				private void __onCallback_sendInvite(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendInvite(val);
		}

				private void __onCallback_sendAttackQuit(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSendAttackQuit(val);
		}

				private void __onCallback_quit(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onQuit(val);
		}

				/// <summary>
				/// Status, then an NUser record only.
				/// </summary>
				private void __onCallback_refreshUserBase(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUser nUser = NUser.readInstance(_in);
			onRefreshUserBase(nUser, val);
		}

				/// <summary>
				/// Status, then an OutIntVal id.
				/// </summary>
				private void __onCallback_turntable(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			OutIntVal id = OutIntVal.readInstance(_in);
			onTurntable(id, val);
		}

				/// <summary>
				/// Status, then NTopOrderUsers.
				/// </summary>
				private void __onCallback_getOrderTop(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NTopOrderUsers topOrderUsers = NTopOrderUsers.readInstance(_in);
			onGetOrderTop(topOrderUsers, val);
		}

				private void __onCallback_saveMyInviter(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSaveMyInviter(val);
		}

				/// <summary>
				/// Status, then NUsers, the same type the loingCM reader decodes.
				/// </summary>
				private void __onCallback_getUsersForUid(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUsers users = NUsers.readInstance(_in);
			onGetUsersForUid(users, val);
		}

				private void __onCallback_beginEvpAttack(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onBeginEvpAttack(val);
		}

				private void __onCallback_endEvpAttack(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onEndEvpAttack(val);
		}

				/// <summary>
				/// Status, then NUsers.
				/// </summary>
				private void __onCallback_loingCM(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NUsers users = NUsers.readInstance(_in);
			onLoingCM(users, val);
		}

				/// <summary>
				/// Status, then an NCmUser; the ordinaryRegisterCM reader is identical.
				/// </summary>
				private void __onCallback_fastRegisterCM(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NCmUser cmUser = NCmUser.readInstance(_in);
			onFastRegisterCM(cmUser, val);
		}

				private void __onCallback_ordinaryRegisterCM(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			NCmUser cmUser = NCmUser.readInstance(_in);
			onOrdinaryRegisterCM(cmUser, val);
		}

				/// <summary>
				/// Status-only reader for setName.
				/// </summary>
				private void __onCallback_setName(Toolkit.B2Input _in)
		{
			ReturnStatus val = ReturnStatus.readInstance(_in);
			onSetName(val);
		}

	}

}
