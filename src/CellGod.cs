/*
 * Shows one selectable god card that flips between a picture face and an info face. initCellView
 * fills both faces from the entity's text ids and image, or hides the card when the entity is
 * null. refreshCellView restyles the card for the chosen state. The info button squeezes the card,
 * swaps faces when that tween ends, then plays the tween back. Taps reach the callback only while
 * the picture face is shown.
 */
using UnityEngine;
using Toolkit;

/**
 * 英雄 cell
 */ 

public class CellGod : UIEventListener {
	public GameObject viewObj;
	public GameObject infoObj;
	public UILabel info_tit_lab;
	public UILabel info_ms_lab;
	public UILabel view_tit_lab;
	public UISlicedSprite bgSSpr;
	public UISprite wtSpr;

	private Database.God _dgEntity;
	private CallbackWithParam exceFunOnClick;
	private bool isInfo;
	private bool is_choosed;

	private Vector3 scale_big = new Vector3(255,300,1);
	private Vector3 scale_orign = new Vector3(255,280,1);


	void OnClick(){
		if(!isInfo && exceFunOnClick != null)
			exceFunOnClick(this);
	}

	public Database.God dgEntity{
		get{
			return _dgEntity;
		}set{
			_dgEntity = value;
		}
	}

	public void initCellView(CallbackWithParam exceFunWhenClick,
	                         Database.God entity,
	                         bool ischoosed = false){
		exceFunOnClick = exceFunWhenClick;
		isInfo = false;
		is_choosed = ischoosed;
		dgEntity = entity;
		if(dgEntity != null){
			string t_n = data.DTexts.getStrByTid(dgEntity.TID);
			string t_jieshao =  data.DTexts.getStrByTid(dgEntity.InfoTID);
			info_tit_lab.text = t_n;
			info_ms_lab.text = t_jieshao;
			view_tit_lab.text = t_n;
			//god img
			int tind = dgEntity.GID - 1;
			if(tind > UIOwnerAC.godImgs.Count - 1){
				tind = UIOwnerAC.godImgs.Count - 1;
			}
			string ironImg = (string)UIOwnerAC.godImgs[tind];
			UIDataUtil.setUIImgAutoScale(wtSpr,ironImg,0,0);
		}else{
			gameObject.SetActive(false);
		}
		refreshCellStateView();
	}

	public void refreshCellView(bool ischoosed){
		is_choosed = ischoosed;
		refreshCellStateView();
	}

	private void refreshCellStateView(){
		changeViewState();
		if(is_choosed){
			// A chosen card grows from 280 to 300 high and takes a green tint; an unchosen one
			// goes back to white.
			bgSSpr.transform.localScale = scale_big;
			bgSSpr.color = new Color(0,1f,0.66f,1);
		}else{
			bgSSpr.transform.localScale = scale_orign;
			bgSSpr.color = new Color(1,1,1,1);
		}
	}

	private void changeViewState(){
		viewObj.SetActive(!isInfo);
		infoObj.SetActive(isInfo);
	}

	void clickInfoBtn(){
		addEffect();
	}

	private void addEffect(){
		TweenScale ts;
		Vector3 v3 = Vector3.one;
		ts = gameObject.GetComponent<TweenScale>();
		if(ts == null){
			ts = gameObject.AddComponent<TweenScale>();
		}
		ts.eventReceiver = gameObject;
		ts.duration = 0.2f;
		ts.from = v3;
		ts.method = UITweener.Method.Linear;
		// Only x shrinks, to 0.01, over 0.2 seconds; when it ends, playEffect swaps faces and
		// plays the same tween back to full width.
		v3.x = 0.01f;
		ts.to = v3;
		ts.callWhenFinished = "playEffect";
		ts.Reset();
		ts.Play(true);
	}

	private void playEffect(){
		isInfo = !isInfo;
		changeViewState();
		TweenScale ts = gameObject.GetComponent<TweenScale>();
		ts.callWhenFinished = "playBackFinished";
		ts.Play(false);
	}

	private void playBackFinished(){
	}


	private void playUIButtonScaleEffect(){
		if(isInfo){
			addEffect();
		}
	}
	
}
