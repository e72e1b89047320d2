using UnityEngine;
using SimpleAI;

/// <summary>
/// The map's path grid: m_numberOfColumns by m_numberOfRows cells of m_cellSize, with this object's
/// position as the corner of cell (0, 0). A cell is blocked while an enabled collider on the land
/// layer (a wall, a closed door) covers it and rises above the grid; the grid is taken again every
/// RescanPeriod seconds, as doors open and close.
/// </summary>
public class PathGridComponent : MonoBehaviour
{
	private const float RescanPeriod = 0.5f;

	public int m_numberOfColumns = 100;
	public int m_numberOfRows = 100;
	public float m_cellSize = 1f;

	private PathGrid m_pathGrid;
	private float m_rescanLeftTime = RescanPeriod;

	public PathGrid PathGrid
	{
		get
		{
			if (m_pathGrid == null)
			{
				m_pathGrid = new PathGrid(transform.position, m_numberOfColumns, m_numberOfRows, m_cellSize);
				Collider[] colliders = FindObjectsOfType(typeof(Collider)) as Collider[];
				foreach (Collider collider in colliders)
				{
					if (collider.enabled && !collider.isTrigger && collider.gameObject.layer == Constrant.LandLayer && collider.bounds.max.y > transform.position.y)
					{
						m_pathGrid.BlockArea(collider.bounds);
					}
				}
			}
			return m_pathGrid;
		}
	}

	void Update()
	{
		// Dropping the grid makes the next use take the colliders again.
		m_rescanLeftTime -= Time.deltaTime;
		if (m_rescanLeftTime <= 0)
		{
			m_pathGrid = null;
			m_rescanLeftTime = RescanPeriod;
		}
	}
}
