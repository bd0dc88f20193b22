/*
 * Shows a clan god panel with the god's image, name and description, the stay and up values for
 * its level, a cursor placed on a bar by the alliance's allDevote, a member ranking by devotion,
 * and a refresh countdown. preInitClanGodView reuses or creates the panel, sets oneClanEntity and
 * calls initClanGodView, which does nothing without an alliance. The countdown lives in
 * oneClanEntity.diffRefreshTime and loses one second per repeating invoke; OnDisable and OnDestroy
 * cancel that invoke.
 */
using UnityEngine;
using System.Collections;
using Database;
using Toolkit;
using System;
using CocService;

public class UICClanGod : UIPBase {
	
	public StAlliance oneClanEntity;
	public UILabel clanGodName;
	public UILabel clanGodDesc;
	public UILabel clanGodRefreshTime;
	public UILabel stayLab;
	public UILabel upValLab;
	public UILabel selfValLab;
	public UITable devoteTable;
	public UISprite godSpr;
	public UISprite cursorSpr;
	
	public GameObject prefableDevote;
	
	/// <summary>
	/// Rank given to the next devotion cell. It is reset to 1 before each rebuild and incremented
	/// per cell, so ranks follow list order.
	/// </summary>
	int devoto_top=1;
	
	
	void OnClick(){}	
	
	void OnDisable ()
	{
		CancelInvoke();
	}
	
	void OnDestroy ()
	{
		CancelInvoke();
	}
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	public override bool isAddBoxCollider ()
	{
		return false;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
	}
	
	public static GameObject preInitClanGodView (GameObject parent, GameObject selfPre, StAlliance pam, Vector3 pos,CallbackWithParam exceFunWhenClickBtn2=null)
	{
		Transform tra = parent.transform.FindChild ("Panel_ClanGod");
		UICClanGod initView = null;
		if (tra != null) {
			initView = tra.GetComponent<UICClanGod> ();
		}
		if (initView == null) {
			tra = NGUITools.AddChild (parent, selfPre).transform;
			initView = tra.GetComponent<UICClanGod> ();
		}
		initView.oneClanEntity = pam;
		initView.initClanGodView ();
		tra.localPosition = pos;
		tra.name = "Panel_ClanGod";
		return tra.gameObject;
	}
	
	public void initClanGodView ()
	{
		if (oneClanEntity == null) {
			return;
		}
		refreshClanGodView ();
	}
	
	public void refreshClanGodView ()
	{
		devoto_top = 1;
		God godEntity = oneClanEntity.getClanGod ();
		//根据等级 获取对应的数值
		Hashtable nmap = UIDataUtil.getClanMap (godEntity.LV);
		// nmap must hold int values under "up" and "stay"; a value of 0 or less shows an empty
		// label.
		int nupVal = (int)nmap ["up"];
		int nstayVal = (int)nmap ["stay"];
		//数值
		string upValStr = String.Empty;
		string stayValStr = String.Empty;
		if (nupVal > 0) {
			upValStr = nupVal + "";
		}
		if (nstayVal > 0) {
			stayValStr = nstayVal + "";
		}
		// godGid counts from 1, while godImgs is indexed from 0.
		int gid = oneClanEntity.godGid - 1;
		
		string godImg = (string)UIOwnerAC.godImgs [gid];
		UIDataUtil.setUIImgAutoScale (godSpr, godImg, 110, 130);
		clanGodName.text = data.DTexts.getStrByTid (godEntity.TID);
		clanGodDesc.text = data.DTexts.getStrByTid (godEntity.InfoTID);
		upValLab.text = upValStr;
		stayLab.text = stayValStr;
		
		initSelfDevoteAndCursorView (nstayVal, nupVal);
		
		ArrayList lst = oneClanEntity.getMembersByDevote ();
		UIScrollList.reListForTable (devoteTable, prefableDevote, lst, typeof(CellClanDevote), cellClanDevoteView);
		long curDate = DateEx.newDateLong (false);
		// Milliseconds left until the god refresh.
		oneClanEntity.diffRefreshTime = oneClanEntity.refreshGodTime - curDate;
		// The first tick runs immediately so the label is filled at once. The repeating invoke
		// starts only if it is not already running, so repeated refreshes do not stack timers.
		invokeFunForRefeshGod ();
		bool isInvoke = IsInvoking ("invokeFunForRefeshGod");
		if (!isInvoke) {
			InvokeRepeating ("invokeFunForRefeshGod", 1f, 1f);
		}
		gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Places the cursor and value label on a bar with stay at x 70 and up at x 140. With stay 100,
	/// up 200 and allDevote 50, x = 50/100*70 = 35. With allDevote 150, x = 70+50/100*70 = 105. The
	/// excess over stay is capped at 1.85*(up-stay), so x stays at or below 199. When stay is 0 or
	/// less and allDevote reaches up, integer division adds 60 per whole multiple of up in the
	/// excess, capped at 60. For example, up 100 with allDevote 250 gives x 200, and with allDevote
	/// 150 gives x 140.
	/// </summary>
	void initSelfDevoteAndCursorView (int stay, int up)
	{
		int cloxLeftVal = 70;
		int cloxRightVal = 140;
		int selfDevoto = oneClanEntity.allDevote;
		int finalCursorX = 0;
		int maxChangeVal = 0;
		if (stay > 0) {
			maxChangeVal = stay - selfDevoto;//如果联盟总贡献未超过低色 则最大变化值
			if (maxChangeVal > 0) {
				finalCursorX = (int)((double)selfDevoto / (double)stay * cloxLeftVal);//根据等于个人贡献值/低色值 再得出最终的游标x坐标
			}else {
				maxChangeVal = selfDevoto - stay;//最大变化值
				int maxDivVal = up - stay;
				int maxOffsetVal = (int)(1.85 * maxDivVal);
				if (maxChangeVal > maxOffsetVal) {
					maxChangeVal = maxOffsetVal;
				}
				finalCursorX = cloxLeftVal + (int)((double)maxChangeVal / (double)maxDivVal * (cloxRightVal - cloxLeftVal));
			}
		} else {
			if (selfDevoto < up) {
				finalCursorX = (int)((double)selfDevoto / (double)up * cloxRightVal);
			} else {
				maxChangeVal=selfDevoto-up;
				int mathA = System.Math.Abs (maxChangeVal / up) * 60;
				if(mathA>60){
					mathA=60;
				}
				finalCursorX=cloxRightVal+mathA;
			}
		}
		Vector3 pos = cursorSpr.transform.localPosition;
		pos.x = finalCursorX;
		cursorSpr.transform.localPosition = pos;
		selfValLab.text = selfDevoto + string.Empty;
		Vector3 labPos = selfValLab.transform.localPosition;
		labPos.x = finalCursorX;
		selfValLab.transform.localPosition = labPos;
	}
	
	void cellClanDevoteView (GameObject obj, object o)
	{
		CellClanDevote cell = obj.GetComponent<CellClanDevote> ();
		cell.clanMenber = (StAllianceMember)o;
		cell.initCellClanDevoteView (devoto_top);
		devoto_top++;
	}
	
	void invokeFunForRefeshGod ()
	{
		if (oneClanEntity.diffRefreshTime > 0) {
			oneClanEntity.diffRefreshTime -= 1000;
			string tmStr = UIDataUtil.getTimeStrMS (oneClanEntity.diffRefreshTime, false);
			clanGodRefreshTime.text = tmStr;
		} else {
			CancelInvoke ();
		}
	}
	
	void clickClanGodTopView ()
	{
		UIPAnnouncement.self.initAnView ("TID_gongxianshuoming", null, null);
	}
}
