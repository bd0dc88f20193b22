/*
 * Invite code activity panel: shows the description, the player's invitation code and a reward
 * table decoded from the activity's JSON list, one ICRewardItem per entry. On Android it can open
 * an SMS composer through a Java helper class. The message embeds the invitation code and a
 * channel download URL.
 */
using System.Collections;
using UnityEngine;

public class UIAInviteCode : MonoBehaviour
{
    public UILabel LabelDesc;
    public UILabel LabelMyCode;
    public UITable RewardTable;
    public GameObject RewardItem;

    public UILabel LabelTCode;
    public UILabel LabelTp;
    
	public UILabel LabelBtn;

    void Start()
    {
        LabelTCode.text = data.DTexts.getStrByTid("TID_wodejihuoma") + "：";
        LabelTp.text = data.DTexts.getStrByTid("TID_yiyaoqingwanjia");
        LabelBtn.text = data.DTexts.getStrByTid("TID_duanxinyaoqing");
    }

    public void ShowInviteCoude(StActivity aData)
    {
        LabelDesc.text = data.DTexts.getStrByTid(aData.getHD().Texts);
        LabelMyCode.text = "" + UIDataUtil.currStUser.invitationCode;

        ArrayList jsonOrcsLst = (ArrayList)Toolkit.JSON.JsonDecode(aData.jsonStr);

        UIScrollList.reListForTable(RewardTable, RewardItem, jsonOrcsLst, typeof(ICRewardItem), this.initCellView);
    }

    private void initCellView(GameObject obj, object o)
    {
        ICRewardItem cs = obj.GetComponent<ICRewardItem>();
        cs.ICRewardData = (Hashtable)o;

    }

    private string SMSInfoStr()
    {
        // The SMS template gets two substitutions in turn: first the invitation code, then the
        // channel URL. When the current channel has no entry, a fixed fallback channel's URL is
        // used.
        Database.Qudao qd = data.DQuDaos.getByUUID(SCfg.channel);
        string smsStr = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_duanxintuisong"), StorageStruct.my.invitationCode);

        if (qd != null)
        {
            smsStr = UIDataUtil.getRepleaseStr(smsStr, qd.url);
        }
        else
        {
            qd = data.DQuDaos.getByUUID("mi");
            smsStr = UIDataUtil.getRepleaseStr(smsStr, qd.url);
        }
        return smsStr;
    }




    private void SendMs()
    {
        // Other platforms return at once, since the code relies on AndroidJavaClass.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        string toolkitClassName = "com.cb.tool.CBToolKit";
        AndroidJavaClass androidJavaClass = new AndroidJavaClass(toolkitClassName);
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The current Unity activity is passed to the helper's showSendSMS together with the
        // message text.
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        string smsStr = this.SMSInfoStr();
        androidJavaClass.CallStatic("showSendSMS", currentActivity, smsStr);
    }


}
