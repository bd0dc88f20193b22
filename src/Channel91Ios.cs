/*
 * Connects an iOS channel SDK to the game. init and login store callbacks, and private kNdCP*
 * handlers react to the SDK's string messages. Init either finishes by calling the stored init
 * callback or, on a network-anomaly message, schedules an alert whose button calls init again with
 * the same callback. Login messages arrive as key=value pairs joined by &; their result and error
 * keys decide whether uid is set, an alert is shown, or the game goes back through
 * Main.outOfNetWork.
 */
using UnityEngine;
using System.Collections;
using System;
using Toolkit;

/// <summary>
///  91渠道的主类
/// </summary>
public class Channel91Ios : MonoBehaviour
{
	#region 数据
	/// <summary>
	/// Error codes kept as strings, compared with the error value parsed from a login message.
	/// </summary>
	public const string ND_COM_PLATFORM_ERROR_USER_CANCEL = "-12";
	public const string ND_COM_PLATFORM_ERROR_APP_KEY_INVALID = "-8";
	public const string ND_COM_PLATFORM_ERROR_CLIENT_APP_ID_INVALID = "-6";
	public const string ND_COM_PLATFORM_ERROR_HAS_ASSOCIATE_91 = "-26001";
	#endregion

	#region 参数
	public static Channel91Ios self = null;
	private CallbackNoneParam initcall;
	private CallbackNoneParam logincall;
	/// <summary>
	/// Set when a logged-in user cancels login and cleared on a successful login;
	/// kNdCPLeavePlatformNotification calls Main.outOfNetWork only while it is true.
	/// </summary>
	private static bool isExit;
	private bool isLoad91 = true;
	#endregion

	public Channel91Ios () {self = this;}

	#region api接口
	#region 基本属性
	public void init (CallbackNoneParam initcall)
	{
		this.initcall = initcall;
	}

	public void pause ()
	{
	}

	public void setAppId ()
	{
	}

	public void setAppKey ()
	{
	}

	public void login (CallbackNoneParam logincall)
	{
		this.logincall = logincall;
	}

	public void debugMode ()
	{
	}
	#endregion
	#region 支付功能
	public void searchPayResult (string cooOrderSerial)
	{
	}

	public void uniPay (string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
	{
	}

	public void uniPayAsyn (string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
	{
	}

	public void payForCoin (string cooOrderSerial, int needPayCoins, string payDescription)
	{
	}
	#endregion
	#region other
	public void U3dNdSetScreenOrientation ()
	{
	}

	public void loginOut ()
	{
	}

	public bool isLogined ()
	{
		return false;
	}

	/// <summary>
	/// 进入91渠道
	/// </summary>
	public void enter91 ()
	{
	}

	/// <summary>
	/// 微博
	/// </summary>
	public void enter18183 ()
	{
	}

	/// <summary>
	/// 进入帮助反馈
	/// </summary>
	public void enterFeedback ()
	{
	}

	/// <summary>
	/// 进入充值
	/// </summary>
	public void enterRecharge ()
	{
	}

	/// <summary>
	/// 检测更新
	/// </summary>
	public bool checkUpdate ()
	{
		return false;
	}

	public long getPlayerID ()
	{
		return 0L;
	}

	public long getNickName ()
	{
		return 0L;
	}

	public long getSession ()
	{
		return 0L;
	}
	#endregion
	#endregion

	#region Notification
	private void kNdCPInitDidFinishNotification (string message)
	{
		Debug.Log ("kNdCPInitDidFinishNotification = " + message);
		if ("NetworkAnomaly" == message) {
			// CancelInvoke before Invoke keeps at most one pending showInfo, so several anomaly
			// messages within a second still give a single alert, one second after the last one.
			CancelInvoke ("showInfo");
			Invoke ("showInfo", 1f);
		} else {
			isLoad91 = false;
			initcall ();
		}
	}

	public void showInfo ()
	{
		UIPAlert.self.initView ("请检查网络是否正确链接", new CallbackWithParam (init91));
	}

	/// <summary>
	/// 重连91
	/// </summary>
	public void init91 (object obj)
	{
		Debug.Log ("----------------------init91----------------------");
		if (initcall != null) {
			// Re-registers the stored callback; nothing happens when init was never called with
			// one.
			init (initcall);
		}
	}

	private void kNdCPSessionInvalidNotification (string message)
	{
		Debug.Log ("kNdCPSessionInvalidNotification = " + message);
	}

	/// <summary>
	/// 91登出消息通知
	/// </summary>
	private void kNdCPLeavePlatformNotification (string message)
	{
		Debug.Log ("kNdCPLeavePlatformNotification = " + message);
		if (isExit) {
			Main.outOfNetWork (null);
		}
	}

	/// <summary>
	/// 购买结果通知
	/// </summary>
	private void kNdCPBuyResultNotification (string message)
	{
		Debug.Log ("kNdCPBuyResultNotification = " + message);
	}

	/// <summary>
	/// 退出提示框回调
	/// </summary>
	private void kNdCPPauseDidExitNotification (string message)
	{
		Debug.Log ("kNdCPPauseDidExitNotification = " + message);
	}

	/// <summary>
	/// 91登入消息通知
	/// </summary>
	private void kNdCPLoginNotification (string message)
	{
		Debug.Log ("kNdCPLoginNotification = " + message);
		Hashtable s = new Hashtable ();
		// Example: "result=1&error=0" gives result "1" and error "0". A part like "a=b=c" or
		// "flag" does not split into exactly two pieces and is skipped. A key given twice makes
		// Hashtable.Add throw.
		if (message != null && message != string.Empty) {
			//取得&号数组
			string[] list1 = message.Split ('&');

			foreach (string item1 in list1) {
				//=号分割
				string[] list2 = item1.Split ('=');
				if (list2.Length == 2) {
					s.Add (list2 [0], list2 [1]);
				}
			}
		}
		// The Hashtable indexer yields null for a missing key, so an absent error leads to the
		// unknown-failure text below.
		string error = s ["error"] as string;
		string result = s ["result"] as string;

		if (result == "1") {
			// getPlayerID returns 0L here, so uid is set to "0".
			GLVar.uid = getPlayerID () + string.Empty;
			isExit = false;

			// While the loading view is inactive, the login goes through Main.outOfNetWork rather
			// than the login callback.
			if (!UIPLoading.self ().gameObject.activeSelf) {
				Main.outOfNetWork (null);
			} else {
				logincall ();
			}
		} else {
			//登入时返回的错误
			string tMsg = string.Empty;
			if (error != null) {
				switch (error) {
					case ND_COM_PLATFORM_ERROR_USER_CANCEL:
						//用户取消登录
						tMsg = "用户未登录";
						if (GLVar.uid == string.Empty) {
							Main.outOfNetWork (null);
						} else {
							GLVar.uid = string.Empty;
							isExit = true;
						}
						return;
					case ND_COM_PLATFORM_ERROR_APP_KEY_INVALID:
						tMsg = "登录失败, 请检查appId/appKey";
						break;
					case ND_COM_PLATFORM_ERROR_CLIENT_APP_ID_INVALID:
						tMsg = "登录失败, 无效的应用ID";
						break;
					case ND_COM_PLATFORM_ERROR_HAS_ASSOCIATE_91:
						tMsg = "有关联的91账号，不能以游客方式登录";
						break;
					default:
						tMsg = "登录失败 Error : " + error;
						break;
				}
			} else {
				tMsg = "登录失败, 未知异常";
			}
			// Every branch that reaches here has set tMsg. The alert's callback clears uid and
			// calls Main.outOfNetWork.
			if (tMsg != string.Empty) {
				UIPAlert.self.initView (tMsg, new CallbackWithParam (callback));
			}
		}
	}
	#endregion

	/// <summary>
	/// 结束逻辑
	/// </summary>
	/// <param name="msg"></param>
	private void OnPlatformBackground (string msg)
	{
		Debug.Log ("OnPlatformBackground=====================91sdk");
		Main.isExitGame = false;
		Main.isGoToHome = true;
	}

	public void callback (object obj)
	{
		GLVar.uid = string.Empty;
		Main.outOfNetWork (null);
	}
}
