/*
 * Drives the app's top-level lifecycle from one scene object. Start sets up music, resource
 * download, mode and the loading panel, then arms a repeating idle check. Update handles the back
 * key, pending disconnects and an optional frame-rate sample. OnApplicationPause and OnDestroy end
 * an attack in progress, and a resume drops the session depending on mode and time away. Every
 * disconnect funnels into doOutOfNetWork, either directly or through the static outOfNetWork flag
 * that Update consumes on its next frame.
 */
using UnityEngine;
using System;


public class Main : MonoBehaviour
{

	public bool isGetFPS;
	private float lastInterval;
	private int frames;
	public static float fps;
	
	public GLVar.Mode mode;
	//切到后台时的时间点（毫秒）
	private long pauseTime;
	public static bool isExitGame;
	public static bool isGoToHome;
	/// <summary>
	/// Length in seconds of each FPS sampling window used by Update.
	/// </summary>
	private float updateInterval = 1f;

	//无操作超过该时间（秒）则断开连接
	private float checkAnyBody = 5*60f;


	/// <summary>
	/// Set by outOfNetWork and cleared by Update, so a disconnect requested from static code is
	/// handled inside the frame loop; hudMsg carries the optional alert text.
	/// </summary>
	private static bool isOutOfNetWork;
	private static string hudMsg=string.Empty;
	
	public static void changeMusicFun()
	{
		bool isPlay=UIDataUtil.isCanPlayerMusic();
		AudioSource audio=((Component)SCfg.self.mainCamera).GetComponent<AudioSource>();
		if(isPlay)
		{
			audio.Play();
		}else
		{
			audio.Pause();	
		}	
	}
	
	

	void Start () {

		lastInterval = Time.realtimeSinceStartup;
		frames = 0;


		//音乐
		changeMusicFun();

		//资源下载器
		SWFResManager.downloadSwf();


		GLVar.currMode = this.mode;
		NPanelManager.showTopPanel(UIPLoading.self());

		//屏幕不变暗
		iPhoneSettings.screenCanDarken = false;
		
		GLVar.lastClickTime = DateTime.Now.ToFileTime();
		// Cancelling first keeps a second Start call from stacking another repeating invoke. The
		// check runs every 120 s, so a player idle since Start passes the 300 s limit at the 360 s
		// check.
		CancelInvoke("checkAnyBodyHere");
		InvokeRepeating ("checkAnyBodyHere", 2*60, 2*60);
	}
	
	
	
	private void OnApplicationPause(bool isPause)
	{
		if(!isPause)
		{
			// During a fight, any return from background drops the session, whatever the time
			// away.
			if(GLVar.currMode==GLVar.Mode.fight)
			{ 
				
				doOutOfNetWork();
			} else
			{ 
				// ToFileTime counts 100 ns ticks, so dividing by 10000 gives milliseconds; 61,000
				// ms away exceeds the 60,000 ms limit and forces a disconnect, while pauseTime > 0
				// skips this before any pause was recorded.
				if (pauseTime > 0 && (DateTime.Now.ToFileTime() / 10000 - pauseTime) > 60*1000)
				{
					doOutOfNetWork();
					pauseTime=DateTime.Now.ToFileTime() / 10000;
				}
				if (SCfg.channel == "91and")
				{ 
					// While isGoToHome is false, the channel pause callback is skipped once and
					// the flag is set, so later resumes do call it.
					if(isGoToHome)
					{
						Channel91And.self.pause(null);
					}else
					{//新手引导  回城 切到后台 会回调一次，但回到前台时 不需要这个回调了
						isGoToHome=true;
					}
				} 
				
				if (Application.platform == RuntimePlatform.IPhonePlayer && GLVar.uid!=String.Empty )
				{
					Channel91Ios.self.pause();
				}


				if(SCfg.channel=="lenovo")
				{
					ChannelLenovo.self.checkLogin();
				}


			} 
		}
		else
		{
			// Stored in milliseconds to match the comparison made on resume.
			pauseTime=DateTime.Now.ToFileTime() / 10000;
			
			//切换到后台时如果还在打猎，则设置打猎结束
			if(UIPAttackTarget.self.isSendRequstToAttack &&  GLVar.currMode==GLVar.Mode.fight)
			{
				Debug.Log("koc OnApplicationPause====Net.Client().sendAttackQuit");
				Net.Client().sendAttackQuit(StorageStruct.my.lastAttackReportId);
				
				HeartBeat.stop();
			}
		}
	}
	
	private void OnDestroy()
	{
		
		// Sends the same attack-quit notice as on pause, then shuts down the client and heartbeat
		// unconditionally.
		if(UIPAttackTarget.self.isSendRequstToAttack &&  GLVar.currMode==GLVar.Mode.fight)
		{
			Debug.Log("koc OnDestroy====Net.Client().sendAttackQuit");
			Net.Client().sendAttackQuit(StorageStruct.my.lastAttackReportId);
		}
		
		Net.Client().quit();
		HeartBeat.stop();
	}
	
	#region 检查空闲超时
	/// <summary>
	/// 检查离上次操作的时间，超过设置的周期就主动断开连接
	/// </summary>
	void checkAnyBodyHere()
	{
		// FileTime ticks are 100 ns, so dividing the difference by 10,000,000 gives seconds;
		// 3,100,000,000 ticks is 310 s, beyond the 300 s limit.
		float seconds = (DateTime.Now.ToFileTime() - GLVar.lastClickTime) / 10000000f;
		if (seconds > checkAnyBody)
		{
			GLVar.isLogined = false;
			Net.Client().quit();
			doOutOfNetWork();
			UIPAlert.self.initView("TID_ERROR_POP_UP_CONNECTION_LOST_TITLE");
		}
	}
	#endregion
	
	
	void Update()
	{
		//返回键退游戏
		if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.OSXEditor )
		{ 
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				// Exit is only offered when backToPreView returns true; channel branches hand exit
				// to their own dialogs, and the default shows a confirm alert whose cancel resets
				// isExitGame.
				if(UIDataUtil.backToPreView())
				{
					if(SCfg.channel=="91and")
					{
						Channel91And.self.exit(doExitGame);
					}else if(SCfg.channel=="91ios")
					{
					}else if(SCfg.channel=="Mobile_CM")
					{
						ChannelMobileCM.exitGame();
					}else if(SCfg.channel=="360")
					{
						Channel360.self.exit(doExitGame);
					}else
					{
						UIPAlert.self.initView(string.Empty,"TID_tuichuqueren",doExitGame,null,cancelExit);//"退出当前游戏？"
					}
				}
			}
		}
		
		
		if (isOutOfNetWork)
		{
			// Cleared before handling so each outOfNetWork request is processed once; with a
			// message the reset waits for the alert's callback, otherwise it runs now.
			isOutOfNetWork = false;
			HeartBeat.stop();
			if (!string.IsNullOrEmpty(hudMsg))
			{
				UIPAlert.self.initView(hudMsg, doOutOfNetWork);
			}
			else
			{
				doOutOfNetWork();
			}
		}
		
		
		
		
			if(isGetFPS)
			{
				++frames;
				float timeNow =Time.realtimeSinceStartup;
				// Once more than one second has passed, fps is frames over elapsed time, e.g. 61
				// frames in 1.02 s gives about 59.8, and the window restarts.
				if ( timeNow > lastInterval + updateInterval){
					fps = frames /(timeNow - lastInterval);
					float ms = 1000f/Mathf.Max(fps, 0.00001f);
					frames = 0;
					lastInterval = timeNow;
				}
			}
			
		
	}
	
	//退出游戏
	public void doExitGame()
	{
		doExitGame(null);
	}
	public void doExitGame(object o)
	{
		Application.Quit();
	}
	
	private void cancelExit(object obj)
	{
		isExitGame=false;
	}
	
	
	/// <summary>
	/// Only records the request; the teardown happens in Update through doOutOfNetWork, which lets
	/// code outside the frame loop, such as NetworkPackage.exec, call it.
	/// </summary>
	public static void outOfNetWork(string msg = "")
	{
		hudMsg = msg;
		isOutOfNetWork = true;
	}
	
	
	/// <summary>
	/// 掉线后返回的界面
	/// </summary>
	/// <param name="obj">Object.</param>
	public void doOutOfNetWork(object obj = null)
	{
		// Tears down session state in order: battle, mode, town, heartbeat, sockets and open
		// views, then brings up the loading panel.
		GLVar.isLogined = false;
	
		
		if(StorageStruct.my.newbie>=100)
		{//新手引导已完成将新手hero删除
			SCfg.self.town.hideHero105(true);
			SCfg.self.town.hideHero110(true);
			SCfg.self.town.hideHero111(true);
		}
	
	
		SCfg.self.battle.end();
		GLVar.currMode = GLVar.Mode.normal;
		STown.clean();
		HeartBeat.stop();
		Tcp.closeAll();
		UIPVisit.self.clickCloseUIPVisitView();
		UIPAlert.self.closeUIPAlertViewNotReShowBotIMM();
		UIRootCameraScroll.self.hideOffsetChildrensView();
		UIPAnnouncement.self.clickHideThisView();
		
		
		// If loading is not already on top, all panels are hidden before it is shown on top;
		// otherwise it is only shown again.
		if(NPanelManager.topPanel!=UIPLoading.self())
		{
			NPanelManager.hideAllPanel();
	        NPanelManager.showTopPanel(UIPLoading.self());
		}else
		{
			NPanelManager.showPanel(UIPLoading.self());	
		}
		 
		
		
		// If the cloud overlay is open, it is closed and the battle is ended a second time after
		// the panel swap.
		if (GLVar.isOpenCloud)
		{
			GLVar.isOpenCloud = false;
			UIPCloud.self.hideOrShow(false);
			SCfg.self.battle.end();
		}
		
	}
	
	
}
