/*
 * Gives an object sized by its BoxCollider a multi-cell footprint on the path grid and a ring of
 * attack positions around it, both computed once in Start from the position at that moment.
 * getCoverNodes then keeps returning the stored cells, and getAttackAblePoints only filters the
 * stored positions against the grid's current blocked state. getEnemyInRange scans a square of
 * cells around the object's own cell for objects of the opposing camp. Grid access relies on
 * myTransform and rtsComponent set in the base Awake, which runs before Start.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleRTS;


public class BuildFootPrintComponent : FootPrintComponent
{
	
	void Start()
	{
		//device whether or not this candiate unit can be in the building cover nodes
		IsSingleFootPrint = false; 
		// With caching on, getCoverNodes returns the cells loaded here instead of recomputing
		// them, so the footprint does not follow later movement.
		IsCacheCoverRange = true;
		IsCacheAttackRange = true;
		loadCoverNodes();
		loadCacheAttackAblePoints();

	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public override List<Vector3> getAttackAblePoints()
	{
		List<Vector3> vs = new List<Vector3>();
		foreach (Vector3 v in attackedPoints) {
			// Blocking is tested on every call, so a stored point skipped now can be returned
			// later once its cell is free; the list is empty when there was no BoxCollider at
			// Start.
			if (!rtsComponent.getGridComponent().PathGrid.IsBlocked(v))
			{
				vs.Add(v);
			}
		}
		return vs;
	}

	void loadCacheAttackAblePoints()
	{
		BoxCollider bc = GetComponent<BoxCollider>();
		Vector3 scale = myTransform.localScale;
		if (bc != null)
		{
			//create only the attackAblePoints can be used
			Vector3 temp = myTransform.position + new Vector3(bc.size.x * scale.x / 2, 0, bc.size.z * scale.z / 2);
			int index = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(temp);
			int currentColumn = rtsComponent.getGridComponent().PathGrid.GetColumn(index);
			int currentRow = rtsComponent.getGridComponent().PathGrid.GetRow(index);

			Vector3 temp2 = myTransform.position - new Vector3(bc.size.x * scale.x / 2, 0, bc.size.z * scale.z / 2);
			int index2 = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(temp2);
			int currentColumn2 = rtsComponent.getGridComponent().PathGrid.GetColumn(index2);
    		int currentRow2 = rtsComponent.getGridComponent().PathGrid.GetRow(index2);

			// Covers the collider's cell rectangle widened by one cell on each side and skips only
			// cells strictly inside the rectangle, so the rectangle's edge cells are kept.
			// Example: columns and rows 3..5 give 5x5 = 25 cells minus interior (4,4), so 24
			// points.
			for(int i = currentColumn2 - 1; i <= currentColumn + 1 ; i++)
			{
				for(int j = currentRow2 - 1; j <= currentRow + 1 ; j++)
				{
					if(!(i > currentColumn2 && i < currentColumn && j > currentRow2  && j < currentRow)){
						Vector3 closestCellCenter = rtsComponent.getGridComponent().PathGrid.GetCellCenter(i, j);
						attackedPoints.Add(closestCellCenter);
					}
				}
			}
			
		}
	}

	public override List<GameObject> getEnemyInRange(float halfWidth)
	{
		List<GameObject> vs = new List<GameObject>();
		// halfWidth in whole cells, truncated: 2.5 with CellSize 1 gives 2, a 5x5 square minus the
		// own cell. Results are appended without a duplicate check, so an object can appear more
		// than once, for instance when j is 0 and the same cell is queried twice.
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
						vs.AddRange(gs);
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow - j, EnemyCamp);
					if (gs != null && gs.Count > 0 )
					{
						vs.AddRange(gs);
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
						vs.AddRange(gs);
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn + i, mCurrentRow - j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						vs.AddRange(gs);
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn - i, mCurrentRow + j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						vs.AddRange(gs);
					}
					gs = rtsComponent.getObjectsAtCell(mCurrentColumn - i, mCurrentRow - j, EnemyCamp);
					if (gs != null && gs.Count > 0 && gs[0] != null)
					{
						vs.AddRange(gs);
					}
				}
			}
			
		}
		return vs;
	}
	
}
