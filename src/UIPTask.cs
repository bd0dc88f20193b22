/*
 * Fills the mission panel's grid with one CellTask per entry of the player's task list, calling
 * UserTask.init just before that list is read; opening the panel also sets the title text and ends
 * the guide through UIPGuide.
 */
using UnityEngine;
using System.Collections;
using Database;


public class UIPTask : UIPBase
{
	public static UIPTask self;
	public UILabel titleLab;
	public GameObject taskGrid;
	public GameObject taskPrefable;
	
	public UIPTask ()
	{	
		self = this;
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
		titleLab.text = data.DTexts.getStrByTid ("TID_MISSION_SCREEN_TITLE");
		refreshTaskView ();
		UIPGuide.self.endGuide ();
	}
	
	public void refreshTaskView ()
	{
		UserTask.init ();
		ArrayList lTks = StorageStruct.my.tasks;
		UIGrid uid = this.taskGrid.GetComponent<UIGrid> ();
		resetList(uid,taskPrefable,lTks,typeof(CellTask),cellTaskView);		
	}
	
	private void cellTaskView(GameObject obj,object o){
		CellTask ct = obj.GetComponent<CellTask>();
		ct.userTask = (StUserTask)o;
		ct.initView();
	}
}
