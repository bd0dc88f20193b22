/*
 * Talks to an Android channel SDK through JSON result strings. login, pay and loginOut each store
 * a CallbackWithParam. The matching on*Back handler decodes the JSON into a Hashtable, reads its
 * code, invokes the stored callback and empties the table. One field holds the callback for all
 * three calls, so starting another call before a result arrives replaces the earlier callback, and
 * the earlier result then goes to the newer one.
 */
using UnityEngine;
using System.Collections;
using Toolkit;
/// <summary>
/// 安智安卓平台
/// </summary>
public class ChannelAnZhi : MonoBehaviour
{
	#region params
	public static ChannelAnZhi _self = null;
	#region 基础数据
	private const string AppKey = "YOUR_ANZHI_APP_KEY";
	private const string AppSecret = "YOUR_ANZHI_APP_SECRET";
	private const string AppChannel = "AnZhi";
	private const string JavaClassName = "com.bravalin.koc.plugin.anzhi.PluginAnZhi";
	private CallbackWithParam callBackWith;
	#endregion
	public static bool isInitSelf;
	#endregion
	public ChannelAnZhi ()
	{_self = this;}
	#region api
	#region 基本属性
	public void initAnZhi ()
	{
	}

	private void clearMap (Hashtable map_)
	{
		// Null is allowed and skipped; Clear empties the table the caller passed in.
		if (map_ != null) {
			map_.Clear ();
			map_ = null;
		}
	}
	#endregion
	#region 请求和回调
	#region 请求
	#region 初始化
	/// <summary>
	/// 回调
	/// </summary>
	/// <param name="result">
	/// 0 成功
	/// -1 失败
	/// </param>
	private void onInitBack (string result)
	{
		Debug.LogWarning ("=====onInitBack result =====" + result);
		Hashtable map_ = (Hashtable)Toolkit.JSON.JsonDecode (result);
		// Only code -1 is acted on, and then it is just logged; any other code leaves nothing to
		// do but clearing the map.
		switch (MapEx.getInt (map_, "code")) {
			case -1:
				Debug.LogWarning ("=====onInitBack fail =====");
				break;
		}
		clearMap (map_);
	}
	#endregion
	#region 登录
	public void login (CallbackWithParam withParam)
	{
		callBackWith = withParam;
	}

	/// <summary>
	/// 回调
	/// </summary>
	/// <param name="result">
	/// 0 成功
	/// 1 取消
	/// -1 失败
	/// </param>
	private void onLoginBack (string result)
	{
		Debug.LogWarning ("=====onLoginBack result =====" + result);
		Hashtable map_ = (Hashtable)Toolkit.JSON.JsonDecode (result);
		string uid = MapEx.getString (map_, "uid");
		// Code -1 replaces the uid with an empty string. Any other code, including the cancel code
		// 1, passes on whatever uid MapEx.getString read.
		switch (MapEx.getInt (map_, "code")) {
			case -1:
				uid = string.Empty;
				Debug.LogWarning ("=====onLoginBack fail =====");
				break;
			case 0:
				break;
		}
		if (callBackWith != null) {
			callBackWith (uid);
		}
		clearMap (map_);
	}
	#endregion
	#region 支付
	public void pay (string p, CallbackWithParam withParam)
	{
		callBackWith = withParam;
	}

	/// <summary>
	/// 回调
	/// </summary>
	/// <param name="result">
	/// 0 成功
	/// 1 确认框取消
	/// -1 失败
	/// </param>
	private void onPayBack (string result)
	{
		Debug.LogWarning ("=====onPayBack result =====" + result);
		Hashtable map_ = (Hashtable)Toolkit.JSON.JsonDecode (result);
		string msg = "Success";
		// msg starts as "Success" and only code -1 changes it; code 1 (cancel) still reports
		// "Success".
		switch (MapEx.getInt (map_, "code")) {
			case -1:
				msg = "Fail";
				Debug.LogWarning ("=====onPayBack fail =====");
				break;
			case 0:
				break;
		}
		if (callBackWith != null) {
			callBackWith (msg);
		}
		clearMap (map_);
	}
	#endregion
	#region 用户中心
	public void visitUserCenter ()
	{
	}
	#endregion
	#region 用户注销登录
	public void loginOut (CallbackWithParam withParam)
	{
		callBackWith = withParam;
	}

	/// <summary>
	/// 回调
	/// </summary>
	/// <param name="result">
	/// 0 成功
	/// -1 失败
	/// </param>
	private void onLoginOutBack (string result)
	{
		Debug.LogWarning ("=====onLoginOutBack result =====" + result);
		Hashtable map_ = (Hashtable)Toolkit.JSON.JsonDecode (result);
		switch (MapEx.getInt (map_, "code")) {
			case -1:
				Debug.LogWarning ("=====onLoginOutBack fail =====");
				break;
		}
		if (callBackWith != null) {
			// Logout passes null whatever the code.
			callBackWith (null);
		}
		clearMap (map_);
	}

	#endregion
	#endregion
	#endregion
	#endregion
}
