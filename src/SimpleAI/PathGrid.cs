using UnityEngine;

namespace SimpleAI
{
	/// <summary>
	/// A grid of square cells on the XZ plane. The origin is the corner of cell (0, 0); columns run
	/// along +X and rows along +Z, and cell index = row * columns + column. Positions and cells
	/// off the grid give the invalid index -1 and count as blocked.
	/// </summary>
	public class PathGrid
	{
		public const int InvalidIndex = -1;

		private Vector3 m_origin;
		private int m_numberOfColumns;
		private int m_numberOfRows;
		private float m_cellSize;
		private bool[] m_blocked;

		public PathGrid(Vector3 origin, int numberOfColumns, int numberOfRows, float cellSize)
		{
			m_origin = origin;
			m_numberOfColumns = numberOfColumns;
			m_numberOfRows = numberOfRows;
			m_cellSize = cellSize;
			m_blocked = new bool[numberOfColumns * numberOfRows];
		}

		public float CellSize
		{
			get { return m_cellSize; }
		}

		public int GetCellIndex(int col, int row)
		{
			if (col < 0 || row < 0 || col >= m_numberOfColumns || row >= m_numberOfRows)
			{
				return InvalidIndex;
			}
			return row * m_numberOfColumns + col;
		}

		public int GetPathNodeIndex(Vector3 pos)
		{
			return GetCellIndex(GetColumnAt(pos.x), GetRowAt(pos.z));
		}

		public int GetRow(int index)
		{
			return index / m_numberOfColumns;
		}

		public int GetColumn(int index)
		{
			return index % m_numberOfColumns;
		}

		public Vector3 GetCellCenter(int index)
		{
			return GetCellCenter(GetColumn(index), GetRow(index));
		}

		public Vector3 GetCellCenter(int col, int row)
		{
			return m_origin + new Vector3((col + 0.5f) * m_cellSize, 0, (row + 0.5f) * m_cellSize);
		}

		/// <summary>
		/// Centre of the cell holding pos, or of the grid's cell closest to it when pos is off the grid.
		/// </summary>
		public Vector3 GetNearestCellCenter(Vector3 pos)
		{
			int col = Mathf.Clamp(GetColumnAt(pos.x), 0, m_numberOfColumns - 1);
			int row = Mathf.Clamp(GetRowAt(pos.z), 0, m_numberOfRows - 1);
			return GetCellCenter(col, row);
		}

		public bool IsBlocked(Vector3 pos)
		{
			return IsBlocked(GetColumnAt(pos.x), GetRowAt(pos.z));
		}

		public bool IsBlocked(int col, int row)
		{
			int index = GetCellIndex(col, row);
			return index == InvalidIndex || m_blocked[index];
		}

		/// <summary>
		/// Blocks every cell whose square overlaps the box's XZ extent.
		/// </summary>
		public void BlockArea(Bounds area)
		{
			int minCol = Mathf.Max(GetColumnAt(area.min.x), 0);
			int minRow = Mathf.Max(GetRowAt(area.min.z), 0);
			int maxCol = Mathf.Min(Mathf.CeilToInt((area.max.x - m_origin.x) / m_cellSize) - 1, m_numberOfColumns - 1);
			int maxRow = Mathf.Min(Mathf.CeilToInt((area.max.z - m_origin.z) / m_cellSize) - 1, m_numberOfRows - 1);
			for (int row = minRow; row <= maxRow; ++row)
			{
				for (int col = minCol; col <= maxCol; ++col)
				{
					m_blocked[row * m_numberOfColumns + col] = true;
				}
			}
		}

		private int GetColumnAt(float x)
		{
			return Mathf.FloorToInt((x - m_origin.x) / m_cellSize);
		}

		private int GetRowAt(float z)
		{
			return Mathf.FloorToInt((z - m_origin.z) / m_cellSize);
		}
	}
}
