/*
 * Shows a server picker. init stores a server list and a completion callback. showPanel builds one
 * CellServer per list entry in the grid and fills two shortcut cells from UIPLoading's recent
 * servers. Clicking any cell hands its server to the callback and closes the top panel. init must
 * run before showPanel, because refreshPanel reads the stored list.
 */
using UnityEngine;
using System.Collections;

public class UIPServers : NAbsPanel
{
	public static UIPServers self;
	public UILabel LabelLast;
	public UILabel LabelServers;
	public UILabel LabelTitle;
	public CellServer server1;
	public CellServer server2;
	public UIGrid grid;
	CallbackWithParam onFinishCallbak;
	ArrayList serverList;
	public UIPServers()
	{
		self = this;
	}
	
	public void init(ArrayList list, CallbackWithParam onFinish)
	{
		onFinishCallbak = onFinish;
		serverList = list;
	}
	
	public override void showPanel()
	{
		showWithEffect();
		refreshPanel();
		LabelLast.text = data.DTexts.getStrByTid("TID_zuijindenglu");
		LabelServers.text = data.DTexts.getStrByTid("TID_suoyoufu");
		LabelTitle.text = data.DTexts.getStrByTid("TID_xuanzhedenglu");
		
		// A recent-server slot is hidden when it is null or its id is negative; otherwise it uses
		// the same click handler as the list cells.
		if(UIPLoading.lastServer1 == null || UIPLoading.lastServer1.id < 0)
		{
			NGUITools.SetActive(server1.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(server1.gameObject, true);
			server1.init(UIPLoading.lastServer1, onClickCell);
		}
		
		if(UIPLoading.lastServer2 == null || UIPLoading.lastServer2.id < 0)
		{
			NGUITools.SetActive(server2.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(server2.gameObject, true);
			server2.init(UIPLoading.lastServer2, onClickCell);
		}
	}
	
	public override void hidePanel()
	{
		hideWithEffect(true);
	}
	
	public override void procNetwork(OnNetWorkData data)
	{
	}
	
	public override void refreshPanel()
	{
		GameObject prefab = Resources.Load("prefab/ui/cellServer") as GameObject;
		resetList(grid, prefab, serverList, typeof(CellServer), initCell);
	}
		
	void initCell(GameObject go, object obj)
	{
		CellServer cs = go.GetComponent<CellServer>();
		// Each list entry must be a Hashtable carrying server_id, name and state; any other type
		// throws at this cast.
		Hashtable ht = (Hashtable)obj;
		KocServer server = new KocServer();
		server.id = Toolkit.MapEx.getInt(ht, "server_id");
		server.name = Toolkit.MapEx.getString(ht, "name");
		server.state = Toolkit.MapEx.getInt(ht, "state");
		cs.init(server, onClickCell);
	}
	
	void onClickCell(object obj)
	{
		// The handler receives the clicked cell, so the callback gets that cell's server; the
		// panel closes even when no callback was set.
		CellServer cs = (CellServer)obj;
		if(onFinishCallbak != null)
			onFinishCallbak(cs.server);
		NPanelManager.hideTopPanel();
	}
	
	void OnClickClose()
	{
		NPanelManager.hideTopPanel();
	}
}
