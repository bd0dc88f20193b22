/*
 * Runs a laboratory building that shows an ongoing research upgrade. initData creates the UI data
 * entities and makes sure the player has a laboratory factory record; it must run before
 * initLaboratoryInvoke. initLaboratoryInvoke starts a one-second repeating tick. Each tick works
 * out how much of the upgrade has passed and shows it with setBarrackState. When time is up it
 * finishes the upgrade, and when no research is valid it cancels the tick through
 * cancelLaboratoryInvoke and hideBarrackState. setImg picks the body sprite and size by level.
 */
using System;
using UnityEngine;
using Toolkit;
using Database;

public class SLaboratory : SBuilding
{

	/// <summary>
	/// Each tick calls this with paramUI while isShowUI is true.
	/// </summary>
	private CallbackWithParam _exceUIFun;
	private object _paramUI=null;
	public UISubstanceDataEntity _uide;
	public UIArmsDataEntity _uade;
	private bool _isShowUI=false;
	private bool _isHasTimer=false;
	public IconPanel icon;
	public GameObject luminousEfficiency;

	public void initLocalPosition ()
	{
		if (initXY == Vector3.zero) {
			int py = 777 - tiled._num * 21;
			transform.localPosition = new Vector3 (0, py, 0);
		} else {
			sfWorker=null;
			if (mainPanel != null) {
				NGUITools.SetActive (mainPanel.gameObject, true);
			}
			if (promptPanel != null) {
				NGUITools.SetActive (promptPanel.gameObject, false);
			}
			if (shadowSprite != null) {					
				NGUITools.SetActive (shadowSprite.gameObject, true);
			}
			if (progressBar != null) {					
				progressBar.hide ();
			}
			Transform Fence_const = transform.Find ("Fence_const");
			if (Fence_const != null) {
				Destroy (Fence_const.gameObject);
			}
			if (Obstacle != null) {
				NGUITools.SetActive (Obstacle, true);
			}
			if (ruinsSprite != null) {
				NGUITools.SetActive (ruinsSprite.gameObject, false);
			}
			transform.localPosition = initXY;
			isClick = true;
			isDrag = true;
		}
		NGUITools.SetActive (gameObject, true);
		mapXY = Vector2.zero;
	}

	public CallbackWithParam exceUIFun {
		get {
			return _exceUIFun;
		}
		set {
			_exceUIFun = value;
		}
	}
	public object paramUI {
		get {
			return _paramUI;
		}
		set {
			_paramUI = value;
		}
	}
	public bool isShowUI {
		get {
			return _isShowUI;
		}
		set {
			_isShowUI = value;
		}
	}
	public bool isHasTimer {
		get {
			return _isHasTimer;
		}
		set {
			_isHasTimer = value;
		}
	}
	public void initData(){
		
		_uide = new UISubstanceDataEntity ();
		_uide.sfObject = this;

		_uade = new UIArmsDataEntity ();

		// The factory record is created on first use, so _uade.StLF is never left null here.
		if (StorageStruct.my.laboratoryfactory == null) {
			StorageStruct.my.laboratoryfactory = new StLaboratoryfactory();			
		}
		_uade.StLF = StorageStruct.my.laboratoryfactory;
	}
	public void initLaboratoryInvoke(CallbackWithParam execFun = null, object param = null){

		//队列是否已满
		bool isFull=UIDataUtil.isEnoughOrderForLab();
		if(isFull){
			return;
		}
		//发起添加升级队列请求
		if(_uade.StLF.objectType==2){//战舰
			_uade.Army = _uade.StLF.getResearchCharacter ();
		}else{//战术
			_uade.SpellOne = _uade.StLF.getResearchSpell ();
		}
		// isHasTimer guards against starting a second repeating tick.
		if (isHasTimer == false) {
			InvokeRepeating ("laboratoryInvoke", 0, 1);
			isHasTimer = true;
		}
	}
		
	void laboratoryInvoke ()
	{

		//队列是否已满
		bool isFull=UIDataUtil.isEnoughOrderForLab();
		//升级结束或者无数据或者类型错误
		if (isFull || (_uade.curDT != UIDataUtil.DataType.Army && _uade.curDT != UIDataUtil.DataType.Magic)) {
			//实时更新时
			cancelLaboratoryInvoke ();
			return;
		}
		long nowTime = DateEx.newDateLong (false);
		long startTime = _uade.StLF.upgradeDate;
		// For example, UpgradeTimeH 2 gives 7,200,000 ms. With 1,800,000 ms elapsed, remaining is
		// 5,400,000 and schedule is 0.25.
		long time = nowTime - startTime;
		long endTimeMS = 0;
		long remainTimeMS = 0;
		string timeStr=string.Empty;
		string imgStr= string.Empty;
		double schedule = 0;
		switch (_uade.curDT) {
		case UIDataUtil.DataType.Army: 
			endTimeMS = _uade.Army.UpgradeTimeH * 3600000L;
			imgStr = UIDataUtil.getArmyImgStr(_uade.Army.Name);
			break;
		case UIDataUtil.DataType.Magic:
			//时间计算
			endTimeMS = _uade.SpellOne.UpgradeTimeH * 3600000L;
			imgStr = UIDataUtil.getArmyImgStr(_uade.SpellOne.Name);
			break;
		}
		remainTimeMS = endTimeMS - time;
		if (remainTimeMS >= 0) {			
			//实时显示字符串
			timeStr = UIDataUtil.getTimeStrMS (remainTimeMS, false);
			//获取时间进度
			schedule = (double)time / (double)endTimeMS;
			//显示研究所效果
			setBarrackState (imgStr, timeStr, (float)schedule);
		} else {
			//结束时
			_uade.finishedUpgradeArmy(null);
		}
		// The callback runs on every tick, including the tick that finishes the upgrade.
		if (isShowUI && exceUIFun != null) {
			//调用刷新界面方法
			exceUIFun (paramUI);
		}

	} 

	public void cancelLaboratoryInvoke ()
	{
		// Calling this when no timer is running does nothing.
		if (isHasTimer) {
			CancelInvoke ("laboratoryInvoke");
			hideBarrackState ();
			isHasTimer = false;
		}
	}

	public void setBarrackState (string name, string time, float f)
	{

		// While busy, the labels sit at their base positions. hideBarrackState moves them 30 units
		// lower.
		lvlLabel.transform.localPosition = lvlXY;
		nameLabel.transform.localPosition = nameXY;
		if (icon != null) {
			icon.show (name);
		}
		if (timeLabel != null) {			
			timeLabel.text = time;
			NGUITools.SetActive (timeLabel.gameObject, true);
		}
		if (luminousEfficiency != null) {
	
			NGUITools.SetActive (luminousEfficiency, true);

		}
		if (progressBar != null) {
			_setSchedule(f);
		}
		if (promptPanel != null) {
		}
	}
	
	public void hideBarrackState ()
	{
		if (icon != null) {
			icon.hide ();
		}
		if (timeLabel != null) {
			NGUITools.SetActive (timeLabel.gameObject, false);
		}
		if (progressBar != null) {
			progressBar.hide ();
		}
		if (luminousEfficiency != null) {
			NGUITools.SetActive (luminousEfficiency, false);

		}
		if (promptPanel != null) {
		}
		if(sRole!=null){
			sRole.ldle();
		}
		// The offset is taken from the stored base positions, so repeated hides do not add up.
		lvlLabel.transform.localPosition = lvlXY-new Vector3(0,30,0);
		nameLabel.transform.localPosition = nameXY-new Vector3(0,30,0);
	}

	public void setImg (GameObject mainPanel)
	{
		Transform mainSpriteTransform = mainPanel.transform.FindChild ("mainSprite");
		if (mainSpriteTransform != null) {
			UISprite mainSprite = mainSpriteTransform.GetComponent<UISprite> ();
	String str = "Laboratory_Laboratory";
		int lvlReset=lvl;
		// When SCfg.isReduceResource is set, level 6 art and size are used whatever the real
		// level.
		if (SCfg.isReduceResource) {
			str += 6;
			lvlReset=6;
		} else {
			str += lvl;
		}
			mainSprite.spriteName = str;
			Vector3 scale = Vector3.zero;
			Vector3 position = Vector3.zero;
		// Levels 1 to 3 share one size. A level outside 1 to 7 leaves the scale at zero, so the
		// sprite is not shown.
		switch (lvlReset) {
			case 1:
				scale = new Vector3 (101, 107, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			case 2:
				scale = new Vector3 (101, 107, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			case 3:
				scale = new Vector3 (101, 107, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			case 4:
				scale = new Vector3 (92, 101, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			case 5:
				scale = new Vector3 (99, 106, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			case 6:
				scale = new Vector3 (107, 114, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			case 7:
				scale = new Vector3 (112, 103, 0);
				position = new Vector3 (4.5f, -5.5f, 0);
				break;
			}
			mainSprite.transform.localScale = scale;
			mainSprite.transform.localPosition = position;
		}
	}
}
