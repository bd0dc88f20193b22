// Replacement of NGUI (the Unity UI add-on), not the real library: UIGrid and UITable, which lay out their children.
// The first child goes at (0,0); x grows to the right, y downward (negative).
using UnityEngine;

/// <summary>Children on a grid of cellWidth x cellHeight, maxPerLine to a line (0 = one line).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool repositionNow, sorted, hideInactive = true;

	void Start() { Reposition(); }
	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in NGUITools.Children(transform, sorted, hideInactive))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, 0f - cellHeight * y, z) : new Vector3(cellWidth * y, 0f - cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

/// <summary>Children in rows of columns cells (0 = one row), each sized by the widgets it holds:
/// a column is as wide as its widest cell, a row as tall as its tallest, padding around every cell.</summary>
public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow, sorted, hideInactive = true;

	void Start() { Reposition(); }
	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public void Reposition()
	{
		var list = NGUITools.Children(transform, sorted, hideInactive);
		int n = list.Count;
		if (n == 0) return;
		int cols = columns > 0 ? columns : n, rows = (n + cols - 1) / cols;
		Vector3[] lo = new Vector3[n], hi = new Vector3[n];
		float[] w = new float[cols], h = new float[rows];
		for (int i = 0; i < n; i++)
		{
			Vector3 p = list[i].localPosition;
			if (!NGUITools.Bounds(transform, list[i], out lo[i], out hi[i])) lo[i] = hi[i] = p;
			lo[i] -= p;
			hi[i] -= p;
			w[i % cols] = Mathf.Max(w[i % cols], hi[i].x - lo[i].x);
			h[i / cols] = Mathf.Max(h[i / cols], hi[i].y - lo[i].y);
		}
		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < n; c++)
			{
				int i = r * cols + c;
				Transform t = list[i];
				t.localPosition = new Vector3(x + padding.x - lo[i].x, 0f - y - padding.y - hi[i].y, t.localPosition.z);
				x += w[c] + padding.x * 2f;
			}
			y += h[r] + padding.y * 2f;
		}
	}
}
