/*
 * Runs one cell of a horizontal skill strip that cycles through skill_List. Cells sit in slots 145
 * units apart, and each tween moves a cell one slot left. When a tween ends, pauseScrollType picks
 * the next step: pause (one-second steps that notify the middle cell), run (0.2-second steps) or
 * stop. initStopOneCellView sets the skill to land on. On stop, only the cell named 00000 stays
 * visible; it is centred on that skill and reports through the pause callback.
 */
using UnityEngine;
using System;
using System.Collections;
using Toolkit;
using Database;

/**
 * 英雄 cell
 */ 

public class CellHeroSkillRandom : UIEventListener {

	public UISprite skillSpr;
	public UISprite skillDJSpr;
	private Database.HeroSkill _curDHeroSkill;
	private int _skillIndex;
	private bool _isMiddCell;
	private int 				pauseScrollType;	//0,暂停，1滚动，2减速，3停止
	private int					random_index;
	private ArrayList 			skill_List;
	private CallbackWithParam	exceFunWhenPause;
	private TweenPosition tpp;

	void OnDisable(){
		// Cancels a pending delayed start from initCellScrollRunState, so it can't fire on a
		// hidden or destroyed cell.
		CancelInvoke();
	}

	void OnDestroy(){
		CancelInvoke();
	}


	public Database.HeroSkill curDHeroSkill{
		get{
			return _curDHeroSkill;
		}set{
			_curDHeroSkill = value;
		}
	}

	public int skillIndex{
		get{
			return _skillIndex;
		}set{
			_skillIndex = value;
		}
	}

	public bool isMiddCell{
		get{
			return _isMiddCell;
		}set{
			_isMiddCell = value;
		}
	}

	public void initCellView(int index,
	                         ArrayList s_k_l,
	                         CallbackWithParam pauseFun){
		skill_List = s_k_l;
		exceFunWhenPause = pauseFun;
		pauseScrollType = 0;
		random_index = 0;

		gameObject.SetActive(true);
		resetCellDataView(index);
		resetTweenPosition();
	}

	private void resetCellDataView(int index){
		// skill_List must not be empty, because the index is taken modulo its count. A negative
		// index wraps to the last skill, and index 7 with five skills gives skill 2.
		int tlen = skill_List.Count;
		if(index < 0)
			index = tlen - 1;
		skillIndex = index % tlen;
		curDHeroSkill = (Database.HeroSkill)skill_List[skillIndex];
		refreshCellView();
	}

	private void refreshCellView(){
		if(curDHeroSkill != null){
			Vector3 tv3 = transform.localPosition;
			double td = System.Math.Abs(tv3.x);
			// A cell within 50 units of x 0 counts as the middle one; while paused or stopped it
			// is drawn at 115 instead of 90.
			isMiddCell = (td < 50);
			int widd = 90;
			switch(pauseScrollType){
			case 0:
			case 3:
				//暂停
				//是否 是 中 cell
				if(isMiddCell){
					widd = 115;
				}
				break;
			}
			
			UIDataUtil.setUIImgAutoScale(skillSpr,curDHeroSkill.Icon,widd,widd);
			skillDJSpr.color = UIDataUtil.getHeroSkillColor(curDHeroSkill.IconLV);
			UIDataUtil.setSpriteScaleAuto(skillDJSpr,widd,widd);
		}
	}

	private void resetGamePos(){
		Vector3 tv3 = transform.localPosition;
		double tx = tv3.x;
		// Snaps the cell to a slot after a tween. A cell pushed past -145 wraps to the right end
		// at 290 and moves four skills ahead, so -290 becomes 290 and skill 1 becomes skill 5.
		if(tx < -145){
			tv3.x = 290;
			skillIndex = skillIndex + 4;
		}else if(tx < 0){
			tv3.x = -145;
		}else if(tx < 145){
			tv3.x = 0;
		}else if(tx < 290){
			tv3.x = 145;
		}else{
			tv3.x = 290;
		}
		transform.localPosition = tv3;
		resetCellDataView(skillIndex);
	}

	private void resetTweenPosition(){
		if(tpp == null){
			tpp = GetComponent<TweenPosition>();
		}
		resetGamePos();
		if(tpp != null){
			Vector3 tv3 = transform.localPosition;
			tpp.enabled = true;
			tpp.from = tv3;
			// Each step moves the cell exactly one slot left, for example from 145 to 0.
			tv3.x -= 145;
			tpp.to = tv3;
			switch(pauseScrollType){
			case 1:
				tpp.callWhenFinished = "scrollStateRunning";
				tpp.duration = 0.2f;
				break;
			case 2:
			case 3:
				tpp.callWhenFinished = "scrollStateStop";
				tpp.duration = 0.2f;
				break;
			default:
				//暂停
				tpp.callWhenFinished = "scrollStatePause";
				tpp.duration = 1;
				break;
			}
			
			
			tpp.Reset();
			tpp.Play(true);
		}
	}

	public void initCellScollPauseState(){
		gameObject.SetActive(true);
		CancelInvoke();
		pauseScrollType = 0;
		resetGamePos();
		scrollStatePause();
	}

	private void scrollStatePause(){
		//do something for title
		refreshCellView();
		if(exceFunWhenPause != null && isMiddCell){
			exceFunWhenPause(this);
		}
		statePauseInvokeFun();
	}

	private void statePauseInvokeFun(){
		//复位图片
		resetTweenPosition();
	}

	public void initCellScrollRunState(){
		gameObject.SetActive(true);
		CancelInvoke();
		pauseScrollType = 1;
		bool isInvoke = IsInvoking("scrollStateRunning");
		if(!isInvoke){
			Invoke("scrollStateRunning",0.3f);
		}
	}

	private void scrollStateRunning(){
		//do something for sprite
		refreshCellView();
		//复位图片
		resetTweenPosition();
	}

	private void scrollStateStop(){
		CancelInvoke();
		Vector3 tvv = Vector3.zero;
		bool tvis = (gameObject.name == "00000");
		gameObject.SetActive(tvis);
		if(tvis){
			gameObject.transform.localPosition = tvv;
			pauseScrollType = 3;
			resetCellDataView(random_index);
			if(exceFunWhenPause != null){
				exceFunWhenPause(this);
			}
		}
	}

	public void initStopOneCellView(int index){
		pauseScrollType = 2;
		random_index = index % skill_List.Count;
	}

}
