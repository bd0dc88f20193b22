// Stand-in for the SimpleAI path-planning package: the Grid and Node bases that src/SimpleAI derives
// from. A grid of numRows x numCols cells from origin, cell size cellSize_x by cellSize_y on the XY
// plane; cell index = row * numCols + column.
using UnityEngine;

namespace SimpleAI
{
	public class Grid
	{
		protected Vector3 m_origin;
		protected int m_numRows, m_numCols;
		protected float m_cellSizeX, m_cellSizeY;

		public virtual void Awake(Vector3 origin, int numRows, int numCols, float cellSize_x, float cellSize_y, bool show)
		{
			m_origin = origin;
			m_numRows = numRows;
			m_numCols = numCols;
			m_cellSizeX = cellSize_x;
			m_cellSizeY = cellSize_y;
		}

		public int GetRow(int index) { return index < 0 ? -1 : index / m_numCols; }
		public int GetColumn(int index) { return index < 0 ? -1 : index % m_numCols; }
		public bool IsInBounds(int column, int row) { return column >= 0 && row >= 0 && column < m_numCols && row < m_numRows; }
		public bool IsInBounds(int index) { return index >= 0 && index < m_numRows * m_numCols; }

		// The index of the cell holding pos; outside the grid -1, or the nearest edge cell when clamped.
		public int GetCellIndex(Vector3 pos, bool clamp)
		{
			int column = Mathf.FloorToInt((pos.x - m_origin.x) / m_cellSizeX), row = Mathf.FloorToInt((pos.y - m_origin.y) / m_cellSizeY);
			if (clamp)
			{
				column = Mathf.Clamp(column, 0, m_numCols - 1);
				row = Mathf.Clamp(row, 0, m_numRows - 1);
			}
			return IsInBounds(column, row) ? row * m_numCols + column : -1;
		}
	}

	// A search node; the planner only compares them.
	public class Node
	{
	}
}
