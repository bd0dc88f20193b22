/*
 * Handles replies from the game server on the client side. Each override of CallCocServiceI takes
 * the decoded reply for one request. Handlers that carry data first convert the wire objects (the
 * N-prefixed types) with ObjTransto into the shared StorageStruct.my (the player's own state) or
 * StorageStruct.targert (another player's base being viewed or attacked). Only after that do they
 * call NPanelManager.topPanel.onNetwork with a string event key, the status code and a payload, so
 * the panel reads state that is already updated. The login handlers also store the session key and
 * start HeartBeat, whose replies come back through onHeartbeat.
 */
using System;
using Toolkit;
using CocService;
using System.IO;
using System.Collections;


/// <summary>
/// Reply callbacks for the service proxy; the base class owns the channel and the request side, and
/// calls these overrides when the matching reply arrives.
/// </summary>
public class CocServiceImpl : CallCocServiceI
{
	/// <summary>
	/// The channel is passed straight to the base class; this class keeps no fields of its own, so
	/// all state it touches is static and shared.
	/// </summary>
	public CocServiceImpl (TcpChannel chn) : base (chn)
	{
	}

	/// <summary>
	/// Gives the base class a fresh, empty buffer on every call, so no buffer is shared between two
	/// outgoing messages.
	/// </summary>
	public override MemoryStream getOutStream ()
	{
		return new MemoryStream ();
	}
	
	/// <summary>
	/// Pair of getOutStream: closes and disposes the buffer that was handed out, so the caller must
	/// not read or write it after this returns.
	/// </summary>
	public override void freeOutStream (MemoryStream baos)
	{
		baos.Close ();
		baos.Dispose ();
	}

	/// <summary>
	/// No fields are read here, so nothing about this object is restored from an incoming stream.
	/// </summary>
	public override void readObject (B2Input input)
	{
		
	}

	/// <summary>
	/// No fields are written here, so this object adds nothing to an outgoing stream.
	/// </summary>
	public override void writeObject (B2Output output)
	{
		
	}

	/// <summary>
	/// Logs the exception, with its stack trace, to the Unity console; nothing here reports the
	/// error to the player or resets any state.
	/// </summary>
	public void onError (Exception e)
	{
		UnityEngine.Debug.LogError (e);
		try {
		} catch (Exception) {
		}
	}
	
	/// <summary>
	/// The reply is accepted here, but neither shared state nor the panel is updated; the other
	/// empty handlers below behave the same way for their replies.
	/// </summary>
	public override void onPing (OutBoolVal outSucc, ReturnStatus val)
	{
		
	}

	public override void onBuildCharacter (ReturnStatus val)
	{
		
	}

	public override void onCancelBuilding (ReturnStatus val)
	{
		
	}

	public override void onCancelCharacter (ReturnStatus val)
	{
		
	}

	public override void onMoveBuilding (ReturnStatus val)
	{
		
	}

	public override void onBuildDeco (ReturnStatus val)
	{
		
	}

	public override void onBuildObstacle (ReturnStatus val)
	{
		
	}

	public override void onBuildTrap (ReturnStatus val)
	{
		
	}

	public override void onMoveDeco (ReturnStatus val)
	{
		
	}

	public override void onMoveTrap (ReturnStatus val)
	{
		
	}

	public override void onSellDeco (ReturnStatus val)
	{
		
	}

	public override void onSellTrap (ReturnStatus val)
	{
		
	}

	public override void onBuildSpell (ReturnStatus val)
	{
		
	}

	public override void onCancelSpell (ReturnStatus val)
	{
		
	}

	public override void onFastBuildCharacter (ReturnStatus val)
	{
		// The event key passed to the panel is chosen per reply and often differs from the method
		// name, so a panel matches replies by these exact strings; renaming a key here breaks the
		// panel that listens for it.
		NPanelManager.topPanel.onNetwork ("fastFinishTrainArmy", val.succ, val.msg);
	}

	public override void onFastBuildSpell (ReturnStatus val)
	{
		
	}

	public override void onHarvestResource (ReturnStatus val)
	{
		
	}

	public override void onBeginAttack (ReturnStatus val)
	{
		// Like most handlers, this one forwards the status code and the server's message text
		// unchanged and leaves it to the panel to decide success or failure.
		NPanelManager.topPanel.onNetwork ("beginAttackBack", val.succ, val.msg);
	}

	public override void onBuyShield (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("shopBuyShieldBack", val.succ, val.msg);
	}

	public override void onDestroyBuilding (ReturnStatus val)
	{
		
	}

	public override void onDestroyTrap (ReturnStatus val)
	{
		
	}

	public override void onFireSpell (ReturnStatus val)
	{
		
	}

	public override void onJoinAlliance (ReturnStatus val)
	{
		// The alliance replies here and below only notify the panel; any alliance data the panel
		// needs comes from the separate fetch handlers such as onGetAlliance.
		NPanelManager.topPanel.onNetwork ("onJoinAlliance", val.succ, val.msg);
	}

	public override void onQuitAlliance (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onQuitAlliance", val.succ, val.msg);
	}

	public override void onReinforceAlliance (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onReinforceAlliance", val.succ, val.msg);
	}

	public override void onRequestAllianceReinforce (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onRequestAllianceReinforce", val.succ, val.msg);
	}

	public override void onHeartbeat (NHeartBeat types, ReturnStatus val)
	{
		// Only the heartbeat payload goes to HeartBeat.callback; the status is dropped and the
		// panel is not notified, so the heartbeat loop started at login handles these replies by
		// itself.
		HeartBeat.callback (types);
	}

	public override void onCreateNetworkProcessingTime (ReturnStatus val)
	{
		
	}

	public override void onBuildFinish (ReturnStatus val)
	{
		// Finish replies only raise the event; the building or timer state is expected to be
		// refreshed by the panel or by a later fetch, not here.
		NPanelManager.topPanel.onNetwork ("finishBuild", val.succ, val.msg);
	}
	
	public override void onFinishNow (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("finishNow", val.succ, val.msg);
	}

	public override void onBuildSpellFinish (ReturnStatus val)
	{
	}

	public override void onCancelRemoveObstacle (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("cancelRemoveObsFinished", val.succ, val.msg);
	}

	public override void onRemoveObstacleFinish (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("removeObsFinished", val.succ, val.msg);
	}

	public override void onHarvest (ReturnStatus val)
	{
		// The harvest reply raises an event whose key says it belongs to the end of an attack, so
		// the panel that handles the end of an attack also handles this reply.
		NPanelManager.topPanel.onNetwork ("endAttackHarvest", val.succ, val.msg);
	}

	public override void onBuildCharacterFinish (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("finishOneNewArmy", val.succ, val.msg);
	}

	public override void onAttackFinish (ReturnStatus val)
	{
		
	}

	public override void onSearchAlliance (NAlliances alliance, ReturnStatus val)
	{
		// The converted list replaces searchAllians wholesale, so each search result drops the
		// previous one rather than adding to it.
		StorageStruct.my.searchAllians = ObjTransto.toStAlliances (alliance);
		NPanelManager.topPanel.onNetwork ("onSearchAlliance", val.succ, val.msg);
	}

	public override void onUpgradeCharacterFinish (ReturnStatus val)
	{
		
	}

	public override void onUpgradeCharacter (ReturnStatus val)
	{
		
	}

	public override void onUpgradeSpellFinish (ReturnStatus val)
	{
		
	}

	public override void onUpgradeSpell (ReturnStatus val)
	{
		
	}

	public override void onSessionTimeOut (ReturnStatus val)
	{
		
	}

	public override void onBuy (ReturnStatus val)
	{
		// Shop replies use keys ending in "Back"; the panel compares these exact strings, as with
		// every other key.
		NPanelManager.topPanel.onNetwork ("shopBuy", val.succ, val.msg);
	}

	public override void onDeleteUser (ReturnStatus val)
	{
		
	}
	
	public override void onDropCharacter(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("dropArmyBack", val.succ, val.msg);
	}
	
	public override void onBuyDiamond(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("shopBuyDiamondBack", val.succ, val.msg);
	}
	
	public override void onBuyResource(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("shopBuyResourceBack", val.succ, val.msg);
	}

	public override void onUpgradeBuilding (ReturnStatus val)
	{
		
	}
	
	public override void onRemoveObstacle(ReturnStatus val)
	{
	}

	public override void onBuildBuilding(ReturnStatus val)
	{
	}
	
	public override void onRemoveObstacleFinishNow(ReturnStatus val)
	{
	}

	public override void onComplateTask (ReturnStatus val)
	{
		// The key keeps the spelling "Complate" from the method name; the listener must use the
		// same spelling.
		NPanelManager.topPanel.onNetwork ("onComplateTaskBack", val.succ, val.msg);
	}

	public override void onUpgradeLvlFinishNow (ReturnStatus val)
	{
		
	}

	public override void onGetChats (NChats chats, ReturnStatus val)
	{
		// The full fetch uses toChats while the "new" handlers use toNewChats; in both cases the
		// return value is assigned back to my.chats, which replaces the reference.
		StorageStruct.my.chats = ObjTransto.toChats (chats);
		NPanelManager.topPanel.onNetwork ("onGetChatsBack", val.succ, val.msg);
	}

	public override void onGetNewChats (NChats chats, ReturnStatus val)
	{
		StorageStruct.my.chats = ObjTransto.toNewChats (chats);
		NPanelManager.topPanel.onNetwork ("onGetNewChatsBack", val.succ, val.msg);
	}

	public override void onSendGlobal (ReturnStatus val)
	{
	}

	public override void onDead (ReturnStatus val)
	{
		
	}

	public override void onMails (NAttackMails mails, ReturnStatus val)
	{
		// The converter is given the whole StorageStruct.my and writes the mails into it itself,
		// so there is no assignment here.
		ObjTransto.toStAttackMails (StorageStruct.my, mails);
		NPanelManager.topPanel.onNetwork ("mailsBack", val.succ, val.msg);
	}

	public override void onDestoryTombStone (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onDestoryTombStone", val.succ, val.msg);
	}

	public override void onCreateAlliance (NAlliance alliance, ReturnStatus val)
	{
		// The player's own alliance is replaced by the converted one; onGetAlliance,
		// onRefreshAlliance and onCreateAlliance2 write the same field.
		StorageStruct.my.alliance = ObjTransto.toStAlliance (alliance);
		NPanelManager.topPanel.onNetwork ("onCreateAlliance", val.succ, val.msg);
	}

	public override void onSystemSet (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onSystemSetBack", val.succ, val.msg);
	}

	public override void onTop (NTopUsers topUser, ReturnStatus val)
	{
		// Leaderboard data is stored before notifying, so the panel can render my.playerTops as
		// soon as the "onPlayerTopsBack" event arrives.
		StorageStruct.my.playerTops = ObjTransto.toPlayerTops (topUser);
		NPanelManager.topPanel.onNetwork ("onPlayerTopsBack", val.succ, val.msg);
	}

	public override void onPve (NUser nUser, NBuildings buildings, NResourceFactorys resourceFactorys, NTraps traps, NObstacles obstacles, NDecos decos, NHeros heros, ReturnStatus val)
	{
		// A new StUser replaces any earlier target, so a panel that kept the old reference will
		// not see this reply's data.
		StorageStruct.targert = new StUser ();
		// isPVE is set before toUser fills the object, and this handler is the only one here that
		// sets it; targets built by the other handlers keep whatever a new StUser holds by
		// default.
		StorageStruct.targert.isPVE = true;
		// The two null arguments fill parameters of this toUser overload for which the PvE reply
		// carries no data.
		ObjTransto.toUser (nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, null, null, StorageStruct.targert);
		NPanelManager.topPanel.onNetwork ("onPveBack", val.succ, val.msg);
	}

	public override void onFeedback (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onFeedbackBack", val.succ, val.msg);
	}

	public override void onLogin (NSession nSession, NUser nUser, NBuildings buildings, NResourceFactorys resourceFactorys, NCharacterFactorys characterFactorys, NSpellfactorys spellfactorys, NLaboratoryfactory laboratoryfactory, NTraps traps, NObstacles obstacles, NDecos decos, NCharacters characters, NHeros heros, NSpells spells, NAttackMails attackMails, NAlliance alliance, NAllianceCharacters allianceCharacters, NCharacterLvls characterLvls, NSpellLvls spellLvls, NShields shields, NNpcs npcs, NTasks tasks, OutIntVal cdTime, ReturnStatus val)
	{
		// A status of zero or more counts as success. Any negative status skips the session key,
		// the state load and the heartbeat, but the panel is still told.
		if (val.succ >= 0) {
			// The session key goes into the static field on the base class, so it is shared by
			// every proxy instance and is what later requests can read.
			CallCocServiceI.__uid = nSession.sessionKey;
			// The player state is rebuilt only when the cooldown is zero or negative. For example,
			// succ 0 with cdTime 30 stores the session and starts the heartbeat but leaves
			// StorageStruct.my as it was, and the panel receives 30.
			if (cdTime.val <= 0) {
				ObjTransto.toUser (nUser, buildings, resourceFactorys, characterFactorys, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, spellfactorys, laboratoryfactory, shields, null, npcs, tasks, StorageStruct.my);
			}
			// The heartbeat starts on any successful login, even during a cooldown when no state
			// was loaded.
			HeartBeat.start ();
		}
		// Unlike most handlers, this one passes the cooldown value as the payload instead of
		// val.msg, so the panel can show the wait time.
		NPanelManager.topPanel.onNetwork ("onLogin", val.succ, cdTime.val);
	}

	public override void onNewOrder (OutIntVal orderId, ReturnStatus val)
	{
		// The new order id is the payload; the panel reads it from the third argument, not from a
		// message string.
		NPanelManager.topPanel.onNetwork("onGetNewOrderIdBack", val.succ, orderId.val);
	}

	public override void onGuide (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onGuideTaskBack", val.succ, val.msg);
	}

	public override void onSetName (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onSetNameBack", val.succ, val.msg);
	}

	public override void onQuickenCharacter (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onQuickenCharacterBack", val.succ, val.msg);
	}

	public override void onQuickenResource (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onQuickenResourceBack", val.succ, val.msg);
	}

	public override void onQuickenSpell (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onQuickenSpellBack", val.succ, val.msg);
	}

	public override void onSendPrivate (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onSendPrivateBack", val.succ, val.msg);
	}

	public override void onGetNewPrivateChats (NChats chats, ReturnStatus val)
	{
		// Private chats are stored in the same my.chats field as global and alliance chats, so the
		// most recent fetch of any kind is what the field holds.
		StorageStruct.my.chats = ObjTransto.toNewChats (chats);
		NPanelManager.topPanel.onNetwork ("onGetNewPrivateChats", val.succ, val.msg);
	}

	public override void onRandomName (OutStrVal name, ReturnStatus val)
	{
		// The generated name goes to the panel as the payload and is not stored in StorageStruct.
		NPanelManager.topPanel.onNetwork ("onRandomNameBack", val.succ, name.val);
	}

	public override void onDeleteMail (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onDeleteMailBack", val.succ, val.msg);
	}

	public override void onSend (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onSendEmailBack", val.succ, val.msg);
	}

	public override void onViewed (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onViewedEmailBack", val.succ, val.msg);
	}

	public override void onGetEmail (NMails mails, ReturnStatus val)
	{
		// Full and new-mail fetches both pass through toUserMails into StorageStruct.my; only the
		// event key tells the panel which one arrived.
		ObjTransto.toUserMails (StorageStruct.my, mails);
		NPanelManager.topPanel.onNetwork ("onGetEmailBack", val.succ, val.msg);
	}

	public override void onSend2 (ReturnStatus val)
	{
		// Sends the same key as onSend, so one panel handler covers both send variants.
		NPanelManager.topPanel.onNetwork ("onSendEmailBack", val.succ, val.msg);
	}

	public override void onSendPrivate2 (ReturnStatus val)
	{
		// Sends the same key as onSendPrivate, so one panel handler covers both.
		NPanelManager.topPanel.onNetwork ("onSendPrivateBack", val.succ, val.msg);
	}

	public override void onGetNewEmail (NMails mails, ReturnStatus val)
	{
		ObjTransto.toUserMails (StorageStruct.my, mails);
		NPanelManager.topPanel.onNetwork ("onGetNewEmail", val.succ, val.msg);
	}

	public override void onCompleteActivity (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onCompleteActivity", val.succ, val.msg);
	}

	public override void onGetActivity (NActivitys activitys, ReturnStatus val)
	{
		// The activity list is replaced with the converted result before the panel is notified.
		StorageStruct.my.activitys = ObjTransto.toStActivitys (activitys);
		NPanelManager.topPanel.onNetwork ("onGetActivity", val.succ, val.msg);
	}
	
	public override void onAgreeJoinAlliance(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onAgreeJoinAlliance", val.succ, val.msg);
	}
	
	public override void onRejectJoinAlliance(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onRejectJoinAlliance", val.succ, val.msg);
	}
	
	public override void onViewAlliance(NAlliance alliance, ReturnStatus val)
	{
		// A viewed alliance goes into visitAlliance, kept apart from my.alliance, so viewing
		// another alliance does not overwrite the player's own.
		StorageStruct.my.visitAlliance = ObjTransto.toStAlliance(alliance);
		NPanelManager.topPanel.onNetwork ("onViewAlliance", val.succ, val.msg);
	}
	
	public override void onViewJoinRequest(NJoinAllianceRequests requests, ReturnStatus val)
	{
		// The existing request list is passed in and the result assigned back; whether new
		// requests are merged or replace the list is decided by the converter. onGetNewJoinRequest
		// uses the same call.
		StorageStruct.my.clanJoinRequests = ObjTransto.toStJoinClanRequests(StorageStruct.my.clanJoinRequests,requests);
		NPanelManager.topPanel.onNetwork ("onViewJoinRequest", val.succ, val.msg);
	}
	
	public override void onDisbandAlliance(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onDisbandAlliance", val.succ, val.msg);
	}
	
	public override void onTopAlliance(NTopAlliances topUser, ReturnStatus val)
	{
		StorageStruct.my.clanTops = ObjTransto.toClanTops(topUser);
		NPanelManager.topPanel.onNetwork ("onTopAlliance", val.succ, val.msg);
	}
	
	public override void onGetNewJoinRequest(NJoinAllianceRequests requests, ReturnStatus val)
	{
		StorageStruct.my.clanJoinRequests = ObjTransto.toStJoinClanRequests(StorageStruct.my.clanJoinRequests,requests);
		NPanelManager.topPanel.onNetwork ("onGetNewJoinRequest", val.succ, val.msg);
	}
	
	public override void onGetAllianceEvent(NAllianceEvents events, ReturnStatus val)
	{
		// The current event list is handed to toStClanEvents and its return value becomes the new
		// list; the full fetch and the push of new events share this path.
		StorageStruct.my.clanEvents = ObjTransto.toStClanEvents(StorageStruct.my.clanEvents, events);
		NPanelManager.topPanel.onNetwork ("onGetAllianceEvent", val.succ, val.msg);
	}
	
	public override void onNewAllianceEvent(NAllianceEvents events, ReturnStatus val)
	{
		StorageStruct.my.clanEvents = ObjTransto.toStClanEvents(StorageStruct.my.clanEvents, events);
		NPanelManager.topPanel.onNetwork ("onNewAllianceEvent", val.succ, val.msg);
	}
	
	public override void onGetAlliance(NAlliance alliance, ReturnStatus val)
	{
		StorageStruct.my.alliance = ObjTransto.toStAlliance(alliance);
		NPanelManager.topPanel.onNetwork ("onGetAlliance", val.succ, val.msg);
	}

	public override void onRefreshAlliance(NAlliance alliance, ReturnStatus val)
	{
		StorageStruct.my.alliance = ObjTransto.toStAlliance(alliance);
		NPanelManager.topPanel.onNetwork ("onRefreshAlliance", val.succ, val.msg);
	}
	
	public override void onExpelMember(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onExpelMember", val.succ, val.msg);
	}
	
	public override void onUpgradeMember(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onUpgradeMember", val.succ, val.msg);
	}
	
	public override void onGetAllianceChats(NChats chats, ReturnStatus val)
	{
		// Both alliance chat handlers use toNewChats and overwrite my.chats, the same field the
		// other chat handlers write.
		StorageStruct.my.chats = ObjTransto.toNewChats (chats);
		NPanelManager.topPanel.onNetwork ("onGetAllianceChats", val.succ, val.msg);
	}
	
	public override void onGetNewAllianceChats(NChats chats, ReturnStatus val)
	{
		StorageStruct.my.chats = ObjTransto.toNewChats (chats);
		NPanelManager.topPanel.onNetwork ("onGetNewAllianceChats", val.succ, val.msg);
	}
	
	public override void onSendAllianceChats(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onSendAllianceChats", val.succ, val.msg);
	}
	
	public override void onGetNAllianceCharacters(NAllianceCharacters cs, ReturnStatus val)
	{
		// The existing allianceCharacters list goes to the converter; the attack-search handlers
		// below pass null instead, which gives the converter no current list to work from.
		StorageStruct.my.allianceCharacters = ObjTransto.toStAllianceCharacters(StorageStruct.my.allianceCharacters, cs);
		NPanelManager.topPanel.onNetwork ("onGetNAllianceCharacters", val.succ, val.msg);
	}
	
	public override void onGetNeedHelps(NeedHelpRequests requests, ReturnStatus val)
	{
		// Requests for troops follow the same pattern: the current list goes in and the
		// converter's result replaces it.
		StorageStruct.my.clanRequestTroops = ObjTransto.toStClanRequestTroops(StorageStruct.my.clanRequestTroops,requests);
		NPanelManager.topPanel.onNetwork ("onGetNeedHelps", val.succ, val.msg);
	}
	
	public override void onGetNewNeedHelps(NeedHelpRequests requests, ReturnStatus val)
	{
		StorageStruct.my.clanRequestTroops = ObjTransto.toStClanRequestTroops(StorageStruct.my.clanRequestTroops,requests);
		NPanelManager.topPanel.onNetwork ("onGetNewNeedHelps", val.succ, val.msg);
	}
	

	public override void onDropAlliance (ReturnStatus val)
	{
	}

	public override void onUpdateAlliance (ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onUpdateAlliance", val.succ, val.msg);
	}
	
	public override void onDestroyAllianceCharacter (ReturnStatus val)
	{

	}
	
	public override void onRefreshResource(OutIntVal gold, OutIntVal elixir, OutIntVal diamond, ReturnStatus val)
	{
		// The payload is a three-element array in fixed order: index 0 gold, 1 elixir, 2 diamond.
		// A panel reading it must use the same order.
		NPanelManager.topPanel.onNetwork ("onRefreshResource", val.succ, 
			new int[3]{gold.val, elixir.val, diamond.val});
	}
	
	public override void onGetDiamond(NOrderNotifys notifys, ReturnStatus val)
	{
		// The order notices are converted to an ArrayList and passed as the payload; nothing is
		// stored in StorageStruct.
		ArrayList b = ObjTransto.toOrderNotifys(notifys);
		NPanelManager.topPanel.onNetwork ("onGetDiamondBack", val.succ, b);
	}
	
	public override void onDeleteOrderNotifys(ReturnStatus val)
	{
		// The status code is sent both as the code and as the payload, since this reply carries no
		// message data.
		NPanelManager.topPanel.onNetwork ("onDeleteOrderNotifys", val.succ, val.succ);
	}
	
	public override void onGetOrderNotifys(NOrderNotifys notifys, ReturnStatus val)
	{
		ArrayList b = ObjTransto.toOrderNotifys(notifys);
		// Same conversion as onGetDiamond, under its own event key.
		NPanelManager.topPanel.onNetwork ("onGetOrderNotifys", val.succ, b);
	}
	
	public override void onAttackGetPoint(ReturnStatus val)
	{
	}
	
	public override void onAttackSchedule(ReturnStatus val)
	{
	}
	
	public override void onAttackEnd(ReturnStatus val)
	{
	}
	
	public override void onBeginAttack2(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onBeginAttack2", val.succ, val.msg);
	}
	
	public override void onBeginAttack3(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onBeginAttack3", val.succ, val.msg);	
	}
	
	public override void onSendAllianceMail(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onSendAllianceMail", val.succ, val.msg);	
	}
	
	public override void onMoveBuildings(ReturnStatus val)
	{
	}
	
	public override void onActivationCode(ReturnStatus val)
	{
		
		NPanelManager.topPanel.onNetwork("onActivationCode", val.succ, val.msg);
	}
	
	public override void onBuyHero(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onBuyHero", val.succ, val.msg);
	}
	
	public override void onDefendHero(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onDefendHero", val.succ, val.msg);
	}
	
	public override void onRestoreHeroLife(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onRestoreHeroLife", val.succ, val.msg);
	}
	
	public override void onRestoreHeroSkill(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onRestoreHeroSkill", val.succ, val.msg);	
	}
	
	public override void onUpdateHeroSkill(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onUpdateHeroSkill", val.succ, val.msg);	
	}
	
	public override void onUpgradeHeroSkill(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onUpgradeHeroSkill", val.succ, val.msg);
	}
	
	public override void onUpgradeHero(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onUpgradeHero", val.succ, val.msg);	
	}
	
	public override void onRefreshHeroSkill(OutIntVal id, ReturnStatus val)
	{
		// The refreshed skill id is the payload, so the panel gets the id directly.
		NPanelManager.topPanel.onNetwork("onRefreshHeroSkill", val.succ, id.val);		
	}
	
	public override void onDropHero(ReturnStatus val)
	{
	}
	
	public override void onSetDefeneHero(ReturnStatus val)
	{
	}
	
	public override void onSetFromHeroLife(ReturnStatus val)
	{
	}
	public override void onSetFromHeroSkill(ReturnStatus val)
	{
	}
	
	public override void onSetToHeroLife(ReturnStatus val)
	{
	}
	
	public override void onSetToHeroSkill(ReturnStatus val)
	{
	}
	
	public override void onMailsForPage(NAttackMails mails, ReturnStatus val)
	{
		// Paged attack mails go through the same converter as onMails, writing into
		// StorageStruct.my.
		ObjTransto.toStAttackMails(StorageStruct.my, mails);
		NPanelManager.topPanel.onNetwork ("onMailsForPage", val.succ, val.msg);	
	}
	
	public override void onViewReport2(NAttackReport report, NUser nUser, NBuildings nBuildings, NObstacles nObstacles, NTraps nTraps, NDecos decos, NAlliance alliance, NAllianceCharacters allianceCharacters, NAllianceCharacters offensiveAllianceCharacters, NHeros fromHeros, NHeros toHeros, ReturnStatus val)
	{
		// A report replay replaces the target with a new StUser and does not set isPVE.
		StorageStruct.targert = new StUser();
		// This toUser overload gets null in place of resource factories, and receives the report
		// together with the defending and attacking heroes and alliance troops, all written into
		// the target.
		ObjTransto.toUser(nUser, nBuildings, null, nTraps, nObstacles, decos, toHeros, alliance, allianceCharacters, offensiveAllianceCharacters, fromHeros, report, StorageStruct.targert);
		NPanelManager.topPanel.onNetwork("onViewReport2", val.succ, val.msg);
	}
	
	public override void onViewUser2(NUser nUser, NBuildings nBuildings, NObstacles nObstacles, NDecos decos, NCharacters characters, NCharacterLvls characterLvls, NAlliance alliance, NAllianceCharacters allianceCharacters, NHeros heros, ReturnStatus val)
	{
		StorageStruct.targert = new StUser();
		// A different toUser overload that, judging by its arguments, also takes characters and
		// their levels and no traps or resource factories, so a profile being viewed is filled
		// from those parts only.
		ObjTransto.toUser (nUser, nBuildings, nObstacles, decos, characters, 
				characterLvls, alliance, allianceCharacters, heros, StorageStruct.targert);
		NPanelManager.topPanel.onNetwork ("onViewUser2", val.succ, val.msg);
	}
	
	public override void onMailsSummary(NAttackMails mails, ReturnStatus val)
	{
		// The summary mails go to toBeFightedData, a converter other than the one used for full
		// mail lists, which writes into StorageStruct.my.
		ObjTransto.toBeFightedData(StorageStruct.my, mails);
		NPanelManager.topPanel.onNetwork ("onMailsSummary", val.succ, val.msg);	
	}
	
	public override void onUnlock(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onUnlock", val.succ, val.msg);
	}
	
	public override void onBuyReserve(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onBuyReserve", val.succ, val.msg);		
	}
	
	public override void onAttackHistory(NAttackHistorys historys, ReturnStatus val)
	{
		// The history is stored only when both the wrapper and its array are non-null; otherwise
		// the previous my.attackHistorys stays.
		if (historys != null && historys.historys != null) {
			// The array from the reply is stored as it is, without any ObjTransto conversion,
			// unlike the other lists.
			StorageStruct.my.attackHistorys = historys.historys;
		}
		NPanelManager.topPanel.onNetwork ("onAttackHistory", val.succ, val.msg);	
	}
	
	public override void onBeginAttack4(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onBeginAttack4", val.succ, val.msg);
	}
	
	public override void onSetClientId(ReturnStatus val)
	{
	}
	
	public override void onGetUIDFor360(OutStrVal uid, OutStrVal access_token, ReturnStatus val)
	{
		// The access token is saved on the channel's static self instance before the panel is
		// notified, so the panel's handler can already use it; the uid goes only to the panel.
		Channel360.self.accessToken = access_token.val;
		NPanelManager.topPanel.onNetwork("onGetUIDFor360", val.succ, uid.val);
	}
	
	public override void onAcceptedInvite(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onAcceptedInvite", val.succ, val.msg);	
	}
	
	public override void onInviteJoinAlliance(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onInviteJoinAlliance", val.succ, val.msg);
	}
	
	public override void onRejectInvite(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onRejectInvite", val.succ, val.msg);	
	}
	
	public override void onSendInvite(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onSendInvite", val.succ, val.msg);		
	}
	
	public override void onFindOthers2(CocService.NUser nUser, CocService.NBuildings buildings, CocService.NResourceFactorys resourceFactorys, CocService.NTraps traps, CocService.NObstacles obstacles, CocService.NDecos decos, CocService.NHeros heros, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, CocService.NCharacters myCharacters, CocService.NHeros myHeros, CocService.NSpells mySpells, CocService.NAllianceCharacters myAllianceCharacters, CocService.ReturnStatus val)
	{
		// The target base is rebuilt from the reply whatever the status, so even on failure
		// targert is replaced.
		StorageStruct.targert = new StUser();
		ObjTransto.toUser(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, StorageStruct.targert);
		// Only status 0 or 1 replaces the player's own army, heroes and spells. For example, with
		// succ 2 the target is rebuilt but StorageStruct.my keeps its previous troops.
		if (val.succ == 0 || val.succ == 1) {
			StorageStruct.my.characters = ObjTransto.toStCharacters(myCharacters);
			StorageStruct.my.heros = ObjTransto.toStHeroes(myHeros);
			StorageStruct.my.spells = ObjTransto.toStSpells(mySpells);
			// Passing null as the existing list means this call gets no current list to merge
			// with, unlike onGetNAllianceCharacters.
			StorageStruct.my.allianceCharacters = ObjTransto.toStAllianceCharacters(null, myAllianceCharacters);
		}
		NPanelManager.topPanel.onNetwork ("onFindOthers2", val.succ, val.msg);
	}
	
	public override void onFindOthersForMedal(CocService.NUser nUser, CocService.NBuildings buildings, CocService.NResourceFactorys resourceFactorys, CocService.NTraps traps, CocService.NObstacles obstacles, CocService.NDecos decos, CocService.NHeros heros, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, CocService.NCharacters myCharacters, CocService.NHeros myHeros, CocService.NSpells mySpells, CocService.NAllianceCharacters myAllianceCharacters, CocService.ReturnStatus val)
	{
		// Same steps as onFindOthers2: build the target, refresh the player's own troops on status
		// 0 or 1, then notify.
		StorageStruct.targert = new StUser();
		ObjTransto.toUser(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, StorageStruct.targert);
		if (val.succ == 0 || val.succ == 1) {
			StorageStruct.my.characters = ObjTransto.toStCharacters(myCharacters);
			StorageStruct.my.heros = ObjTransto.toStHeroes(myHeros);
			StorageStruct.my.spells = ObjTransto.toStSpells(mySpells);
			StorageStruct.my.allianceCharacters = ObjTransto.toStAllianceCharacters(null, myAllianceCharacters);
		}
		NPanelManager.topPanel.onNetwork ("onFindOthersForMedal", val.succ, val.msg);
	}
	
	public override void onRevenge3(CocService.NUser nUser, CocService.NBuildings buildings, CocService.NResourceFactorys resourceFactorys, CocService.NTraps traps, CocService.NObstacles obstacles, CocService.NDecos decos, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, CocService.NHeros heros, CocService.NCharacters myCharacters, CocService.NHeros myHeros, CocService.NSpells mySpells, CocService.NAllianceCharacters myAllianceCharacters, CocService.ReturnStatus val)
	{

		StorageStruct.targert = new StUser();
		// Here too the target is rebuilt before the status is checked, so it is replaced even when
		// the own-troop refresh is skipped.
		ObjTransto.toUser(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, StorageStruct.targert);
		if (val.succ == 0 || val.succ == 1) {
			StorageStruct.my.characters = ObjTransto.toStCharacters(myCharacters);
			StorageStruct.my.heros = ObjTransto.toStHeroes(myHeros);
			StorageStruct.my.spells = ObjTransto.toStSpells(mySpells);
			StorageStruct.my.allianceCharacters = ObjTransto.toStAllianceCharacters(null, myAllianceCharacters);
		}
			
		NPanelManager.topPanel.onNetwork ("onRevenge3", val.succ, val.msg);
	}
	
	public override void onCanJoinAlliances(NAlliances alliance, ReturnStatus val)
	{
		// Alliances the player can join are stored in joinAllians, kept apart from the search
		// results in searchAllians.
		StorageStruct.my.joinAllians = ObjTransto.toStAlliances(alliance);
		NPanelManager.topPanel.onNetwork ("onCanJoinAlliances", val.succ, val.msg);
	}
	
	public override void onRecommendAlliances(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onRecommendAlliances", val.succ, val.msg);
	}
	
	public override void onCreateAlliance2(NAlliance alliance, ReturnStatus val)
	{
		StorageStruct.my.alliance = ObjTransto.toStAlliance (alliance);
		NPanelManager.topPanel.onNetwork ("onCreateAlliance2", val.succ, val.msg);
	}
	
	public override void onGetDiamond2(OutIntVal diamonds, ReturnStatus val)
	{
		// The diamond count is the payload and is not written into StorageStruct.
		NPanelManager.topPanel.onNetwork ("onGetDiamond2", val.succ, diamonds.val);
	}
	
	public override void onUpdateAllianceGod(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onUpdateAllianceGod", val.succ, val.msg);
	}
	
	public override void onGoHome(NSession nSession, NUser nUser, NBuildings buildings, NResourceFactorys resourceFactorys, NCharacterFactorys characterFactorys, NSpellfactorys spellfactorys, NLaboratoryfactory laboratoryfactory, NTraps traps, NObstacles obstacles, NDecos decos, NCharacters characters, NHeros heros, NSpells spells, NAttackMails attackMails, NAlliance alliance, NAllianceCharacters allianceCharacters, NCharacterLvls characterLvls, NSpellLvls spellLvls, NShields shields, NNpcs npcs, NTasks tasks, OutIntVal cdTime, ReturnStatus val)
	{
		// Both checks must pass before state is reloaded: a non-negative status and a cooldown of
		// zero or less. Unlike the login handlers, this one neither stores a session key nor
		// starts the heartbeat.
		if (val.succ >= 0 && cdTime.val <= 0) {
			ObjTransto.toUser(nUser, buildings, resourceFactorys, characterFactorys, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, spellfactorys, laboratoryfactory, shields, null, npcs, tasks, StorageStruct.my);
		}
		// As in login, the panel receives the cooldown value rather than a message.
		NPanelManager.topPanel.onNetwork ("onGoHome", val.succ, cdTime.val);
	}
	
	public override void onSendAttackQuit(ReturnStatus val)
	{
	}
	
	public override void onQuit(ReturnStatus val)
	{
	}
	
	public override void onGetUIDForLenovo(OutStrVal uid, ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onGetUIDForLenovo", val.succ, uid.val);
	}
	
	public override void onForgetUIDForIOS(OutStrVal uid, ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onForgetUIDForIOS", val.succ, uid.val);
	}
	
	public override void onReceiveAttachment(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onReceiveAttachment", val.succ, val.msg);
	}
	
	public override void onRefreshUserBase(NUser nUser, ReturnStatus val)
	{
		// toStUserAttr updates the basic attributes of the existing StorageStruct.my in place,
		// leaving buildings and troops as they are.
		ObjTransto.toStUserAttr (nUser, StorageStruct.my);
		NPanelManager.topPanel.onNetwork ("onRefreshUserBase", val.succ, val.msg);
	}
	
	public override void onGetOrderTop(NTopOrderUsers topOrderUsers, ReturnStatus val)
	{
		// The ranking list replaces pmoneyTops before the panel is notified.
		StorageStruct.my.pmoneyTops = ObjTransto.toPMoneyTops(topOrderUsers);
		NPanelManager.topPanel.onNetwork ("onGetOrderTop", val.succ, val.msg);
	}
	
	public override void onTurntable(OutIntVal id, ReturnStatus val)
	{
		// The id from the reply is the payload of the event.
		NPanelManager.topPanel.onNetwork ("onTurntable", val.succ, id.val);
	}
	
	public override void onSaveMyInviter(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork("onSaveMyInviter", val.succ, val.msg);
	}
	
	public override void onLoginUser(NSession nSession, NUser nUser, NBuildings buildings, NResourceFactorys resourceFactorys, NCharacterFactorys characterFactorys, NSpellfactorys spellfactorys, NLaboratoryfactory laboratoryfactory, NTraps traps, NObstacles obstacles, NDecos decos, NCharacters characters, NHeros heros, NSpells spells, NAttackMails attackMails, NAlliance alliance, NAllianceCharacters allianceCharacters, NCharacterLvls characterLvls, NSpellLvls spellLvls, NShields shields, NNpcs npcs, NTasks tasks, OutIntVal cdTime, ReturnStatus val)
	{
		// Same flow as onLogin: a non-negative status stores the session key and starts the
		// heartbeat, and the state load is also gated on the cooldown.
		if (val.succ >= 0) {
			CallCocServiceI.__uid = nSession.sessionKey;
			if (cdTime.val <= 0) {
				ObjTransto.toUser (nUser, buildings, resourceFactorys, characterFactorys, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, spellfactorys, laboratoryfactory, shields, null, npcs, tasks, StorageStruct.my);
			}
			HeartBeat.start ();
		}
		// The event key is the only difference from onLogin, so each panel can tell which login
		// call answered.
		NPanelManager.topPanel.onNetwork ("onLoginUser", val.succ, cdTime.val);
	}

	public override void onGetUsersForUid(NUsers users, ReturnStatus val)
	{
		// The users array is read straight from the reply, so the reply object must not be null;
		// nothing is stored in StorageStruct.
		NPanelManager.topPanel.onNetwork ("onGetUsersForUid", val.succ, users.users);
	}
	
	public override void onBeginEvpAttack(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onBeginEvpAttack", val.succ, val.msg);
	}
	
	public override void onEndEvpAttack(ReturnStatus val)
	{
		NPanelManager.topPanel.onNetwork ("onEndEvpAttack", val.succ, val.msg);
	}
	
	public override void onLoingCM(NUsers users, ReturnStatus val)
	{
		// Passes the array of users to the panel, the same way onGetUsersForUid does.
		NPanelManager.topPanel.onNetwork ("onLoingCM", val.succ, users.users);
	}
	
	public override void onFastRegisterCM(NCmUser cmUser, ReturnStatus val)
	{
		// The whole reply object is the payload, unlike the handlers that pass a single field.
		NPanelManager.topPanel.onNetwork ("onFastRegisterCM", val.succ, cmUser);
	}
	
	public override void onOrdinaryRegisterCM(NCmUser cmUser, ReturnStatus val)
	{
		// Same shape as onFastRegisterCM, under its own key.
		NPanelManager.topPanel.onNetwork ("onOrdinaryRegisterCM", val.succ, cmUser);
	}

}
