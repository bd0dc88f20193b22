/*
 * Drives a tabbed mail panel with four sections: battle-log mail, the player inbox, a write-mail
 * form and a feedback page. Each OnActivate handler acts only on a checked event: it first hides
 * every section through initViewState and then builds its own from lists held in StorageStruct.my.
 * Extra pages are requested through Net.Client. Replies arrive in handleNetwork, which closes the
 * loading panel and appends to or rebuilds the matching list. Cell callbacks store the clicked
 * cell in a field (replyPlaer, attach_mail, visitCellTarget) so that a later view or reply can use
 * it.
 */
using UnityEngine;
using Toolkit;
using System;
using System.Collections;
using CocService;

public class UIPMail : UIPBase {

  // 邮件
  public static UIPMail self;

  public GameObject sendMailObj;
  public GameObject attackMailObj;

  public GameObject botMailTsObj;

  public GameObject playerMailObj;
  public GameObject serviceObj;
  public GameObject tagBoxObj;

  public GameObject nextPageForPlayerMail;
  public UILabel mailTit;
  public UILabel mailTag1;
  public UILabel mailTag2;
  public UILabel mailTag3;
  public UILabel mailTag4;

  // 发件
  public GameObject cellMailObj;
  public GameObject mailWrap;
  public GameObject tableMailWrap;

  public GameObject cellPlayMailObj;

  public UILabel btnSendMailLab;
  public UILabel seeMorePlayerMailLab;

  public GameObject btnBackObj;
  public GameObject prefableUIOAC;

  public UnityEngine.GameObject topLTObj;
  public UnityEngine.GameObject botRtObj;
  // 反馈
  public UILabel btnSendLab;
  public UILabel scSinaWeiboLab;
  public UILabel scQQWeiboLab;
  public UILabel scQQQunLab;

  public UIInput infoInput;

  // 外人信
  public UIInput playerNameInput;
  public UIInput mailContentInput;
  public UIInput mailTitInput;

  // 战斗纪录
  public UILabel botMailTsInfo;
  public UILabel moreAttackMail;
  public GameObject nextPageForAttack;

  public UnityEngine.GameObject prefableUICEm;

  /// <summary>
  /// Placeholder created by initEmptyView when the chosen list has no mail; initViewState hides it
  /// on the next tab switch.
  /// </summary>
  private GameObject emptyObj;
  private GameObject oneClanObj;
  /// <summary>
  /// Cell whose reply or invite button was pressed last; initSendMailView copies its sender into
  /// the recipient field. initSelfView clears it on each open.
  /// </summary>
  private CellPlayerMail replyPlaer;
  /// <summary>
  /// Cell whose attachment is being received; the onReceiveAttachment reply calls
  /// refreshWhenHarvest on it.
  /// </summary>
  private CellPlayerMail attach_mail;
  private CellEmail visitCellTarget;
  /// <summary>
  /// Feedback texts already sent; clickSendService skips any text found here, so the same message
  /// is not sent twice. It is created once and kept across later initSelfView calls.
  /// </summary>
  private Toolkit.NewSet feedB;

  public UIPMail() {
    self = this;
  }

  /// <summary>
  /// Next inbox page to request; clickMorePlayerMail sends the current value and then adds one.
  /// </summary>
  private int playerMailPage = 1;

  private int attactMailPage = 1;

  /// <summary>
  /// Routes server replies by interface name. For a send result, 0 and 1 both count as success and
  /// clear the title and content inputs. A result of -2 shows a different notice, and any other
  /// code only closes the loading panel.
  /// </summary>
  public override void handleNetwork(NAbsPanel.OnNetWorkData netData) {
    base.handleNetwork(netData);
    switch (netData.interfaceName) {
    case "onSendEmailBack":
      UIPRequestLoading.self.closeRLoadView();
      var sendResult = netData.succ;

      switch (sendResult) {
      case 0:
      case 1:
        UIDataUtil.noticeInfo("TID_fasongchenggong", Color.green);
        mailContentInput.text = String.Empty;
        mailTitInput.text = String.Empty;
        break;
      case -2:
        UIDataUtil.noticeInfo("TID_siliao_meiren", Color.red);
        break;
      }
      break;
    // Page replies append the new rows to the existing table instead of rebuilding it.
    case "onGetEmailBack":
      UIPRequestLoading.self.closeRLoadView();
      appendPlayerMail();
      break;
    case "onMailsForPage":
      UIPRequestLoading.self.closeRLoadView();
      appendAttackMail();
      break;
    // Codes 0 and 1 open the clan that the reply stored in StorageStruct.my.visitAlliance; code 10
    // shows a notice instead.
    case "onViewAlliance":
      var viewResult = netData.succ;

      switch (viewResult) {
      case 0:
      case 1:
        visitOneClanView(StorageStruct.my.visitAlliance);
        break;
      case 10:
        UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED", Color.red);
        break;
      }
      
      break;
    // The inbox is rebuilt from storage after either reply. For an accept, clickToJumpSendView has
    // already removed the invite mail locally.
    case "onAcceptedInvite":
    case "onRejectInvite":
      UIPRequestLoading.self.closeRLoadView();
      initPlayerMailView();
      break;
    case "onReceiveAttachment":
      UIPRequestLoading.self.closeRLoadView();
      attach_mail.refreshWhenHarvest();
      break;
    }
  }

  #region i层
  /// <summary>
  /// Clears the remembered cells, sets the localized labels and closes any open clan view before it
  /// selects the first tab.
  /// </summary>
  public override void initSelfView() {
    base.initSelfView();

    visitCellTarget = null;
    replyPlaer = null;
    attach_mail = null;
    if (feedB == null){
        feedB = new Toolkit.NewSet();
    }
    mailTit.text = data.DTexts.getStrByTid("TID_BATTLE_INBOX");
    mailTag1.text = data.DTexts.getStrByTid("TID_BATTLE_LOG");
    mailTag2.text = data.DTexts.getStrByTid("TID_BUTTON_INFO");
    mailTag3.text = data.DTexts.getStrByTid("TID_KEFU");
    mailTag4.text = data.DTexts.getStrByTid("TID_xiexin");

    botMailTsInfo.text = data.DTexts.getStrByTid("TID_guoqixingxi");

    clickBtnBack();

    // Selects the first tab and builds the battle log directly by calling OnActivateAttLog(true).
    var tagBox = UITagBox.getTagByName(tagBoxObj, "Checkbox_00");
    if (tagBox != null) {
      if (tagBox.isChecked) {
        tagBox.isChecked = false;
      }
      tagBox.clickThisTagBox();
      OnActivateAttLog(true);
    }
  }

  /// <summary>
  /// Hides the clan detail view and its back button; oneClanObj stays null until visitOneClanView
  /// has run once.
  /// </summary>
  private void clickBtnBack() {
    if (oneClanObj != null) {
      oneClanObj.SetActive(false);
    }
    btnBackObj.SetActive(false);
  }
  #endregion

  #region s层
  /// <summary>
  /// Hides every section so that the handler calling it can show exactly one; emptyObj exists only
  /// after initEmptyView has run.
  /// </summary>
  private void initViewState() {
    serviceObj.SetActive(false);
    attackMailObj.SetActive(false);

    playerMailObj.SetActive(false);
    sendMailObj.SetActive(false);

    botMailTsObj.SetActive(false);
    if (emptyObj != null) {
      emptyObj.SetActive(false);
    }
  }

  /// <summary>
  /// Builds the empty-list placeholder under boxWrapObj at (0, -50, -30) with empty texts and keeps
  /// it in emptyObj.
  /// </summary>
  private void initEmptyView() {
    Vector3 pos = new Vector3( 0, -50, -30);

    emptyObj = UICEmpty.preInitEmptyView(boxWrapObj, prefableUICEm, pos, string.Empty, string.Empty);
  }
  

  #region 邮件
  /// <summary>
  /// A null mail list counts as zero mails. With no mail it shows only the placeholder and leaves
  /// the inbox hidden; otherwise it rebuilds the list and shows it together with the bottom notice.
  /// </summary>
  private void OnActivateInbox(bool isChecked) {
    if (isChecked) {
      int count = 0;
      if (StorageStruct.my.playerMails != null) {
        count = StorageStruct.my.playerMails.Count;
      }
      
      var isEmpty = count <= 0;

      initViewState();
      if (isEmpty) {
        initEmptyView();
        return ;
      }
    
      // 有邮件
      initPlayerMailView();
      playerMailObj.SetActive(true);

      botMailTsObj.SetActive(true);
    }
  }

  /// <summary>
  /// Sends the current page number and then advances it, so the first click asks for page 1 and the
  /// next for page 2; the reply comes back as onGetEmailBack.
  /// </summary>
  private void clickMorePlayerMail() {
    UIPRequestLoading.self.initLoadingView();
    Net.Client().getEmail(playerMailPage);
    playerMailPage++;
  }

  /// <summary>
  /// Cell initializer used by UIScrollList: it binds the NMail to the cell and passes four
  /// callbacks in this order: open, reply or accept, delete, and receive attachment.
  /// </summary>
  private void cellPlayerMailView(GameObject obj, object o) {
    var cpm = obj.GetComponent<CellPlayerMail>();
    cpm.CSNM = (NMail)o;
    cpm.initView(new CallbackWithParam(clickOnePlayerMail), new CallbackWithParam(clickToJumpSendView), new CallbackWithParam(clickDelMail), new CallbackWithParam(exceHarvestResFun));
  }

  /// <summary>
  /// Stores the cell before sending the request, so the reply knows which cell to refresh.
  /// </summary>
  private void exceHarvestResFun(object o) {
    attach_mail = (CellPlayerMail)o;
    UIPRequestLoading.self.initLoadingView();
    Net.Client().receiveAttachment(attach_mail.CSNM.id);
  }
  

  /// <summary>
  /// Rebuilds the inbox table from getPlayerMailLst(0) using cellPlayMailObj as the cell template,
  /// then shows the next-page control.
  /// </summary>
  private void initPlayerMailView() {
    seeMorePlayerMailLab.text = data.DTexts.getStrByTid("TID_dianjigenduo");

    var table = tableMailWrap.GetComponent<UITable>();

    ArrayList backPmls = StorageStruct.my.getPlayerMailLst(0);

    UIScrollList.reListForTable(table, cellPlayMailObj, backPmls, typeof(CellPlayerMail), nextPageForPlayerMail, new InitCellCallDelegate(cellPlayerMailView));

    if (nextPageForPlayerMail != null) {
      nextPageForPlayerMail.SetActive(true);
    }
  }


  /// <summary>
  /// Makes the table lay out its cells again after one of them was opened or hidden.
  /// </summary>
  private void refreshTableWrap() {
    var table = tableMailWrap.GetComponent<UITable>();
    if (table != null) {
      table.Reposition();
    }
  }

  /// <summary>
  /// Only unread mail is marked as viewed, in memory, in storage and on the server, so later clicks
  /// just lay out the table again.
  /// </summary>
  private void clickOnePlayerMail(object o) {
    var cpm = (CellPlayerMail)o;

    if (!cpm.CSNM.viewed) {
     cpm.CSNM.viewed = true;
      StorageStruct.my.changePlayerMailState(cpm.CSNM);
      Net.Client().viewed(cpm.CSNM.id);

      
    }

    refreshTableWrap();
  }

  /// <summary>
  /// Type 1 mail is handled as an invite: it is removed from storage and accepted through
  /// target_id, and the reply then rebuilds the inbox. Other mail switches to the write tab, whose
  /// view reads replyPlaer for the recipient.
  /// </summary>
  private void clickToJumpSendView(object o) {
    replyPlaer = (CellPlayerMail)o;

    if (replyPlaer.CSNM.type == 1) {
      StorageStruct.my.removePlayerMail(replyPlaer.CSNM);
      UIPRequestLoading.self.initLoadingView();
      Net.Client().acceptedInvite(replyPlaer.CSNM.target_id);
      return ;
    }
    
    var tagBox = UITagBox.getTagByName(tagBoxObj, "Checkbox_03");
    if (tagBox != null) {
      tagBox.clickThisTagBox();
    }
  }

  /// <summary>
  /// Removes the mail locally and hides its cell without waiting for the server, then lays out the
  /// table again.
  /// </summary>
  private void clickDelMail(object o) {
    var cpm = (CellPlayerMail)o;
    StorageStruct.my.removePlayerMail(cpm.CSNM);
    Net.Client().deleteMail(cpm.CSNM.id);
    cpm.gameObject.SetActive(false);
    refreshTableWrap();
  }

  /// <summary>
  /// Appends the last fetched page. appendMail is the number of stored mails minus the page size;
  /// for example, 30 stored with a page of 10 gives 20. A null page means nothing more came back,
  /// so the next-page control is hidden.
  /// </summary>
  private void appendPlayerMail() {

    if (StorageStruct.my.pagePlayerMails == null) {
        nextPageForPlayerMail.SetActive(false);
        return ;
    }
    var psize  = StorageStruct.my.pagePlayerMails.Count;
    var appendMail = StorageStruct.my.playerMails.Count -psize;
    var table  = tableMailWrap.GetComponent<UITable>();

    UIScrollList.appendListForTable(table, cellPlayMailObj, StorageStruct.my.getPlayerMailLst(1), typeof(CellPlayerMail),
            appendMail, nextPageForPlayerMail, new InitCellCallDelegate(cellPlayerMailView));
  }
  #endregion

  #region 外发信
  /// <summary>
  /// Fills the input placeholders and clears the title and content. The recipient is pre-filled
  /// from replyPlaer when a reply led here; otherwise it is left blank.
  /// </summary>
  private void initSendMailView() {
    btnSendMailLab.text = data.DTexts.getStrByTid("TID_BUTTON_SEND");

    playerNameInput.label.text = data.DTexts.getStrByTid("TID_shoujianren");
    mailContentInput.label.text = data.DTexts.getStrByTid("TID_shuru");
    mailTitInput.label.text = data.DTexts.getStrByTid("TID_youjianbiaoti");

    playerNameInput.text = (replyPlaer != null) ? replyPlaer.CSNM.fromUserName : string.Empty;
    mailContentInput.text = string.Empty;
    mailTitInput.text = string.Empty;
  }

  /// <summary>
  /// Trims all three fields and returns silently if any of them is empty; otherwise it shows the
  /// loading panel and sends.
  /// </summary>
  private void clickSendNewMailToPlayer() {
    var n = playerNameInput.text.Trim();
    var t = mailTitInput.text.Trim();
    var c = mailContentInput.text.Trim();

    if (String.Empty.Equals(n)) {
      return;
    }

    if (String.Empty.Equals(t)) {
      return;
    }

    if (String.Empty.Equals(c)) {
      return;
    }

    UIPRequestLoading.self.initLoadingView();
    Net.Client().send2(n,t,c);
  }

  #endregion

  #region 战斗列表
  // 战斗列表
  private void clickMoreAttackMail() {
    // Uses the same paging as clickMorePlayerMail, but for battle mail; the onMailsForPage reply
    // appends the rows.
    UIPRequestLoading.self.initLoadingView();
    Net.Client().mailsForPage(attactMailPage);
    attactMailPage++;
  }

  /// <summary>
  /// Mirrors OnActivateInbox for battle mail: with no stored attack mail it shows the placeholder,
  /// otherwise it shows the rebuilt battle log.
  /// </summary>
  private void OnActivateAttLog(bool isChecked) {
    if (isChecked) {
      int count = 0;
      if (StorageStruct.my.attackMails != null) {
        count = StorageStruct.my.attackMails.Count;
      }
      
      var isEmpty = count <= 0;

      initViewState();
      if (isEmpty) {
        initEmptyView();
        return ;
      }
      initAttackLogView();
      attackMailObj.SetActive(true);

      botMailTsObj.SetActive(true);
    }
  }

  /// <summary>
  /// Rebuilds the battle table from getAttackMailLst(0) with CellEmail cells, then shows the
  /// next-page control.
  /// </summary>
  private void initAttackLogView() {
    moreAttackMail.text = data.DTexts.getStrByTid("TID_dianjigenduo");
    var table = mailWrap.GetComponent<UITable>();

    ArrayList backAttackMails = StorageStruct.my.getAttackMailLst(0);

    UIScrollList.reListForTable(table, cellMailObj, backAttackMails, typeof(CellEmail), nextPageForAttack, new InitCellCallDelegate(cellEmailView));

    if (nextPageForAttack != null) {
      nextPageForAttack.SetActive(true);
    }
  }

  /// <summary>
  /// Binds a StAttackMail to the cell; its only callback opens the visit dialog for that enemy.
  /// </summary>
  private void cellEmailView(GameObject obj, object o) {
    var ce = obj.GetComponent<CellEmail>();
    ce.oneAttackMail = (StAttackMail)o;
    var visitTarget = new CallbackWithParam(initVisitTargetView);
    ce.initEmailView(visitTarget);
  }

  /// <summary>
  /// The clan callback is passed only when the enemy's clanId is above zero; otherwise it stays
  /// null, so the visit dialog gets no clan action.
  /// </summary>
  private void initVisitTargetView(object o) {
    visitCellTarget = (CellEmail)o;
    var atkMail = visitCellTarget.oneAttackMail;
    CallbackWithParam call = null;

    if (atkMail.clanId > 0) {
        call = new CallbackWithParam(clickVisitClanBtn);
    }
    UIPVisit.self.initVisitView(atkMail.enemyUserName, new CallbackWithParam(clickVisitTargetBtn),  atkMail.enemyUserId, call, atkMail.clanId);
  }

  /// <summary>
  /// The visit dialog passes the user id; the call jumps to that player's view and hands over
  /// self.clickCloseView as its callback.
  /// </summary>
  private void clickVisitTargetBtn(object o) { 
    var target_id = (int)o;
    UIDataUtil.goToVisitTargetView(target_id,new CallbackNoneParam(self.clickCloseView));
  }

  /// <summary>
  /// Only sends the request; the onViewAlliance reply then opens the clan view.
  /// </summary>
  private void clickVisitClanBtn(object o) {
    var cId = (int)o;
    Net.Client().viewAlliance(cId);
  }

  /// <summary>
  /// Shows the back button and builds the clan detail under boxWrapObj; clickBtnBack hides it
  /// later.
  /// </summary>
  private void visitOneClanView(StAlliance oneClanEntity) {
    btnBackObj.SetActive(true);
    Vector3 pos = new Vector3(0, -50, -30);
    oneClanObj = UICOneClan.preInitOneClanView(boxWrapObj, prefableUIOAC, oneClanEntity, pos, null);
  }


  /// <summary>
  /// Same append rule as appendPlayerMail, applied to the attack mail list and its table.
  /// </summary>
  private void appendAttackMail() {

    if (StorageStruct.my.pageAttackMails == null) {
        nextPageForAttack.SetActive(false);
        return ;
    }

    int pageSize = StorageStruct.my.pageAttackMails.Count;
    int appendMail = StorageStruct.my.attackMails.Count - pageSize;
    var table = mailWrap.GetComponent<UITable>();

    UIScrollList.appendListForTable(table, cellMailObj, StorageStruct.my.getAttackMailLst(1), typeof(CellEmail), appendMail, nextPageForAttack, new InitCellCallDelegate(cellEmailView));
  }


  #endregion

  #region 建议
  /// <summary>
  /// The first two channel cases hand feedback to the Channel91 objects and return. Every other
  /// channel sends the trimmed text with type 0 and an empty title unless the text is empty or
  /// already in feedB, and then clears the input.
  /// </summary>
  private void clickSendService() {
    var chanell = UIDataUtil.getChannelForPayMoney();
    switch (chanell) {
    case "91and":
      Channel91And.self.feedback();
      return;
    case "91ios":
      Channel91Ios.self.enterFeedback();
      return;
    default:
      var t = infoInput.text.Trim();
      if (String.Empty.Equals(t)||feedB.Contains(t)) {
        return;
      }
      feedB.Add(t);
      Net.Client().send(0, String.Empty, t);
      infoInput.text = String.Empty;
      break;
    }
  }

  /// <summary>
  /// Picks labels by channel. The group, weibo and QQ weibo labels are blanked for some channels.
  /// For the Channel91 channels the send button text also changes and the input is hidden. The
  /// default case uses a second group label and makes the input visible again.
  /// </summary>
  private void initServiceView() {
    var channer = UIDataUtil.getChannelForPayMoney();

    serviceObj.SetActive(true);

    var tip = data.DTexts.getStrByTid("TID_KEFU1");
    var sendLabel = data.DTexts.getStrByTid("TID_BUTTON_SEND");

    infoInput.label.text = tip;

    var QQQunLabel = String.Empty;
    var QQWeiBoLabel = String.Empty;
    var SinaWeiBoLabel = String.Empty;
    QQWeiBoLabel = data.DTexts.getStrByTid("TID_QQ_weibo");
    SinaWeiBoLabel = data.DTexts.getStrByTid("TID_sina_weibo");
    switch (channer) {
    case "mi":
    case "none":
      QQQunLabel = data.DTexts.getStrByTid("TID_QQQUN");
      break;
    case "91and":
    case "91ios":
      QQWeiBoLabel = string.Empty;
      SinaWeiBoLabel = string.Empty;
      QQQunLabel = string.Empty;
      sendLabel = data.DTexts.getStrByTid("TID_FEEDBACK_BUTTON4");
      infoInput.gameObject.SetActive(false);
      break;
    case "25pp":
      SinaWeiBoLabel = string.Empty;
      QQWeiBoLabel = string.Empty;
      break;
    case "Mobile_CM":
      SinaWeiBoLabel = string.Empty;
      QQWeiBoLabel = string.Empty;
      QQQunLabel = string.Empty;
      break;
    default:
      QQQunLabel = data.DTexts.getStrByTid("TID_QQQUN2");
      infoInput.gameObject.SetActive(true);
      break;
    }

    btnSendLab.text = sendLabel;
    scQQQunLab.text = QQQunLabel;
    scQQWeiboLab.text = QQWeiBoLabel;
    scSinaWeiboLab.text = SinaWeiBoLabel;
  }
  #endregion
  

  /// <summary>
  /// For the Channel91 channels, checking this tab opens that channel's own feedback at once and
  /// leaves the current section as it is.
  /// </summary>
  private void OnActivateService(bool isChecked) {
    if (isChecked) {
      var channer = UIDataUtil.getChannelForPayMoney();
      if (channer == "91ios" || channer == "91and") {
        clickSendService();
        return;
      }
      initViewState();
      initServiceView();
    }
  }

  /// <summary>
  /// Shows the write form; its recipient depends on whether a reply set replyPlaer beforehand.
  /// </summary>
  private void OnActivateToWriteMail(bool isChecked) {
    if (isChecked) {
      initViewState();
      initSendMailView();
      sendMailObj.SetActive(true);
    }
  }

  /// <summary>
  /// Does nothing on the channels whose group label initServiceView blanks. Otherwise it opens one
  /// of two group pages, chosen by the same channel split as the label.
  /// </summary>
  private void clickQQQun() {
    var c = UIDataUtil.getChannelForPayMoney();
    if (c == "91and" || c == "91ios" || c == "25pp" || c == "Mobile_CM") {
      return;
    }
    var url = string.Empty;
    if (c == "mi" || c == "none") {
      url = "http://qun.qzone.qq.com/group#!/100000001/home";
    } else {
      url = "http://qun.qzone.qq.com/group#!/100000002/home";
    }
    Application.OpenURL(url);
  }

  /// <summary>
  /// Same channel filter as clickQQQun, then opens a fixed page.
  /// </summary>
  private void clickQQWeiBo() {
    var c = UIDataUtil.getChannelForPayMoney();
    if (c == "91and" || c == "91ios" || c == "25pp" || c == "Mobile_CM") {
      return;
    }
    var url = "http://t.qq.com/example_account";
    Application.OpenURL(url);
  }

  /// <summary>
  /// Same channel filter as clickQQQun, then opens a fixed page.
  /// </summary>
  private void clickSinaWeiBo() {
    var c = UIDataUtil.getChannelForPayMoney();
    if (c == "91and" || c == "91ios" || c == "25pp" || c == "Mobile_CM") {
      return;
    }
    var url = "http://e.weibo.com/u/1000000001";
    Application.OpenURL(url);
  }
  #endregion
}
