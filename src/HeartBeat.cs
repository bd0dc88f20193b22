/*
 * Runs a heartbeat that schedules itself again. start schedules a first beat after one second.
 * Each beat calls the client heartbeat and, while isRunning holds, schedules the next beat five
 * seconds later. oLock guards all timer state, so stop can dispose the pending timer without
 * racing a beat. callback turns the type codes of a heartbeat reply into client fetch and refresh
 * calls.
 */
using System.Threading;
using CocService;
using UnityEngine;


using Toolkit;


public class HeartBeat{
    
	private static object oLock = new object();
	/// <summary>
	/// This is the pending one-shot timer, null when none is scheduled; start checks it so that
	/// only one chain runs.
	/// </summary>
	static Timer timer = null;
    private static bool isRunning = true;
    public static void start()
    {
	    lock (oLock)
		{
			if (timer == null)
			{
		    	timer = TimerEx.schedule(new TimerCallback(heartBeat), null, 1000);
		    	isRunning = true;
			}
		}
    }
    
    public static void stop()
    {
	    lock (oLock)
		{
			isRunning = false;
			if (timer == null)
			{
				return;
			}
		    timer.Dispose();
		    timer = null;
		}
    }

    public static void heartBeat(object o)
    {
	    lock (oLock)
		{
		    // stop takes the same lock, so it runs wholly before or after a beat. Once it clears
		    // isRunning, no new timer is scheduled.
		    timer = null;
		        
		    Net.Client().heartbeat();
		    if (isRunning)
		    {
		        timer = TimerEx.schedule(new TimerCallback(heartBeat), null, 5000);
		    }
		}
    }
    
    public static void callback(NHeartBeat types)
    {
    	// A null or empty reply does nothing. Codes with no case are skipped, and several codes in
    	// one reply run in list order.
    	if (types == null || types.types == null || types.types.Count == 0)
    		return;
		foreach(int	type in types.types)
        {
                switch (type)
                {
                    case 2:
                        Net.Client().getNewChats();
                        break;
                    case 3:
                        Net.Client().getDiamond2();
                        break;
                    case 7:
                        Net.Client().getNewPrivateChats();
                        break;
                    case 1:
                        Net.Client().getNewEmail();
                        break;
                    case 6:
                        Net.Client().getNewJoinRequest(GLVar.maxJoinClanRequestId);
                        break;
                    case 4:
                        Net.Client().viewJoinRequest();
                        Net.Client().refreshAlliance();
                        Net.Client().newAllianceEvent(GLVar.maxClanEventId);
                        break;
                    case 5:
                        Net.Client().viewJoinRequest();
                        break;
                    case 8:
                        Net.Client().refreshAlliance();
                        // Besides refreshing, this resets the local alliance to a fresh StAlliance
                        // and notifies the top panel.
                        StorageStruct.my.alliance = new StAlliance();
						NPanelManager.topPanel.onNetwork("onClanDisband", 0, string.Empty);
                        break;
                    case 9:
                        Net.Client().refreshAlliance();
                        break;
                    case 10:
                        Net.Client().getNewAllianceChats(GLVar.maxClanChatId);
                        break;
                    case 11:
                        Net.Client().getNewNeedHelps(GLVar.maxClanRequestTroopId);
                        break;
					case 12:
				        	Net.Client().getNeedHelps();
				        	break;
                    case 13:
                        Net.Client().getNAllianceCharacters();
                        break;
						case 15:
							Net.Client().refreshResource();
							break;
						case 16:
							Main.outOfNetWork("Logins to this server has been disabled.");
							break;
						case 17:
							Net.Client().refreshUserBase();
							break;
                }       
        }         
    }
}
