using UnityEngine;

namespace SimpleAI
{
public class SolidityGrid : Grid 
{
	private bool[,] m_solidList;

	public SolidityGrid()
	{}

	public override void Awake(Vector3 origin, int numRows, int numCols, float cellSize_x, float cellSize_y, bool show)
	{
        // Call parent, custom behaviour (for now)
		base.Awake(origin, numRows, numCols, cellSize_x, cellSize_y, show);

        // Build a bool array (for solidity/blockage)
		m_solidList = new bool[numCols, numRows];
		for (int i = 0; i < numCols; ++i)
		{
			for (int j = 0; j < numRows; ++j)
			{
				m_solidList[i,j] = false;
			}
		}
	}

	public void SetSolidity(bool[,] solidityList)
	{
		// Cloned so later edits to the caller's array leave the grid unchanged; expected in the
		// same [column, row] layout.
		m_solidList = (bool[,])solidityList.Clone();
	}

	public void SetSolidity(int cellIndex, bool bSolid)
	{
		// Only for valid cells, please
		if(!IsInBounds(cellIndex))
			return;

		// Cell Key.
		int column = GetColumn(cellIndex);
		int row = GetRow(cellIndex);

		// Mark out as blocked
		m_solidList[column,row] = bSolid;
	}

	public void SetSolidity(Vector3 cellPos, bool bSolid)
	{
        // Only for valid cells, please
        int cellIndex = GetCellIndex(cellPos, false);

        // Positions outside the grid are dropped by this overload's bounds check.
        SetSolidity(cellIndex, bSolid);    
	}

	public bool IsBlocked(Vector3 pos)
	{
		int index = GetCellIndex(pos, false);

		// If pos is in bounds, return the stored blocked flag.
		// Out of bounds areas are treated as BLOCKED.
		bool bInBounds = IsInBounds(index);
		if(!bInBounds)
			return true;

		int column = GetColumn(index);
		int row = GetRow(index);
		return m_solidList[column,row];
	}

	public bool IsBlocked(int index)
	{
        int row = GetRow(index);
        int column = GetColumn(index);
        // Out-of-range cells count as blocked, as in the position overload.
        if(!IsInBounds(column, row))
            return true;

		return m_solidList[column,row];
	}
}

}
