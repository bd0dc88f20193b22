using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every panel that NPanelManager shows. Server replies reach the top panel through
/// onNetwork on a network thread; they wait in a queue and go to procNetwork in Update, on the
/// main thread.
/// </summary>
public class NAbsPanel : MonoBehaviour
{
	public class OnNetWorkData
	{
		public string interfaceName;
		public int succ;
		public object obj;
	}

	private Queue<OnNetWorkData> netQueue = new Queue<OnNetWorkData>();

	public NAbsPanel()
	{
		NPanelManager.register(this);
	}

	public bool isActive
	{
		get { return gameObject.activeSelf; }
	}

	public virtual void showPanel()
	{
		showWithEffect();
		refreshPanel();
	}

	public virtual void hidePanel()
	{
		hideWithEffect(true);
	}

	/// <summary>
	/// A frame after the panel over this one closed, once the code that closed it is done: shown
	/// anew unless that code hid this one too.
	/// </summary>
	private void showAgain()
	{
		if (isActive) {
			showPanel();
		}
	}

	public virtual void refreshPanel()
	{
	}

	public virtual void procNetwork(OnNetWorkData netData)
	{
	}

	/// <summary>
	/// Safe to call from any thread.
	/// </summary>
	public void onNetwork(string interfaceName, int succ, object obj)
	{
		OnNetWorkData d = new OnNetWorkData();
		d.interfaceName = interfaceName;
		d.succ = succ;
		d.obj = obj;
		lock (netQueue) {
			netQueue.Enqueue(d);
		}
	}

	protected void Update()
	{
		while (true) {
			OnNetWorkData d;
			lock (netQueue) {
				if (netQueue.Count == 0) {
					return;
				}
				d = netQueue.Dequeue();
			}
			procNetwork(d);
		}
	}

	protected void showWithEffect()
	{
		NGUITools.SetActive(gameObject, true);
	}

	/// <summary>
	/// Nothing is drawn, so the panel goes at once with or without the effect.
	/// </summary>
	protected void hideWithEffect(bool immediately)
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void resetList(UIGrid grid, GameObject prefab, ArrayList list, Type cellType, InitCellDelegate initCell)
	{
		resetList(grid, prefab, list, cellType, null, false, initCell);
	}

	/// <summary>
	/// Empties the grid and fills it with one cell per entry of list, copied from prefab; next (a
	/// "more" button) is kept after the cells.
	/// </summary>
	public void resetList(UIGrid grid, GameObject prefab, ArrayList list, Type cellType, GameObject next, bool keepNext, InitCellDelegate initCell)
	{
		UIScrollList.clear(grid.transform, next);
		appendList(grid, prefab, list, cellType, 0, next, initCell);
	}

	public void appendList(UIGrid grid, GameObject prefab, ArrayList list, Type cellType, int startIndex, InitCellDelegate initCell)
	{
		appendList(grid, prefab, list, cellType, startIndex, null, initCell);
	}

	public void appendList(UIGrid grid, GameObject prefab, ArrayList list, Type cellType, int startIndex, GameObject next, InitCellDelegate initCell)
	{
		UIScrollList.fill(grid.gameObject, prefab, list, cellType, startIndex, next, initCell == null ? null : new InitCellCallDelegate(initCell));
		grid.Reposition();
	}
}
