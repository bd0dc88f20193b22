/*
 * Finds or adds the search view under a parent through preInitSearchClanView, which fills the
 * labels and shows the last stored results at once. A search sends the typed name and opens the
 * loading view. refreshSearchResultView closes that view again and redraws the result table
 * through showResult and clanView.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Clan search: a name field and button that send searchAlliance; the owner panel calls
/// refreshSearchResultView on the reply, which lists StorageStruct.my.searchAllians. A tap on a
/// clan passes its StAlliance to exceFunWhenClickOneClan.
/// </summary>
public class UICSearchClan : UIPBase
{
	public UIInput searchInp;
	public UILabel titleLab;
	public UILabel searchBtnLab;
	public UITable resultTable;
	public GameObject prefableClan;
	public CallbackWithParam exceFunWhenClickOneClan;

	void OnClick() {}

	public override bool isAddScaleEffect()
	{
		return false;
	}

	public static GameObject preInitSearchClanView(GameObject parent, GameObject selfPre, Vector3 pos)
	{
		// Reused if an earlier call left it under the parent; the name set below is what lets it
		// be found.
		Transform tra = parent.transform.FindChild("Panel_SearchClan");
		UICSearchClan initView = null;
		if (tra != null) {
			initView = tra.GetComponent<UICSearchClan>();
		}
		if (initView == null) {
			tra = NGUITools.AddChild(parent, selfPre).transform;
			initView = tra.GetComponent<UICSearchClan>();
		}
		initView.initSearchClanView();
		tra.localPosition = pos;
		tra.name = "Panel_SearchClan";
		return tra.gameObject;
	}

	public void initSearchClanView()
	{
		titleLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_TAB_NAME");
		searchBtnLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_TAB_NAME");
		showResult();
		gameObject.SetActive(true);
	}

	private void clickSearchBtn()
	{
		// Trimmed first, so a field holding only blanks counts as empty and sends nothing.
		string name = searchInp.text.Trim();
		if (name.Length < 1) {
			return;
		}
		// Stays open until refreshSearchResultView closes it, so the reply path must call that
		// method.
		UIPRequestLoading.self.initLoadingView();
		Net.Client().searchAlliance(name);
	}

	public void refreshSearchResultView()
	{
		UIPRequestLoading.self.closeRLoadView();
		showResult();
	}

	private void showResult()
	{
		// Null results are shown as an empty table.
		ArrayList lst = StorageStruct.my.searchAllians != null ? StorageStruct.my.searchAllians : new ArrayList();
		UIScrollList.reListForTable(resultTable, prefableClan, lst, typeof(CellClan), clanView);
	}

	private void clanView(GameObject obj, object o)
	{
		CellClan cc = obj.GetComponent<CellClan>();
		cc.oneClan = (StAlliance)o;
		cc.initClanView(clickClan);
	}

	private void clickClan(object o)
	{
		if (exceFunWhenClickOneClan != null) {
			// The cell passes itself and its StAlliance goes to the callback; with no callback
			// set, nothing happens.
			exceFunWhenClickOneClan(((CellClan)o).oneClan);
		}
	}
}
