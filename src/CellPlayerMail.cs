/*
 * Shows one mail as a list row. initView copies the CocService.NMail in CSNM into labels, turns
 * its JSON attachment into a summary line and stores four callbacks. Clicking the row toggles it
 * open, and refreshView then resizes the background and collider and places the buttons. While an
 * attachment is unclaimed, the delete button becomes a claim button that goes through a space
 * check and an alert before the harvest callback. After a claim, the owner calls
 * refreshWhenHarvest to mark the mail received, apply the rewards to the player's storage and
 * redraw the row.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

/// <summary>
/// 玩家邮件
/// </summary>
public class CellPlayerMail : UIEventListener {

    public UnityEngine.GameObject btnSendObj;
    public UnityEngine.GameObject btnDelObj;
    public UnityEngine.GameObject attachWrapObj;
    public UISprite mailTs;  // 未读标记
    public UISprite bgSpr;

    public UISprite delBtnBgSpr;

    public UILabel titleLab;
    public UILabel playerName;
    public UILabel sendTimeLab;
    public UILabel contLab;
    public UILabel btnSendLab;
    public UILabel btnDelLab;
    public UILabel attachLab;
    private CallbackWithParam exceFunClick;
    private CallbackWithParam exceFunClickRep;
    private CallbackWithParam exceFunWhenDel;
    private CallbackWithParam exceFunWhenHarvest;
    /// <summary>
    /// Must be assigned before initView, which hides the row when this is null.
    /// </summary>
    public CocService.NMail CSNM;

    /// <summary>
    /// Toggled by OnClick and cleared in OnDisable, so a re-enabled row starts collapsed.
    /// </summary>
    private bool isOpen = false;
    private string readedImg = "mail_youjian_yidu";
    private string notReadImg = "mail_youjian_weidu";

    /// <summary>
    /// True only when the trimmed attachment text starts with '[' and is not exactly "[]". It
    /// drives the attachment area and turns the delete button into a claim button.
    /// </summary>
    private bool _is_attach = false;

    private string btnRedImg = "icon_anniu_01";
    private string btnGreenImg = "icon_anniu_02";

    /// <summary>
    /// Set for mail with fromUserId 0 that is not type 1. Such mail never shows the send button.
    /// </summary>
    private bool is_gm_mail = false;

    /// <summary>
    /// Decoded attachment entries, each a Hashtable with "type" and "count", plus "gid" for
    /// characters. The summary, the space check and reward application all read it.
    /// </summary>
    private ArrayList list_attach;

    void OnEnable() {
        refreshView();
    }
    void OnDisable() {
        isOpen = false;
    }

    void OnClick() {
        // Only the sprite switches to the read image; CSNM.viewed is not changed here.
        UIDataUtil.setUIImgAutoScale(mailTs, readedImg);
        isOpen = !isOpen;
        refreshView();
        // The refresh callback runs after the row has been resized.
        if (exceFunClick != null) {
            exceFunClick(this);
        }
    }

    public void initView(CallbackWithParam exceFunToRefrush, CallbackWithParam exceFunToJump, CallbackWithParam exceFunWhenClickDel, CallbackWithParam exceFunToHarvest = null) {
        if (this.CSNM == null) {
            this.gameObject.SetActive(false);
        } else {
            titleLab.text = CSNM.title;
            playerName.text = CSNM.fromUserName;
            String sendString = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
            // Elapsed time is the current time minus createDate, formatted and substituted into
            // the TID_STREAM_ENTRY_AGE text.
            String dateStr = UIDataUtil.getTimeStrMS(Toolkit.DateEx.newDateLong(false) - CSNM.createDate);
            sendString = UIDataUtil.getRepleaseStr(sendString, dateStr);
            sendTimeLab.text = sendString;
            contLab.text = CSNM.content;

            String delStr = data.DTexts.getStrByTid("TID_shanchu");
            String harvestStr = data.DTexts.getStrByTid("TID_huifu");
            // Type 1 mail labels its buttons with the reject/accept texts instead of the
            // delete/reply texts.
            if (CSNM.type == 1) {
                delStr = data.DTexts.getStrByTid("TID_BUTTON_REJECT");
                harvestStr = data.DTexts.getStrByTid("TID_BUTTON_ACCEPT");
            }

            btnSendLab.text = harvestStr;
            btnDelLab.text = delStr;

            is_gm_mail = (CSNM.fromUserId == 0 && CSNM.type != 1);

            _is_attach = false;
            String att = CSNM.attachment;
            if (att != null && att.Length > 0) {
                String sATT = att.Trim();
                // For example, " [{...}] " passes, while "[]" and "{...}" both leave _is_attach
                // false.
                _is_attach = (!string.Empty.Equals(sATT) && !"[]".Equals(sATT) && sATT.IndexOf("[") == 0);
                if (_is_attach) {
                    try {
                        list_attach = (ArrayList)Toolkit.JSON.JsonDecode(sATT);
                        System.Text.StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < list_attach.Count; i ++) {
                            Hashtable h = (Hashtable)list_attach[i];
                            String type = h["type"].ToString();
                            // A character entry shows the character's localized name when its gid
                            // is found, and otherwise keeps the raw type. Other types use the
                            // resource name.
                            switch (type) {
                                case "Character":
                                    int gid = int.Parse(h["gid"].ToString());
                                    Database.Character mCha = StorageStruct.my.getChaByGid(gid);
                                    if (mCha != null) {
                                        type = data.DTexts.getStrByTid(mCha.TID);
                                    }
                                    break;
                                default:
                                    type = UIDataUtil.getResName(type);
                                    break;
                            }
                            sb.Append(type).Append(":").Append(h["count"].ToString()).Append(",");
                        }
                        String x = sb.ToString();
                        // Each entry adds "name:count," and the last comma is dropped. Gold 100
                        // and Elixir 50 give "<gold name>:100,<elixir name>:50".
                        if (x.Length > 0) {
                            x = x.Substring(0, x.Length - 1);
                        }

                        attachLab.text = x;
                    } catch (Exception ee) {
                        // A failed cast, a missing key or a bad gid is logged, and the trimmed raw
                        // attachment text is shown instead.
                        Debug.LogException(ee);
                        attachLab.text = sATT;
                    }
                } 
            } 
            
            UIDataUtil.setUIImgAutoScale(mailTs, this.CSNM.viewed ? readedImg : notReadImg);
        }

        // The callbacks are stored even when the row was hidden for a null CSNM.
        exceFunClick = exceFunToRefrush;
        exceFunClickRep = exceFunToJump;
        exceFunWhenDel = exceFunWhenClickDel;
        exceFunWhenHarvest = exceFunToHarvest;
    }

    private void refreshView() {

        // 45 is the collapsed row height. Content, attachment and button heights are added to it
        // when the row is open.
        int bgY = 45;

        String delStr = data.DTexts.getStrByTid("TID_shanchu");

        String bgDelBtnStr = btnRedImg;

        contLab.gameObject.SetActive(isOpen);
        btnSendObj.SetActive(isOpen && !is_gm_mail);
        btnDelObj.SetActive(isOpen);

        if (this.CSNM != null && this.CSNM.type == 1){
            delStr = data.DTexts.getStrByTid("TID_BUTTON_REJECT");
        }

        if (isOpen) {
            // Content height is the label's relative height times its scale, plus the absolute
            // value of its vertical offset. With relativeSize.y 3, scale 20 and y -40, that is 60
            // + 40 = 100, so bgY becomes 145.
            float contentPosY = contLab.relativeSize.y * contLab.transform.localScale.y;
            contentPosY += Math.Abs(contLab.transform.localPosition.y);
            bgY = bgY + (int)Math.Abs(contentPosY);

            #region attach

            if (_is_attach) {

                #region attach meterial

                // The attachment block is placed just below the content, at the current bgY.
                attachWrapObj.transform.localPosition = new Vector3(-50, -bgY, -1);

                float atLabHeight = attachLab.relativeSize.y * attachLab.transform.localScale.y;
                atLabHeight += Math.Abs(attachLab.transform.localPosition.y);
                int dd = (int)Math.Abs(atLabHeight);

                // The attachment area takes at least 50 units. Continuing the example, a smaller
                // label still raises bgY from 145 to 195.
                dd = dd > 50 ? dd : 50;

                bgY = bgY + dd;
                dd = dd + 5;

                // An unclaimed attachment turns the delete button green and gives it the claim
                // text.
                if (this.CSNM != null && this.CSNM.isReceive == false) {
                    bgDelBtnStr = btnGreenImg;
                    delStr = data.DTexts.getStrByTid("TID_lingqujiangli");
                }
                #endregion
            }

            #endregion                      

            delBtnBgSpr.spriteName = bgDelBtnStr;

            // The buttons sit at the bottom of the content and attachment, here y -195. Then 50
            // more is added for the button row, giving 245.
            btnSendObj.transform.localPosition = new Vector3(100, -bgY, -2);
            btnDelObj.transform.localPosition = new Vector3(650, -bgY, -2);

            bgY = bgY + 50;
        }

        // The label is set on every refresh, so after a claim it goes back to the delete or reject
        // text.
        btnDelLab.text = delStr;

        attachWrapObj.SetActive(isOpen && _is_attach);

        // The background is 925 wide and bgY tall. The collider is centred half that height down,
        // using integer division: 245 gives -122.
        bgSpr.transform.localScale = new Vector3(925, bgY, 1);
        BoxCollider box = NGUITools.AddWidgetCollider(this.gameObject);
        Vector3 v = Vector3.zero;
        v.y = -bgY / 2;
        v.z = -2;
        box.center = v;
    }

    void clickToJumpSendMail() {
        bool bb = true;

        if (bb && exceFunClickRep != null) {
            exceFunClickRep(this);
        }
    }

    /// <summary>
    /// While an attachment is unclaimed, this button claims it instead of deleting the mail.
    /// </summary>
    void clickToDelMail() {
        //has meterial not yet received ==> harvest mail
        if (this._is_attach && !this.CSNM.isReceive) {
            clickToHarvest();
            return;
        }

        if (exceFunWhenDel != null) {
            // Deletion goes through UIPAlert, with the delete callback and this cell handed to it,
            // instead of calling the callback directly.
            UIPAlert.self.initView(string.Empty, "TID_shanchuyoujian", exceFunWhenDel, this, 0);
        }
    }

    /// <summary>
    /// Lists the attachments that exceed free space as "countname" joined by commas, or returns
    /// empty when everything fits. Only Elixir, Gold and Character are checked. For example, Gold
    /// 500 with 300 free space gives "500&lt;gold name&gt;".
    /// </summary>
    private string more_than_harvest_str() {
        String harvestStr = string.Empty;
        //check
        if (this.list_attach != null && this.list_attach.Count > 0) {
            System.Text.StringBuilder sb = new StringBuilder(string.Empty);
            for (int i = 0; i < this.list_attach.Count; i++) {
                Hashtable h = (Hashtable)list_attach[i];
                String type = h["type"].ToString();
                String sCount = h["count"].ToString();
                int count = int.Parse(sCount);

                switch (type) {
                    case "Elixir":
                        if (count > StorageStruct.my.getRemainElixirSpace()) {
                            type = UIDataUtil.getResName(type);
                            sb.Append(count).Append(type).Append(",");
                        }

                        break;
                    case "Gold":
                        if (count > StorageStruct.my.getRemainGoldSpace()) {
                            type = UIDataUtil.getResName(type);
                            sb.Append(count).Append(type).Append(",");
                        }

                        break;
                    case "Character":
                        int gid = int.Parse(h["gid"].ToString());
                        Database.Character mCha = StorageStruct.my.getChaByGid(gid);
                        if (mCha != null) {
                            int remain_space = StorageStruct.my.getTroopHouseRemainSpace();
                            // Troop space needed is HousingSpace times count. HousingSpace 5 with
                            // count 3 needs 15, which overflows 10 free.
                            int need_space = mCha.HousingSpace * count;
                            if (need_space > remain_space) {
                                String x = data.DTexts.getStrByTid(mCha.TID);
                                sb.Append(count).Append(x).Append(",");
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            harvestStr = sb.ToString();
            if (harvestStr.Length > 0) {
                harvestStr = harvestStr.Substring(0, harvestStr.Length - 1);
            }

        }

        return harvestStr;
    }

    void clickToHarvest() {
        String more_str = more_than_harvest_str();

        // When everything fits, the claim goes straight to sureHarvest. Otherwise an alert lists
        // the overflow and confirms through sureHarvest.
        if (string.Empty.Equals(more_str)) {
            sureHarvest(null);
        } else {
            String aStr = UIDataUtil.getRepleaseStr("TID_lingqukongjianbuzu", more_str);
            UIPAlert.self.initView(string.Empty, aStr, sureHarvest, this, 0);
        }
    }

    void sureHarvest( object o) {
        if (_is_attach && exceFunWhenHarvest != null) {
            exceFunWhenHarvest(this);
        }
    }

    /// <summary>
    /// isReceive is set before refreshView so the button loses its claim look.
    /// </summary>
    public void refreshWhenHarvest() {
        this.CSNM.isReceive = true;
        this.change_res_harvest();
        this.refreshView();
    }

    /// <summary>
    /// Applies each attachment to the player's storage. Elixir, Gold and Diamonds go through
    /// changeResAndResetAllocation, and both spellings of Medal add to medal.
    /// </summary>
    private void change_res_harvest() {
        if (list_attach != null && list_attach.Count > 0) {
            for (int i = 0; i < list_attach.Count; i++) {
                Hashtable h = (Hashtable)list_attach[i];
                string type = h["type"].ToString();

                String sCount = h["count"].ToString();
                int count = int.Parse(sCount);
                switch (type) {
                    case "Elixir":
                    case "Gold":
                    case "Diamonds":
                        UIDataUtil.changeResAndResetAllocation(type, count);

                        break;
                    case "Medal":
                    case "medal":
                        StorageStruct.my.medal += count;
                        break;
                    case "Character":

                        int gid = int.Parse(h["gid"].ToString());
                        Database.Character mCha = StorageStruct.my.getChaByGid(gid);
                        if (mCha != null) {
                            // Characters are added one at a time, and the free space is read again
                            // each time; any that do not fit are not added. HousingSpace 5 with 12
                            // free and count 3 adds two (12 to 7 to 2).
                            for (int k = 0; k < count; k++) {
                                int remain_space = StorageStruct.my.getTroopHouseRemainSpace();
                                if (remain_space >= mCha.HousingSpace) {
                                    StorageStruct.my.addStChaByGid(gid, 1);
                                }
                            }

                            STown.initTroopHousings2();
                        }

                        break;
                    default:
                        break;
                }
            }

            // The self view is rebuilt once after every entry is applied.
            UIPMyAnchor.self.initVisitSelfView();
        }

    }

}
