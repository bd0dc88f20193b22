/*
 * Shows a lost-caravan activity with three difficulty buttons. preInitHDView reuses the
 * "Panel_LostCaravan" child or loads its prefab from Resources. initLostCarvanView resets
 * difficulty to 1, reads whether today's attack is done from jsonMap "isAttack", and clears
 * StorageStruct.lostArmyList. A button stores the level and, unless the attack is done, shows
 * loading and asks the server to begin the attack. initLostArmyData marks the activity as
 * attacked, picks the army for that level and opens the fight view.
 */
using UnityEngine;
using System.Collections;
using Database;
using Toolkit;
using CocService;

public class UICLostCaravan : UIPBase {
	
	public StActivity oneStA;
	public UILabel discLab;
	public UILabel btnSimpleLab;
	public UILabel btnMiddLab;
	public UILabel btnHardLab;
	
	int _hardLvl;
	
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
	
	public static GameObject preInitHDView (GameObject parent, StActivity pam, Vector3 pos)
	{
		Transform tra = parent.transform.FindChild ("Panel_LostCaravan");
		UICLostCaravan initView = null;
		if (tra != null) {
			initView = tra.GetComponent<UICLostCaravan> ();
		}
		if (initView == null) {
			GameObject preInit = UnityEngine.Resources.Load ("prefab/ui/Panel_LostCaravan") as GameObject;
			tra = NGUITools.AddChild (parent, preInit).transform;
			initView = tra.GetComponent<UICLostCaravan> ();
		}
		initView.oneStA = pam;
		initView.initLostCarvanView ();
		tra.localPosition = pos;
		tra.name = "Panel_LostCaravan";
		return tra.gameObject;
	}
	
	public int hardLvl {
		get {
			return _hardLvl;
		}
		set {
			_hardLvl = value;
		}
	}
	
	public void initLostCarvanView ()
	{

		if (oneStA == null) {
			return;
		}
		hardLvl = 1;
		oneStA.complete = false;
		Hashtable hd = oneStA.jsonMap;
		// "isAttack" must be a bool; without the key the activity counts as not completed.
		if (hd != null && hd.ContainsKey ("isAttack")) {
			oneStA.complete = (bool)hd ["isAttack"];
		}
		StorageStruct.lostArmyList = null;
		refreshLostCarvanView ();
	}
	
	public void refreshLostCarvanView ()
	{
		btnHardLab.text = data.DTexts.getStrByTid ("TID_yingxiong");		
		btnMiddLab.text = data.DTexts.getStrByTid ("TID_jingying");		
		btnSimpleLab.text = data.DTexts.getStrByTid ("TID_putong");
		string contText = data.DTexts.getStrByTid (oneStA.getHD ().Texts);
		discLab.text = contText;		
		gameObject.SetActive (true);
	}
	
	void clickBtnSimple ()
	{
		// Levels 1, 2 and 3 are matched against the "top" values in the activity content list.
		initLostCaravanAttack (1);
	}
	
	void clickBtnMiddle ()
	{
		initLostCaravanAttack (2);
	}
	
	void clickBtnHard ()
	{
		initLostCaravanAttack (3);
	}	
	
	void initLostCaravanAttack (int hLvl_)
	{
		hardLvl = hLvl_;
		// The level is also kept in GLVar for use outside this panel.
		GLVar.lost_hard_lvl = hLvl_;
		if (oneStA.complete) {
			//当前迷失商队今日已经完成
			UIPAlert.self.initView ("TID_huodongyongwan", null, null);
		} else {
			UIPRequestLoading.self.initLoadingView ();
			Net.Client ().beginEvpAttack (hardLvl);
			
		}
	}
	
	public void initLostArmyData ()
	{
		// The whole jsonMap is replaced, so a later initLostCarvanView sees the activity as
		// completed.
		Hashtable ahObj=new Hashtable();
		ahObj.Add("isAttack",true);
		oneStA.jsonMap=ahObj;
		StorageStruct.lostArmyList = getCaravanArmyList (hardLvl);
		// getCaravanArmyList returns an empty list when no entry matches. The result is null only
		// when the matching entry has no usable "list_cha" value.
		if (StorageStruct.lostArmyList != null) {
			UIDataUtil.goToFightView (true, System.String.Empty, StorageStruct.my.id, true, UIPActivity.self.clickCloseView);
		} else {
			Debug.LogWarning ("========lostArmyList == null ======");
		}
	}
	
	Hashtable getOneCarvanMap (int hardLvl_)
	{
		// Returns the first entry whose "top" parses to hardLvl_. A missing key or a non-numeric
		// value ends the search, and the result is then null.
		Hashtable lostMap = null;
		ArrayList aList = oneStA.getLocalListByHDCont ();
		if (aList != null && aList.Count > 0) {
			try {
				for (int i = 0; i < aList.Count; i++) {
					Hashtable cMap = (Hashtable)aList [i];
					string topStr = cMap ["top"].ToString ();
					int top = int.Parse (topStr);
					if (hardLvl_ == top) {
						lostMap = cMap; 
						break;
					}
				}
			} catch (System.Exception) {
				;
			}
		}

		return lostMap;
	}
	
	ArrayList getCaravanArmyList (int hardLvl_)
	{
		ArrayList arrayList = new ArrayList ();
		Hashtable oneMap = getOneCarvanMap (hardLvl_);
		if (oneMap != null) {
			arrayList = (ArrayList) oneMap ["list_cha"];
		}
		return arrayList;
	}
}
