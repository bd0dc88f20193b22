/*
 * Shows a placeholder panel with two lines of text. It reuses or creates the "Panel_Empty" child,
 * stores the given texts and writes them to the labels, filling in defaults when needed.
 */
using UnityEngine;
using Toolkit;
using CocService;
using System;
using Database;

public class UICEmpty : UIPBase {
	
	public UILabel emptyMS1;
	public UILabel emptyMS2;
	
	string ms1_str=string.Empty;
	string ms2_str=string.Empty;
	
	void OnClick(){}
	
	public static GameObject preInitEmptyView (GameObject parent, GameObject selfPre, Vector3 pos, string text_ms1="", string text_ms2="")
	{
		Transform tra = parent.transform.FindChild ("Panel_Empty");
		UICEmpty initView = null;
		if (tra != null) {
			initView = tra.GetComponent<UICEmpty> ();
		}
		if (initView == null) {
			tra = NGUITools.AddChild (parent, selfPre).transform;
			initView = tra.GetComponent<UICEmpty> ();
		}
		initView.ms1_str=text_ms1;
		initView.ms2_str=text_ms2;
		initView.initEmptyView();
		tra.localPosition = pos;
		tra.name = "Panel_Empty";
		return tra.gameObject;
	}
	
	public void initEmptyView(){
		// The first line falls back to its default when it is null or whitespace only. The second
		// falls back only when null, so the default empty argument stays empty.
		if(ms1_str==null || string.Empty.Equals(ms1_str.Trim())){
			ms1_str=data.DTexts.getStrByTid("TID_NO_MESSAGES");	
		}
		if(ms2_str==null){
			ms2_str=data.DTexts.getStrByTid("TID_NO_MESSAGES_TEXT");	
		}
		refreshEmptyView();
	}
	
	public void refreshEmptyView(){
		emptyMS1.text=ms1_str;
		emptyMS2.text=ms2_str;
		gameObject.SetActive (true);
	}
}
