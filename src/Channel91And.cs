/*
 * Wraps an Android channel SDK for login, pay, pause, exit and user-centre calls, with private On*
 * handlers taking its string results. Most outgoing calls set Main.isGoToHome to false. Every
 * handler first calls OnPlatformBackground, which sets it back to true and clears Main.isExitGame,
 * so the flag stays false between a platform request and the next notification. Login handling
 * compares the returned uid with GLVar.uid to tell a first login from an account switch.
 */
using UnityEngine;
using System;
using Toolkit;

/// <summary>
/// 91安卓平台
/// </summary>
public class Channel91And : MonoBehaviour
{
	#region params
	public static Channel91And self;
	private const int appid = 0;
	private const string appkey = "YOUR_91_APP_KEY";
	private const string JavaClassName = "com.telsatix.koc.nd91.Koc";
	private const bool DEBUGMOD = false;
	/// <summary>
	/// Set only once Start has run on Android with SCfg.channel equal to "91and"; later Start calls
	/// then return at once.
	/// </summary>
	private bool isFinishInit;
	private CallbackNoneParam initCallback;
	private CallbackNoneParam pauseCallback;
	private CallbackNoneParam exitCallback;
	private CallbackNoneParam upgradeCallback;
	private CallbackNoneParam loginCallback;

	#endregion
	public Channel91And (){self = this;}
	void Start ()
	{
		// Because of this guard, the repeated Start calls from pause, exit, login, pay and
		// feedback do nothing after the first one on the matching platform and channel.
		if (isFinishInit || Application.platform != RuntimePlatform.Android || SCfg.channel != "91and") {
			return;
		}
		isFinishInit = true;
	}

	#region attr

	/// <summary>
	/// 这个属性是91渠道定义的,不要修改
	/// 是否开启debug模式
	/// 视情况是否使用
	/// int 0关闭,1开启
	/// </summary>
	public int isDebug {
		// Always returns 1, whatever DEBUGMOD holds.
		get {
			return 1;
		}
	}
	#endregion
	#region api接口
	#region Sdk基本操作
	/// <summary>
	/// check:5,6,7
	/// </summary>
	/// <param name="callback"></param>
	public void init (CallbackNoneParam callback)
	{
	}
	public void pause (CallbackNoneParam callback)
	{
		Main.isGoToHome = false;
		this.Start ();
	}
	/// <summary>
	/// check:6,7
	/// </summary>
	/// <param name="callback"></param>
	public void exit (CallbackNoneParam callback)
	{
		Main.isGoToHome = false;
		this.Start ();
	}
	/// <summary>
	/// 应该未使用
	/// </summary>
	/// <param name="callback"></param>
	public void checkUpgrade (CallbackNoneParam callback)
	{
		Main.isGoToHome = false;
	}
	/// <summary>
	/// 登陆
	/// </summary>
	/// <param name="callback"></param>
	public void login (CallbackNoneParam callback)
	{
		Main.isGoToHome = false;
		this.Start ();
		loginCallback = callback;
	}
	#endregion
	#region 用户系统功能
	/// <summary>
	/// 进入用户中心 用户系统功能
	/// </summary>
	public void enterCenter ()
	{
		Main.isGoToHome = false;
	}
	/// <summary>
	/// 用户系统功能
	/// 进入BBS平台功能
	/// </summary>
	public void enterBBS ()
	{
		Main.isGoToHome = false;
	}
	#endregion
	#region 支付
	public void pay (string orderSerial, int money)
	{
		Main.isGoToHome = false;
		this.Start ();
		Debug.Log ("mi ================ pay");
	}
	public void feedback ()
	{
		Main.isGoToHome = false;
		this.Start ();
		Debug.Log ("mi ================ feedback");
	}
	#endregion
	#region 工具栏
	public void showToolBar ()
	{
		Main.isGoToHome = false;
	}
	#endregion
	#endregion

	#region notify
	#region sdk
	private void OnInitSuccess (string result)
	{
		OnPlatformBackground (string.Empty);
		if (initCallback != null) {
			initCallback ();
		}
	}

	private void OnFinishPause (string msg)
	{
		OnPlatformBackground (string.Empty);
		if (pauseCallback != null) {
			pauseCallback ();
		}
	}

	private void OnFinishExit (string msg)
	{
		OnPlatformBackground (string.Empty);
		if (exitCallback != null) {
			exitCallback ();
		}
	}

	private void OnUpgradeSuccess (string msg)
	{
		OnPlatformBackground (string.Empty);
		if (upgradeCallback != null) {
			upgradeCallback ();
		}
	}

	private void OnUpgradeFail (string msg)
	{
		OnPlatformBackground (string.Empty);
	}
	#endregion
	#region 登陆
	private void OnLoginSuccess (string result)
	{
		// showToolBar sets isGoToHome to false and OnPlatformBackground then sets it to true, so
		// this order leaves it true.
		this.showToolBar ();
		this.OnPlatformBackground (string.Empty);
		Debug.Log ("OnLoginSuccess===" + result);
		// A null, empty or whitespace-only uid shows an alert and stops; the stored callback is
		// not run.
		if (result == null || result.Trim () == string.Empty) {
			UIPAlert.self.initView ("get uid failed");
			return;
		}
		// Example: with GLVar.uid empty and result "123", uid becomes "123" and loginCallback
		// runs. With uid "123" and result "456", uid is replaced and Main.outOfNetWork is called
		// instead of the callback. When the result equals the current uid, nothing more happens.
		if (GLVar.uid != result) {
			if (string.IsNullOrEmpty (GLVar.uid)) {
				GLVar.uid = result;
				if (loginCallback != null) {
					loginCallback ();
				}
			} else {
				GLVar.uid = result;
				Main.outOfNetWork (null);
			}
		}
	}
	private void OnLoginFail (string msg)
	{
		this.OnPlatformBackground (string.Empty);
		// Failure clears uid, then passes the SDK message on to Main.outOfNetWork.
		GLVar.uid = string.Empty;
		Debug.Log ("OnLoginFail==" + msg);
		Main.outOfNetWork (msg);
	}
	#endregion
	#region 支付
	/// <summary>
	/// 支付成功
	/// </summary>
	/// <param name="result"></param>
	private void OnPaySuccess (string result)
	{
		OnPlatformBackground (string.Empty);
		UIPAlert.self.initView ("TID_dengdaichongzhichenggong");
		UIPRequestLoading.self.closeRLoadView ();
	}

	private void OnPayFail (string msg)
	{
		OnPlatformBackground (string.Empty);
		UIPAlert.self.initView (msg);
		UIPRequestLoading.self.closeRLoadView ();
	}
	#endregion
	private void OnPlatformBackground (string msg)
	{
		Debug.Log ("OnPlatformBackground=====================91sdk");
		Main.isExitGame = false;
		Main.isGoToHome = true;
	}
	#endregion
}
