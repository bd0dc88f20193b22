/*
 * Bridges a platform SDK's login and payment into the game. init and login only store callbacks.
 * The private On* handlers take string results, then update GLVar.uid, run the stored callbacks,
 * close the loading view or send the game out through Main.outOfNetWork. The callbacks live in
 * instance fields reached through the static self, which the constructor sets, so the last
 * constructed instance receives them.
 */
using UnityEngine;
using System;

public class Channel25PP : MonoBehaviour
{
    public static Channel25PP self;
    private CallbackNoneParam initCallback;
    private CallbackNoneParam loginCallback;

    public Channel25PP (){self = this;}

    public void init (CallbackNoneParam callback)
    {
        initCallback = callback;

    }
	
    public void login (CallbackNoneParam callback)
    {
        loginCallback = callback;
    }

    public void ppCenter ()
    {
    }

    public void buyGoods (string bno, double cost, string bname)
    {
        bname = "宝石";
    }

    private void OnInit25PPOK (string result)
    {
        Debug.Log ("OnInit25PPOK==" + result);
        if (initCallback != null) {
            initCallback ();
        }
    }

    private void OnLogin25PPOK (string result)
    {
        Debug.Log ("OnLogin25PPOK = " + result);
        // Login counts only when a callback was registered and the result is neither null nor the
        // failure text compared here. For any other result nothing happens and uid is left
        // unchanged.
        if (loginCallback != null && result != null && "登录25PP失败" != result) {
            Debug.Log ("loginCallback =----------------- ");
            GLVar.uid = result;
            loginCallback ();
        }
    }

    private void OnLogoff25PPOK (string result)
    {
        Debug.Log ("OnLogoff25PPOK = " + result);
        Debug.Log ("loginCallback == null " + (loginCallback == null));
        // Clears uid first, so the user already counts as logged out when Main.outOfNetWork runs.
        GLVar.uid = string.Empty;
        Main.outOfNetWork (null);

    }

    private void OnLogin25PPFail (string result)
    {
        Debug.Log ("OnLogin25PPFail = " + result);
        GLVar.uid = string.Empty;
        Main.outOfNetWork (null);
    }

    private void OnUserSysViewClose (string result)
    {
        UIPRequestLoading.self.closeRLoadView ();
        Debug.Log ("OnUserSysViewClose " + result);
    }

    private void OnUserSysPageViewClose (string result)
    {
        // Only a closed page whose name contains PPLoginView is treated as a logout; other pages
        // are just logged.
        int s = result.IndexOf ("PPLoginView");
        if (s != -1) { //退出的登录视图
            GLVar.uid = string.Empty;
            Main.outOfNetWork (null);
        }
        Debug.Log ("OnUserSysPageViewClose " + result);
    }

    private void OnBuyGoods25PPOK (string result)
    {
        UIPRequestLoading.self.closeRLoadView ();
        string msg = string.Empty;
        // Maps the result code to a message; for example, "4" gives the insufficient-coin text,
        // and unknown codes fall to the default. The message is only written to the log; no alert
        // is shown here.
        switch (result) {
            case "0":// 0购买成功
                msg = "购买成功";
                
                break;
            case "2":
                msg = "该用户不存在";
                break;
            case "3":
                msg = "必选参数缺失";
                break;
            case "4": // 4PP币不足
                msg = "PP币不足";
                break;
            case "5":
                msg = "该游戏数据不存在";
                break;
            case "6":
                msg = "开发者数据不存在";
                break;
            case "7":
                msg = "该区数据不存在";
                break;
            case "8":
                msg = "系统繁忙";
                break;
            case "9":
                msg = "购买失败";
                break;
            case "10":
                msg = "与开发商服务器通信失败，如果长时间未收到商品请联系PP客服：电话：000-00000000\u3000 QQ：100000000";
                break;
            case "11":
                msg = "开发商服务器未成功处理该订单，如果长时间未收到商品请联系PP客服：电话：000-00000000\u3000 QQ：100000000";
                break;
            case "88":
                msg = "非法访问，可能用户已经下线";
                break;
            default:
                msg = "其他错误";
                break;
        }
        Debug.Log ("OnBuyGoods25PPOK=======" + result + "    " + msg);
    }
}
