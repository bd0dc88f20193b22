using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fills a UITable (or any container) with one cell per data row, copied from a prefab. A "more"
/// button given as next stays after the cells.
/// </summary>
public class UIScrollList
{
	public static void reListForTable(UITable table, GameObject prefab, ArrayList list, Type cellType, InitCellCallDelegate initCell)
	{
		reListForTable(table, prefab, list, cellType, null, initCell);
	}

	public static void reListForTable(UITable table, GameObject prefab, ArrayList list, Type cellType, GameObject next, InitCellCallDelegate initCell)
	{
		clear(table.transform, next);
		appendListForTable(table, prefab, list, cellType, 0, next, initCell);
	}

	public static void appendListForTable(UITable table, GameObject prefab, ArrayList list, Type cellType, int startIndex, InitCellCallDelegate initCell)
	{
		appendListForTable(table, prefab, list, cellType, startIndex, null, initCell);
	}

	public static void appendListForTable(UITable table, GameObject prefab, ArrayList list, Type cellType, int startIndex, GameObject next, InitCellCallDelegate initCell)
	{
		fill(table.gameObject, prefab, list, cellType, startIndex, next, initCell);
		table.Reposition();
	}

	/// <summary>
	/// Moves the list's camera so that cell is in view.
	/// </summary>
	public static void moveListShowSpecificCellCamera(UIDraggableCamera cam, UITable table, GameObject cell)
	{
		if (cam == null || table == null || cell == null || cell.transform.parent != table.transform) {
			return;
		}
		Vector3 p = cam.transform.localPosition;
		cam.transform.localPosition = new Vector3(p.x, cell.transform.localPosition.y, p.z);
	}

	/// <summary>The cells are hidden, not destroyed: the next fill shows them again for its rows.</summary>
	internal static void clear(Transform parent, GameObject next)
	{
		foreach (Transform child in parent) {
			if (child.gameObject != next) {
				child.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Cells are named by their index from startIndex, so a sorted layout keeps the data's order; a
	/// hidden cell of that index is shown again rather than a new one copied (a pooled cell keeps
	/// what it holds, such as a reward effect started on it). The cell's component of cellType is
	/// fetched before initCell fills it.
	/// </summary>
	internal static void fill(GameObject parent, GameObject prefab, ArrayList list, Type cellType, int startIndex, GameObject next, InitCellCallDelegate initCell)
	{
		if (list != null) {
			for (int i = 0; i < list.Count; i++) {
				string name = (startIndex + i).ToString("D5");
				GameObject cell = null;
				foreach (Transform old in parent.transform) {
					if (old.name == name && old.gameObject != next) {
						cell = old.gameObject;
					}
				}
				cell = cell != null ? cell : NGUITools.AddChild(parent, prefab);
				cell.SetActive(true);
				cell.name = name;
				cell.GetComponent(cellType);
				if (initCell != null) {
					initCell(cell, list[i]);
				}
			}
		}
		if (next != null) {
			next.transform.parent = null;
			next.transform.parent = parent.transform;
			next.name = "99999";
		}
	}
}
