/*
 * Shows a level-reward activity: its text with begin and end times from the activity record, and a
 * ten-place ranking table. Entries decoded from the activity JSON fill the first rows, and
 * placeholder rows numbered from the next rank up to 10 are appended after them. Each row's cell
 * gets its own entry map plus the award map decoded from the activity content.
 */
using UnityEngine;
using System.Collections;
using CocService;
using Database;
using Toolkit;

public class UICLevelReward : UIPBase {
	
	public StActivity ActivityEntity;
	public UILabel infoLabel;
	public UITable table;
	public GameObject playerPrefab;
	
	public static GameObject preInitActiveLevelReward (GameObject parent, GameObject prefab, StActivity data, Vector3 pos)
	{
		Transform tra = parent.transform.FindChild ("Panel_LevelReward");
		UICLevelReward initView = null;
		if (tra != null) {
			initView = tra.GetComponent<UICLevelReward> ();
		}
		if (initView == null) {
			tra = NGUITools.AddChild (parent, prefab).transform;
			initView = tra.GetComponent<UICLevelReward> ();
		}
		initView.ActivityEntity = data;
		initView.initLevelReward ();
		tra.localPosition = pos;
		tra.name = "Panel_LevelReward";
		return tra.gameObject;
	}
	
	void initLevelReward ()
	{
		if (ActivityEntity == null) {
			return;
		}
		Huodong godEntity = ActivityEntity.getHD ();
		string contText = data.DTexts.getStrByTid (godEntity.Texts);
		NewMap newMap=new NewMap();
		newMap.Add("begin_time",godEntity.Starttime);
		newMap.Add("end_time",godEntity.Closettime);
		// The activity text is passed through PStr with begin_time and end_time supplied in
		// newMap.
		contText=PStr.begin(string.Empty).a(contText,newMap).end(string.Empty);
		infoLabel.text = contText;
		//初始化玩家信息
		ArrayList lst = (ArrayList) Toolkit.JSON.JsonDecode (ActivityEntity.jsonStr);
		UIScrollList.reListForTable (table, playerPrefab, lst, typeof (UICActiveLevelInit), initPlayer);
		int preSize=0;
		if(lst!=null){
			preSize=lst.Count;
		}
		// With 3 decoded entries, ranks 4 to 10 are appended starting at index 3. With 10 or more
		// entries the placeholder list is empty.
		lst=defaultTopList(preSize+1);//从已有list的最大数开始添加默认list
		UIScrollList.appendListForTable(table, playerPrefab, lst, typeof(UICActiveLevelInit), preSize, initPlayer);
		gameObject.SetActive (true);
	}
	
	void initPlayer (GameObject obj, object o)
	{
		UICActiveLevelInit cell = obj.GetComponent<UICActiveLevelInit> ();
		string hdt = ActivityEntity.getHD ().content;
		// The award map is decoded again for every cell from the activity content.
		Hashtable awardMap = (Hashtable)Toolkit.JSON.JsonDecode (hdt);
		Hashtable cmap = (Hashtable)o;
		cell.initCellView (cmap, awardMap);
	}
	
	/// <summary>
	/// begin is clamped to at least 1, and ranks run from begin to 10 inclusive.
	/// </summary>
	public ArrayList defaultTopList(int begin=1)
	{
		ArrayList rankLst=new ArrayList();
		if(begin<1){
			begin=1;
		}
		for(;begin<=10;begin++){
			rankLst.Add(defaultTopMap(begin));
		}
		return rankLst;
	}
	
	public Hashtable defaultTopMap(int index){
		Hashtable rank=new Hashtable();
		rank.Add("top",index);
		rank.Add("lvl",1);
		// The placeholder name comes from TID_mingci with the rank substituted.
		string userName=UIDataUtil.getRepleaseStr("TID_mingci",index);
		rank.Add("name",userName);
		return rank;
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
}
