/*
 * Sends an SMS payment request through a static Android Java helper class, created on first use.
 */
using UnityEngine;
using Toolkit;

/// <summary>
/// 咪咕
/// </summary>
public class ChannelCM : MonoBehaviour
{
	#region Params
	/// <summary>
	/// 游戏的cpid
	/// 计费点的cpServiceId
	/// </summary>
	private const string cpid = "YOUR_CP_ID";
	/// <summary>
	/// 端口点
	/// </summary>
	private const string cpSeviceid = "YOUR_CP_SERVICE_ID";
	#endregion end

	#region 实体方法
	#region API接口
	public void init ()
	{
	}
	#endregion
	#region 短信支付
	/// <summary>
	/// 咪咕动漫 短信支付
	/// </summary>
	public static void pay (string consumeCode, int orderid)
	{
		if (ajc == null) {
			ajc = new AndroidJavaClass ("com.bravalin.myandroidtool.ToolKit");
		}
		if (ajc != null) {
			// The body joins, in this order, a fixed prefix, cpid, cpSeviceid, consumeCode, a
			// fixed digit run, and orderid passed through NumEx.nStrForLen with 16.
			string smsbody = "12" + cpid + cpSeviceid + consumeCode + "1000000000000000000000" + NumEx.nStrForLen (orderid, 16);
			Debug.Log ("sms====" + smsbody);
			ajc.CallStatic ("sendSMS", "106588992", smsbody);
		}
	}
	#endregion
	#endregion
	private static AndroidJavaClass ajc = null;
}
