/*
 * Runs the bottom bar of the main view for a selected object: a title with its name or level, and
 * one button per allowed operation. The public preShowBotView overloads set uide and then call the
 * private one. That method builds the title and feature list, and showBottomObj raises the panel
 * and rebuilds the buttons. Press, drag and scroll events on the bar are passed to the scene's
 * drag object, so the scene can still be moved through it. The constructor makes the newest
 * instance available as self.
 */
using UnityEngine;
using System.Collections;
using CocService;

public class UIMainBotAnchor : UIPBase {

	/// <summary>
	/// Boxed int feature types, read from uide. Each entry becomes one button in list order.
	/// </summary>
	ArrayList botFeatures;
	public GameObject preBotBtn,
	botOffsetObj;
	public UILabel botTitLab;
		
	public static UIMainBotAnchor self;
	
	public UIMainBotAnchor() :base(){
		self = this;
	}
	
	void OnClick()
	{
		
	}
	
	/// <summary>
	/// Looked up by name on every access, and may be null if "Btn_Box" is absent.
	/// </summary>
	public Transform BotWrapBox {
		get {
			return botOffsetObj.transform.FindChild ("Btn_Box");
		}
	}
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
		isReShowMainBot = false;
	}

	/// <summary>
	/// Unity's Destroy takes effect later in the frame, so the loop's count stays valid. The old
	/// buttons are still children when new ones are added straight after.
	/// </summary>
	void clearBotObj()
	{
		if(BotWrapBox != null)
		{
			int count = BotWrapBox.GetChildCount();
			for(int i = 0; i < count; i++)
			{
				GameObject bObj = BotWrapBox.GetChild(i).gameObject;
				Destroy(bObj);
			}
		}
	}

	void addChildToBotObj()
	{
		if(botFeatures == null)
		{
			return;
		}
		int num = botFeatures.Count;
		float startToX = 0;
		// Buttons are 120 apart and centred on 0. For example, 3 features give a start of -120 and
		// buttons at -120, 0 and 120.
		startToX = -(num-1) * 60;
		for(int i=0; i<num; i++)
		{
			GameObject oneObj = NGUITools.AddChild(BotWrapBox.gameObject, preBotBtn);
			CellMainBotBtn oneBtnCom = oneObj.GetComponent<CellMainBotBtn>();
			// FmTm counts down: the first button gets num and the last gets 1.
			oneBtnCom.FmTm = num - i;
			oneBtnCom.InitX = startToX + i * 120;
			oneBtnCom.featType = (int)botFeatures[i];
			oneBtnCom.uide = this.uide;
			oneBtnCom.initCellMainBtnView();
		}
	}
	
	/// <summary>
	/// Returns the first button whose featType matches, or null. Every child is expected to carry
	/// CellMainBotBtn.
	/// </summary>
	public GameObject getChildObject(int type)
	{
		GameObject childGO = null;
		int count = BotWrapBox.GetChildCount();
		for(int i=0; i<count; i++)
		{
			Transform childTF = BotWrapBox.GetChild(i);
			CellMainBotBtn  btnCom = childTF.GetComponent<CellMainBotBtn>();
			if(btnCom.featType == type)
			{
				childGO = childTF.gameObject;
				break;
			}
		}
		return childGO;
	}
	
	//initialize bottom bar data...
	void preShowBotView()
	{
		if(this.uide == null)
		{
			hideBottomObj();
			return;
		}
		
		botFeatures = null;
		string showName = string.Empty;
		// Buildings other than GID 16 show a level template, filled first with the name. A GID 15
		// building at level 0 shows the name with a bracketed text instead of the level.
		if(this.uide.curDT == UIDataUtil.DataType.Building && this.uide.bEntity.GID != 16)
		{
			showName = data.DTexts.getStrByTid("TID_ITEM_LEVEL");//Lv
			showName = UIDataUtil.getRepleaseStr(showName, this.uide.getNameByObject());
			if(this.uide.bEntity.GID == 15 && this.uide.sfObject.lvl == 0)
			{
				string invalidStr = data.DTexts.getStrByTid("TID_sunhuai");
				showName = this.uide.getNameByObject() + " (" + invalidStr + ")";
			}
			else
			{
				showName = UIDataUtil.getRepleaseStr(showName, this.uide.bEntity.Lvl);
			}
		}
		else
		{
			showName = this.uide.getNameByObject();
		}
		this.botTitLab.text = showName;
		
		// This list decides which buttons showBottomObj creates.
		botFeatures = this.uide.getAllowOperateByObject();
		showBottomObj();
		UIPGuide.self.setNextArrow();
	}
	
	/// <summary>
	/// Wall selection is cleared unless the caller passes false.
	/// </summary>
	public void preShowBotView(UISubstanceDataEntity uide, bool isResetWallSel = true)
	{
		this.uide = uide;
		if(this.uide != null)
		{
			this.uide.sfObject = uide.sfObject;
			if(isResetWallSel) {
				this.uide.isSelectedWall = false;
			}
		}
		preShowBotView();
	}
	
	public void preShowBotView(SFUnit sf)
	{
		// A bare unit is wrapped in a fresh entity so that the same title and feature path
		// applies.
		this.uide = new UISubstanceDataEntity();
		this.uide.sfObject = sf;
		preShowBotView();
	}
	
	public void showBottomObj()
	{
		// In normal mode an empty feature list leaves the bar as it is. In other modes the bar
		// opens even with no buttons.
		if(GLVar.currMode == GLVar.Mode.normal)
		{
			if(botFeatures == null || botFeatures.Count == 0) return;
		}
		if(NPanelManager.topPanel != self) {
			NPanelManager.showTopPanel(self, true, true);
		}
		clearBotObj();
		addChildToBotObj();
		botOffsetObj.SetActive(true);
	}
	
	public void hideBottomObj()
	{
		// Does nothing unless this panel is currently the top panel.
		if(NPanelManager.topPanel == self)
		{
			clearBotObj();
			NPanelManager.hideTopPanelImmed();
		}
	}
	
	public void hideBotWhenRemoveFinish(SFUnit sfu)
	{
		// Hides the bar only when the removed unit is an obstacle and is the one currently shown.
		if(sfu != null)
		{
			if(sfu.isObstacle) {
				if(this.uide != null && this.uide.sfObject == sfu)
				{
					this.uide = null;
					hideBottomObj();
				}
			}
		}
	}
	
	MyUIDragObject _dragScreem;
	
	public void OnPress (bool isPressed)
	{ 
		if(isPressed) {
			// A press allows scene clicks again. A release leaves the flag unchanged.
			GLVar.isCanClickScene = true;
		}
		dragScreem.OnPress(isPressed);
	}
	
	public void OnDrag(Vector2 delta)
	{
		dragScreem.OnDrag(delta);
	}
	
	public void OnScroll(float delta)
	{
		dragScreem.OnScroll(delta);
	}
	
	/// <summary>
	/// Fetched on first use from the scene's screen-processing panel and cached.
	/// </summary>
	public MyUIDragObject dragScreem {
		get {
			if(_dragScreem == null) {
				_dragScreem = SCfg.self.panelScreemProc.GetComponent<MyUIDragObject>();
			}
			return _dragScreem;
		}
	}
}
