/*
 * Runs the leaderboard panel with player, clan and clan-search tabs, plus a money ranking tab when
 * a matching activity is current. The first check of the clan tab sends one request; the
 * onTopAlliance reply calls OnActivateClan again, which then pages the stored clan list locally.
 * Player tops are paged from storage without any request. Clicking a player opens the visit
 * dialog, while clicking a clan requests its details; the onViewAlliance reply builds the clan
 * view, and clickBtnBack hides it.
 */
using UnityEngine;
using Toolkit;
using CocService;

public class UIPRank : UIPBase {

  public static UIPRank self;

  public UILabel title;
  public UILabel activateClanLabel;
  public UILabel activatePlayerLabel;
  public UILabel activateSearchLabel;

  public UILabel nextPlayerLabel;
  public UILabel nextClanLabel;
  public UILabel labelInfo;
  public UILabel labelTop1;
  public UILabel labelTop2;
  public UILabel labelTop3;
  public UILabel labelActivity;
  public UILabel labelTime;

  public UIPanel panel_Player;
  public UIPanel panel_Clan;

  public UIGrid gridPlayer;
  public UIGrid gridClan;

  public GameObject cellTopPlayer;
  public GameObject nextPagePlayer;

  public GameObject cellTopClan;
  public GameObject nextPageClan;

  public GameObject btnBackObj;
  public GameObject prefableUIOAC;
  public GameObject prefableUISAC;

  private GameObject oneClanObj;
  private GameObject searchACObj;

  
  // 争霸荣耀
  public UILabel tagMoneyLab;
  public UILabel pmonLab;
  public GameObject tagMoneyObj;
  public GameObject prefableMoney;
  public GameObject topMoneyWrapObj;
  public UIGrid grid_mn;

  public UIPRank() {
    self = this;
  }

  /// <summary>
  /// Last page shown in each list, starting at 1; the next-page handlers advance these values.
  /// </summary>
  private int activateClanPage = 1;

  private int activatePlayerPage = 1;

  /// <summary>
  /// Number of rows per page for both the player and clan lists.
  /// </summary>
  private int size = 10;

  /// <summary>
  /// The two init flags make each list's first build happen only once per instance.
  /// isSendActivateClan makes the clan request go out only once.
  /// </summary>
  private bool initActivateClan = false;
  private bool isSendActivateClan = false;

  private bool initActivatePlayer = false;

  /// <summary>
  /// The second call to OnActivateClan made from onTopAlliance finds isSendActivateClan already
  /// set, so it builds the list instead of sending a new request.
  /// </summary>
  public override void handleNetwork(NAbsPanel.OnNetWorkData netData) {
    base.handleNetwork(netData);
    switch (netData.interfaceName) {
    case "onTopAlliance":
      OnActivateClan(true);
      UIPRequestLoading.self.closeRLoadView();
      break;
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
    // The search results are refreshed only if the search view has been created.
    case "onSearchAlliance":

      if(searchACObj != null) {
        var script = searchACObj.GetComponent<UICSearchClan>();
        script.refreshSearchResultView();
      }
      break;
    }
  }

  /// <summary>
  /// The labels are set before base.initSelfView runs. The countdown shows the formatted remaining
  /// time while topClanCountdown is still ahead of the current time; at zero or below the label is
  /// blank.
  /// </summary>
  public override void initSelfView() {
    title.text = data.DTexts.getStrByTid("TID_RANKTITLE");
    activatePlayerLabel.text = data.DTexts.getStrByTid("TID_PLAYER_LEADERBOARDS");
    activateClanLabel.text = data.DTexts.getStrByTid("TID_ALLIANCE_LEADERBOARDS");
    activateSearchLabel.text = data.DTexts.getStrByTid("TID_ALLIANCE_TAB_NAME");
    nextClanLabel.text = data.DTexts.getStrByTid("TID_dianjigenduo");
    nextPlayerLabel.text = data.DTexts.getStrByTid("TID_dianjigenduo");
    labelActivity.text = data.DTexts.getStrByTid("TID_LEADERBOARDBANNER_CLANTOURNAMENTS");
    labelInfo.text = data.DTexts.getStrByTid("TID_LEADERBOARDBANNER_REWARD");
    labelTop1.text = UIDataUtil.getGlobalNumValById(103) + string.Empty;
    labelTop2.text = UIDataUtil.getGlobalNumValById(104) + string.Empty;
    labelTop3.text = UIDataUtil.getGlobalNumValById(105) + string.Empty;
    var dleft = StorageStruct.my.topClanCountdown - DateEx.newDateLong(false);
    if (dleft > 0) {
      labelTime.text = UIDataUtil.getTimeStrMS(dleft, false);
    } else {
      labelTime.text = string.Empty;
    }

    base.initSelfView();

    
    // The money tab is made visible only when a current activity exists and its record type is 17.
    StActivity curAct = StorageStruct.my.getTopMoneyActivity();
    if ( curAct != null && curAct.getHD().Type == 17 ) {
      // lable 里增加数据显示
      tagMoneyLab.text = data.DTexts.getStrByTid("TID_gerenchongzhibang");
      tagMoneyObj.SetActive(true);

    }
    

    initViewState();
  }

  /// <summary>
  /// Only closes the clan detail view; every tab handler calls it after switching.
  /// </summary>
  private void initViewState() {
    clickBtnBack();
  }

  private void clickBtnBack() {
    btnBackObj.SetActive(false);
    if (oneClanObj != null) {
      oneClanObj.SetActive(false);
    }
  }


  /// <summary>
  /// The first checked call sends the request and returns without touching the panel. Later calls
  /// build the list once, then show or hide panel_Clan to match the toggle.
  /// </summary>
  private void OnActivateClan(bool isChecked) {
    if (!isSendActivateClan && isChecked) {
      isSendActivateClan = true;
      UIPRequestLoading.self.initLoadingView();
      Net.Client().topAlliance();
      return;
    }

    if (isChecked && !initActivateClan) {
      resetList(gridClan, cellTopClan, StorageStruct.my.getPagePlayerTops(activateClanPage, size, StorageStruct.my.clanTops),
                typeof(CellTopClan), nextPageClan, true, new InitCellDelegate(cellTopClanView));

      // The next-page control shows while the page count exceeds the current page; for example, 3
      // pages with page 1 shown leaves it visible.
      int clanTopCount = StorageStruct.my.getPagePlayerTopsCount(size, StorageStruct.my.clanTops);
      if (clanTopCount > activateClanPage) {
        NGUITools.SetActive(nextPageClan.gameObject, true);
      } else {
        NGUITools.SetActive(nextPageClan.gameObject, false);
      }
      initActivateClan = true;

    }
    
    if (panel_Clan != null) {
      NGUITools.SetActive(panel_Clan.gameObject, isChecked);
    }

    initViewState();
  }

  /// <summary>
  /// Same pattern as the clan tab, but the stored playerTops list is used directly without any
  /// request.
  /// </summary>
  private void OnActivatePlayer(bool isChecked) {
    if (isChecked && !initActivatePlayer) {
      resetList(gridPlayer, cellTopPlayer, StorageStruct.my.getPagePlayerTops(activatePlayerPage, size, StorageStruct.my.playerTops),
                typeof(CellTopPlayer), nextPagePlayer, true, new InitCellDelegate(cellTopPlayerView));

      int pTopCount = StorageStruct.my.getPagePlayerTopsCount(size, StorageStruct.my.playerTops);
      if (pTopCount > activatePlayerPage) {
        NGUITools.SetActive(nextPagePlayer.gameObject, true);
      } else {
        NGUITools.SetActive(nextPagePlayer.gameObject, false);
      }
      initActivatePlayer = true;

    }
    
    if (panel_Player != null) {
      NGUITools.SetActive(panel_Player.gameObject, isChecked);
    }

    initViewState();
  }

  /// <summary>
  /// Advances the page only while pages remain; when none remain it hides the button and returns.
  /// </summary>
  private void OnNextActivatePlayer() {
    int pTopCount = StorageStruct.my.getPagePlayerTopsCount(size, StorageStruct.my.playerTops);
    if (activatePlayerPage < pTopCount) {
      activatePlayerPage++;
    } else {
      NGUITools.SetActive(nextPagePlayer.gameObject, false);
      return;
    }

    if (activatePlayerPage < 1) {
      return;
    }

    // Index at which the new rows start; for example, page 3 with size 10 gives 20.
    int appendIndex = (activatePlayerPage - 1) * size;
    appendList(gridPlayer, cellTopPlayer, StorageStruct.my.getPagePlayerTops(activatePlayerPage, size, StorageStruct.my.playerTops),
               typeof(CellTopPlayer), appendIndex, nextPagePlayer, new InitCellDelegate(cellTopPlayerView));

    if (pTopCount > activatePlayerPage) {
      NGUITools.SetActive(nextPagePlayer.gameObject, true);
    } else {
      NGUITools.SetActive(nextPagePlayer.gameObject, false);
    }
  }


  /// <summary>
  /// Same paging as OnNextActivatePlayer, applied to the clan list.
  /// </summary>
  private void OnNextActivateClan() {
    var pTopCount = StorageStruct.my.getPagePlayerTopsCount(size, StorageStruct.my.clanTops);
    if (activateClanPage < pTopCount) {
      activateClanPage++;
    } else {
      NGUITools.SetActive(nextPageClan.gameObject, false);
      return;
    }

    if (activateClanPage < 1) {
      return;
    }
    int appendIndex = (activateClanPage - 1) * size;
    appendList(gridClan, cellTopClan, StorageStruct.my.getPagePlayerTops(activateClanPage,size,StorageStruct.my.clanTops),
               typeof(CellTopClan), appendIndex, nextPageClan, new InitCellDelegate(cellTopClanView));

    
    if (pTopCount > activateClanPage) {
      NGUITools.SetActive(nextPageClan.gameObject, true);
    } else {
      NGUITools.SetActive(nextPageClan.gameObject, false);
    }
  }

  /// <summary>
  /// Each check builds a new search view and replaces searchACObj; unchecking only hides the
  /// current one.
  /// </summary>
  private void OnActivateSearch(bool isChecked) {
    if (isChecked) {
      initSearchACView();
    }
    
    if (searchACObj != null) {
      searchACObj.SetActive(isChecked);
    }

    initViewState();
  }

  /// <summary>
  /// Hooks clickSearchedOneClan into the view, so choosing a result requests that clan's details.
  /// </summary>
  private void initSearchACView() {
    Vector3 pos = new Vector3(0, -50, -1);
    searchACObj = UICSearchClan.preInitSearchClanView(boxWrapObj, prefableUISAC, pos);
    UICSearchClan script = searchACObj.GetComponent<UICSearchClan>();
    script.exceFunWhenClickOneClan = new CallbackWithParam(clickSearchedOneClan);

  }

  /// <summary>
  /// Skips the request when the chosen clan is the player's own alliance.
  /// </summary>
  private void clickSearchedOneClan(object o) {
    var ce = (StAlliance)o;

    if (StorageStruct.my.alliance.id != ce.id) {
      Net.Client().viewAlliance(ce.id);
    }
  }

  private void cellTopPlayerView(GameObject go, object obj) { 
    var ctp = go.GetComponent<CellTopPlayer>();
    ctp.init(new CallbackWithParam(OnclickTopPlayer), (NTopUser)obj);
  }

  /// <summary>
  /// The dialog gets a clan callback only when allianceId is above zero; otherwise both clan
  /// arguments are null.
  /// </summary>
  private void OnclickTopPlayer(object obj) {
    CellTopPlayer ctp = (CellTopPlayer)obj;
    
    var backT = ctp.topUser;

    if (backT.allianceId > 0) {
     UIPVisit.self.initVisitView(backT.name, new CallbackWithParam(clickVisitTargetBtn),
                                  backT.uid,
                                  new CallbackWithParam(clickVisitPepClan), backT.allianceId);
    } else {
      UIPVisit.self.initVisitView(backT.name, new CallbackWithParam(clickVisitTargetBtn),
                                  backT.uid, null, null);
    }
   
  }

  /// <summary>
  /// Ignores the player's own id, so choosing oneself does nothing.
  /// </summary>
  private void clickVisitTargetBtn(object o) { 
    var target_id = (int)o;
    if ( target_id != StorageStruct.my.id ) {
        UIDataUtil.goToVisitTargetView(target_id,new CallbackNoneParam(self.clickCloseView));
    }
  }
  
  private void cellTopClanView(GameObject go, object obj) {
    var ctc = go.GetComponent<CellTopClan>();
    ctc.init(new CallbackWithParam(OnclickTopClan), (NTopAlliance)obj);
  }

  /// <summary>
  /// As with search results, the player's own alliance is not requested.
  /// </summary>
  private void OnclickTopClan(object obj) {
    CellTopClan ctc = (CellTopClan)obj;
    if (ctc.topCan.aid != StorageStruct.my.alliance.id) {
      Net.Client().viewAlliance(ctc.topCan.aid);
    }
  }
  
  public void visitOneClanView(StAlliance oneClanEntity) {
    btnBackObj.SetActive(true);
    Vector3 pos = new Vector3(0, -50, -10);
    oneClanObj = UICOneClan.preInitOneClanView(boxWrapObj, prefableUIOAC, oneClanEntity, pos, null);
  }

  public void clickVisitPepClan(object o) {
    int cid = (int)o;
    Net.Client().viewAlliance(cid);
  }

  #region 2com
  /// <summary>
  /// Builds the money list on each check, and the wrapper follows the toggle.
  /// </summary>
  private void OnActivateMoney(bool isChecked) {
    if (isChecked) {
      initTopMoneyView();
    }

    if (topMoneyWrapObj != null) {
      topMoneyWrapObj.SetActive(isChecked);
    }

    initViewState();
  }

  /// <summary>
  /// Expects getTopMoneyActivity to return an activity. The call fills begin_time and end_time from
  /// the activity record into its localized text through PStr, then lists pmoneyTops with
  /// CellTopMoney cells.
  /// </summary>
  private void initTopMoneyView() {
    
    StActivity atiApmT = StorageStruct.my.getTopMoneyActivity();

    Database.Huodong hd = atiApmT.getHD();
    string cmmInfo = data.DTexts.getStrByTid(hd.Texts);

    NewMap map_er = new Toolkit.NewMap();
    map_er.Add("begin_time", hd.Starttime);
    map_er.Add("end_time", hd.Closettime);
    
    cmmInfo = PStr.begin(string.Empty).a(cmmInfo, map_er).end(string.Empty);


    pmonLab.text = cmmInfo;


    var dataList = StorageStruct.my.pmoneyTops;

    resetList(grid_mn, prefableMoney, dataList, typeof(CellTopMoney), new InitCellDelegate(initCellTopPMoneyView));
  }


  private void initCellTopPMoneyView(GameObject obj, object o) {
    CellTopMoney cmt = obj.GetComponent<CellTopMoney>();
    cmt.initCellTopMoneyView((NTopOrderUser)o);
  }
  #endregion
}
