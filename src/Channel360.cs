/*
 * Login runs in two steps. OnLoginSuccess hands the session string to Net.Client().getUIDFor360,
 * and GLVar.uid is set and the stored login callback run only when onGetUid is later called.
 * Payment and exit results arrive through private handlers that close the loading view or run the
 * exit callback.
 */
using UnityEngine;
using Toolkit;

/// <summary>
/// 360渠道
/// </summary>
public class Channel360 : MonoBehaviour
{
    #region 参数
    public static Channel360 self;
    private const string JavaClassName = "com.telsatix.koc.qh360.Koc";
    private CallbackNoneParam initCallback;
    private CallbackNoneParam loginCallback;
    private CallbackNoneParam exitCallback;
    public string accessToken = string.Empty;
    private string notifyUri = "http://203.0.113.10/payment/360";
    private string exchangeRate = "30";
    private string appName = "部落之王";
    #endregion
    public Channel360() { self = this; }
    void OnDestroy()
    {
    }

    public void init(CallbackNoneParam callback)
    {
    }
    public void login(CallbackNoneParam callback)
    {
        loginCallback = callback;
    }
    public void pay(string appOrderid, string appUserId, string appUserName, string moneyAmount
                  , string productId, string productName)
    {
    }

    public void exit(CallbackNoneParam callback)
    {
        exitCallback = callback;
    }

    private void OnInitSuccess(string result)
    {
        if (initCallback != null)
        {
            initCallback();
        }
    }
    #region 登陆
    private void OnLoginSuccess(string result)
    {
        Debug.Log("360 ================ OnLoginSuccess");
        string session = result;
        Net.Client().getUIDFor360(session);
    }

    /// <summary>
    /// 由get_uid得到回调 方法回调
    /// </summary>
    public void onGetUid(string uid)
    {
        GLVar.uid = uid;
        if (loginCallback != null)
        {
            loginCallback();
        }
    }

    private void OnLoginFail(string msg)
    {
        Debug.Log("OnLoginFail==" + msg);
        Main.outOfNetWork(msg);
    }
    #endregion

    #region 支付

    /// <summary>
    /// The result string is shown unchanged as the alert text, then the loading view is closed.
    /// </summary>
    private void OnPaySuccess(string result)
    {
        UIPAlert.self.initView(result);
        UIPRequestLoading.self.closeRLoadView();
    }

    /// <summary>
    /// Failure only closes the loading view; msg is not shown.
    /// </summary>
    private void OnPayFail(string msg)
    {
        UIPRequestLoading.self.closeRLoadView();
    }
    #endregion

    private void OnFinishExit(string msg) { if (exitCallback != null) exitCallback(); }
}
