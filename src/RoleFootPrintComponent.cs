/*
 * Treats a moving unit as one grid cell: getCoverNodes recomputes that cell on every call, and the
 * unit looks for attack spots, enemies, teammates and free cells around it. Start builds a list of
 * 16 cell offsets once; getAttackAblePoints adds them to the unit's current cell centre and drops
 * blocked positions. The range queries scan the same square of cells as the building footprint but
 * keep each object once, and the teammate query also leaves out the unit itself.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleRTS;

public class RoleFootPrintComponent : FootPrintComponent
{
	List<Vector3> cacheAttackAblePoints = new List<Vector3>();
	void Start()
	{
		// Looks the component up again if it is still null after Awake.
		if (rtsComponent == null)
		{
			rtsComponent = FindObjectOfType(typeof(SimpleRTSComponent)) as SimpleRTSComponent;
		}
		//device whether or not this candiate unit can be in the building cover nodes
		IsSingleFootPrint = true; 
		
		// loadCoverNodes below fills coverNodes from the collider, but with caching off the first
		// getCoverNodes call clears that list and replaces it with the single current cell.
		IsCacheCoverRange = false;
		IsCacheAttackRange = false;
		
		loadCoverNodes();
		float cellSize = rtsComponent.getGridComponent().PathGrid.CellSize;
		// i and j run from -2 to 1, giving 16 offsets in whole cells on X and Z that reach two
		// cells toward negative and one toward positive. Abs equals 2 only at -2, so those 7
		// offsets are appended, while the 9 inner ones, including (0,0), go to the front.
		for (int i = -2; i < 2; i++)
		{
			for (int j = -2; j < 2; j++)
			{
				if (Mathf.Abs(i) == 2 || Mathf.Abs(j) == 2)
				{
					cacheAttackAblePoints.Add(new Vector3(i *cellSize, 0, j*cellSize));
					
				}
				else
				{
					// Front insertion reverses their order: the list starts (1,1), (1,0) ...
					// (-1,-1) and then the outer 7, so nearer positions come first in
					// getAttackAblePoints.
					cacheAttackAblePoints.Insert(0,new Vector3(i *cellSize, 0, j*cellSize));
					
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public override List<Vector3> getAttackAblePoints()
	{
		List<Vector3> vs = new List<Vector3>();
		// Offsets are relative to the nearest cell centre, so the result follows the unit as it
		// moves. Example: CellSize 2 and centre (10,0,6) turn offset (-2,0,0) into (8,0,6).
		Vector3 currentVector = rtsComponent.getGridComponent().PathGrid.GetNearestCellCenter(myTransform.position);
		foreach (Vector3 v in cacheAttackAblePoints) {

			if (!rtsComponent.getGridComponent().PathGrid.IsBlocked(v+currentVector) )
			{
				vs.Add(v+currentVector);
			}
		}
		return vs;
	}

	public override List<GameObject> getEnemyInRange(float halfWidth)
	{
		List<GameObject> vs = new List<GameObject>();
		// cell is halfWidth truncated to whole cells; the scan covers a square of 2 x cell + 1
		// cells per side around the own cell, skipping the own cell.
		int cell = (int)(halfWidth / rtsComponent.getGridComponent().PathGrid.CellSize);
		int num = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
		int mCurrentRow = rtsComponent.getGridComponent().PathGrid.GetRow(num);
		int mCurrentColumn = rtsComponent.getGridComponent().PathGrid.GetColumn(num);
		for (int i = 0; i <= cell; i++)
		{
			if (i == 0)
			{
				//only calculate once
				for (int j = 0; j <= cell; j++)
				{
					if (j == 0)
					{
						continue;
					}
					
					List<GameObject> gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow + j, EnemyCamp);
					if (gs != null && gs.Count > 0 )
					{
						foreach(GameObject g in gs)
						{
							// Contains keeps each object once, even when found in several cells or
							// in the cell queried twice when j is 0; each check walks the whole
							// result list.
							if(!vs.Contains(g))
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow - j, EnemyCamp);
					if (gs != null && gs.Count > 0 )
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g))
							{
								vs.Add(g);
							}
						}
					}
					
				}
			}
			else
			{
				for (int j = 0; j <= cell; j++)
				{
					
					List<GameObject> gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow + j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g))
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow - j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g))
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn - i, mCurrentRow + j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g))
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn - i, mCurrentRow - j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g))
							{
								vs.Add(g);
							}
						}
					}
				}
			}
			
		}
		return vs;
	}
	
	public override List<GameObject> getTeammateInRange(float halfWidth)
	{
		List<GameObject> vs = new List<GameObject>();
		// Same square scan as getEnemyInRange, but filtered by this unit's own camp.
		int cell = (int)(halfWidth / rtsComponent.getGridComponent().PathGrid.CellSize);
		int num = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
		int mCurrentRow = rtsComponent.getGridComponent().PathGrid.GetRow(num);
		int mCurrentColumn = rtsComponent.getGridComponent().PathGrid.GetColumn(num);
		for (int i = 0; i <= cell; i++)
		{
			if (i == 0)
			{
				//only calculate once
				for (int j = 0; j <= cell; j++)
				{
					if (j == 0)
					{
						continue;
					}
					
					List<GameObject> gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow + j, camp);
					if (gs != null && gs.Count > 0 )
					{
						foreach(GameObject g in gs)
						{
							// Also leaves out this unit's own GameObject.
							if(!vs.Contains(g) && g != this.gameObject)
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow - j, camp);
					if (gs != null && gs.Count > 0 )
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g) && g != this.gameObject)
							{
								vs.Add(g);
							}
						}
					}
					
				}
			}
			else
			{
				for (int j = 0; j <= cell; j++)
				{
					
					List<GameObject> gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow + j, camp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g) && g != this.gameObject)
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow - j, camp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g) && g != this.gameObject)
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn - i, mCurrentRow + j, camp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g) && g != this.gameObject)
							{
								vs.Add(g);
							}
						}
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn - i, mCurrentRow - j, camp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						foreach(GameObject g in gs)
						{
							if(!vs.Contains(g) && g != this.gameObject)
							{
								vs.Add(g);
							}
						}
					}
				}
			}
			
		}
		return vs;
	}
	public  List<GameObject> getTeammateInMyPosition()
	{
		int num = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
		
		// Looks only at the unit's own cell and, unlike getTeammateInRange, does not leave the
		// unit itself out.
		List<GameObject> gs = rtsComponent.getObjectsAtCell( num,camp);
		return gs;
		
	}
	public Vector3 getBlankPositionAround(out bool hasOrNot)
	{
		hasOrNot = false;
		int searchDistance = 1;
		int num = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
    	int currentRow  = rtsComponent.getGridComponent().PathGrid.GetRow(num);
    	int currentColumn  = rtsComponent.getGridComponent().PathGrid.GetColumn(num);

		// Columns outer, rows inner, both -1 to 1: the first free cell in the order (-1,-1),
		// (-1,0), (-1,1), (0,-1), (0,0) and so on wins, so the unit's own cell is only tried
		// fifth.
		for (int i = -searchDistance; i <= searchDistance; i++)
		{
			for (int j = -searchDistance; j <= searchDistance; j++)
			{
				if (!rtsComponent.getGridComponent().PathGrid.IsBlocked(currentColumn + i, currentRow + j))
				{
					hasOrNot = true;
					return  rtsComponent.getGridComponent().PathGrid.GetCellCenter(currentColumn+i, currentRow + j);
				}
			}
		}
				
		// All nine cells blocked: hasOrNot stays false and Vector3.zero is returned, which is also
		// a real position, so callers must check hasOrNot.
		return Vector3.zero;
	}
}
