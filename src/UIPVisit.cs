using System.Collections;
using UnityEngine;

/// <summary>
/// Player pop-up shown over the current panel (not on the panel stack, like UIPAlert): a name
/// with up to two buttons (private chat / visit / view clan), or the own troops to donate to a
/// clan request (initVisitView2).
/// </summary>
public class UIPVisit : UIPBase
{
	public static UIPVisit self;
	public GameObject visitObj;
	public GameObject btn1Obj;
	public GameObject btn2Obj;
	public UILabel titleLab;
	public UILabel btn1Lab;
	public UILabel btn2Lab;
	//donate troops
	public GameObject donateObj;
	public GameObject prefableArmy;
	public GameObject armyGrid;
	public UILabel donateTitLab;

	private string viewTit = string.Empty, btn1Str = string.Empty, btn2Str = string.Empty;
	private CallbackWithParam exceFunBtn1, exceFunBtn2, exceFunDonate;
	private object parBtn1, parBtn2;
	private bool isOneBtn;
	private bool isDonate;

	public UIPVisit()
	{
		self = this;
	}

	/// <summary>
	/// A tap on the backdrop closes the pop-up.
	/// </summary>
	private void OnClick()
	{
		clickCloseUIPVisitView();
	}

	/// <summary>
	/// Two buttons: each calls its callback with its parameter; isOneBtn shows the first only.
	/// </summary>
	public void initVisitView(string title, string b1Str, string b2Str, CallbackWithParam b1Fun, object b1Par, CallbackWithParam b2Fun, object b2Par, bool isOneBtn)
	{
		viewTit = title;
		btn1Str = b1Str;
		btn2Str = b2Str;
		exceFunBtn1 = b1Fun;
		parBtn1 = b1Par;
		exceFunBtn2 = b2Fun;
		parBtn2 = b2Par;
		this.isOneBtn = isOneBtn || b2Fun == null;
		isDonate = false;
		NPanelManager.showPanel(self);
	}

	public void initVisitView(string title, string btnStr, CallbackWithParam btnFun, object btnPar)
	{
		initVisitView(title, btnStr, string.Empty, btnFun, btnPar, null, null, true);
	}

	/// <summary>
	/// Visit button, plus a view-clan button when clanFun is given.
	/// </summary>
	public void initVisitView(string userName, CallbackWithParam visitFun, object userId, CallbackWithParam clanFun, object clanId)
	{
		initVisitView(userName, data.DTexts.getStrByTid("TID_VISIT_BUTTON"), data.DTexts.getStrByTid("TID_VIEW_ALLIANCE"),
			visitFun, userId, clanFun, clanId, clanFun == null);
	}

	/// <summary>
	/// Lists the own troops; a tap on one calls donateFun with its CellOwnArmy.
	/// </summary>
	public void initVisitView2(CallbackWithParam donateFun)
	{
		exceFunDonate = donateFun;
		isDonate = true;
		NPanelManager.showPanel(self);
	}

	public override void initSelfView()
	{
		base.initSelfView();
		visitObj.SetActive(!isDonate);
		donateObj.SetActive(isDonate);
		if (isDonate) {
			donateTitLab.text = data.DTexts.getStrByTid("TID_STREAM_DONATE_BUTTON");
			refreshDonateView();
		} else {
			titleLab.text = viewTit;
			btn1Lab.text = btn1Str;
			btn2Lab.text = btn2Str;
			btn1Obj.SetActive(exceFunBtn1 != null);
			btn2Obj.SetActive(!isOneBtn);
		}
	}

	private void refreshDonateView()
	{
		resetList(armyGrid.GetComponent<UIGrid>(), prefableArmy, StorageStruct.my.characters, typeof(CellOwnArmy), ownArmyView);
	}

	private void ownArmyView(GameObject obj, object o)
	{
		CellOwnArmy coa = obj.GetComponent<CellOwnArmy>();
		coa.uade.StCh = (StCharacter)o;
		coa.initView(0, clickDonateArmy);
	}

	private void clickDonateArmy(object o)
	{
		if (exceFunDonate != null) {
			exceFunDonate(o);
		}
		if (gameObject.activeSelf) {
			refreshDonateView();
		}
	}

	/// <summary>
	/// The pop-up closes before the callback runs, so a reply goes to the panel under it.
	/// </summary>
	private void clickBtn1()
	{
		clickCloseUIPVisitView();
		if (exceFunBtn1 != null) {
			exceFunBtn1(parBtn1);
		}
	}

	private void clickBtn2()
	{
		clickCloseUIPVisitView();
		if (exceFunBtn2 != null) {
			exceFunBtn2(parBtn2);
		}
	}

	public void clickCloseUIPVisitView()
	{
		if (gameObject.activeSelf) {
			NPanelManager.hidePanel(self);
		}
	}
}
