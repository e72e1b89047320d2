using System.Collections.Generic;
using UnityEngine;
using SimpleAI;
using SimpleAI.Planning;

/// <summary>
/// Plans paths with A* over the PathGridComponent beside it. Moves go to the eight neighbouring
/// cells, a diagonal only when both cells beside it are free, so no path cuts a blocked corner.
/// </summary>
[RequireComponent(typeof(PathGridComponent))]
public class PathManagerComponent : MonoBehaviour
{
	private const float DiagonalCost = 1.4142135f;

	private PathGridComponent m_gridComponent;

	void Awake()
	{
		m_gridComponent = GetComponent<PathGridComponent>();
	}

	/// <summary>
	/// Fills path with the cell centres to walk through after the start cell, the last one being goal
	/// itself. False when the goal is blocked or off the grid, the start is off the grid, or no path
	/// reaches the goal. A blocked start cell may be left, so a unit pushed against a wall can walk off.
	/// </summary>
	public bool PlanPath(Vector3 start, Vector3 goal, List<Vector3> path)
	{
		PathGrid grid = m_gridComponent.PathGrid;
		int startIndex = grid.GetPathNodeIndex(start);
		int goalIndex = grid.GetPathNodeIndex(goal);
		if (startIndex == PathGrid.InvalidIndex || grid.IsBlocked(goal))
		{
			return false;
		}

		Dictionary<int, Node> nodes = new Dictionary<int, Node>();
		Node goalNode = new Node(goalIndex);
		nodes.Add(goalIndex, goalNode);
		ReachedGoalNode_SuccessCondition successCondition = new ReachedGoalNode_SuccessCondition();
		successCondition.Awake(goalNode);

		Node startNode = getNode(nodes, startIndex);
		startNode.CostSoFar = 0;
		PriorityQueue<Node, float> open = new PriorityQueue<Node, float>();
		open.Enqueue(startNode, estimateCost(grid, startIndex, goalIndex));
		while (open.Count > 0)
		{
			Node current = open.Dequeue();
			if (current.Closed)
			{
				continue;
			}
			if (successCondition.Evaluate(current))
			{
				path.Add(goal);
				for (Node node = current.Parent; node != null && node != startNode; node = node.Parent)
				{
					path.Insert(0, grid.GetCellCenter(node.Index));
				}
				return true;
			}
			current.Closed = true;

			int col = grid.GetColumn(current.Index);
			int row = grid.GetRow(current.Index);
			for (int dCol = -1; dCol <= 1; ++dCol)
			{
				for (int dRow = -1; dRow <= 1; ++dRow)
				{
					if ((dCol == 0 && dRow == 0) || grid.IsBlocked(col + dCol, row + dRow))
					{
						continue;
					}
					bool diagonal = dCol != 0 && dRow != 0;
					if (diagonal && (grid.IsBlocked(col + dCol, row) || grid.IsBlocked(col, row + dRow)))
					{
						continue;
					}
					Node next = getNode(nodes, grid.GetCellIndex(col + dCol, row + dRow));
					float cost = current.CostSoFar + (diagonal ? DiagonalCost : 1f);
					if (next.Closed || cost >= next.CostSoFar)
					{
						continue;
					}
					next.CostSoFar = cost;
					next.Parent = current;
					open.Enqueue(next, cost + estimateCost(grid, next.Index, goalIndex));
				}
			}
		}
		return false;
	}

	private Node getNode(Dictionary<int, Node> nodes, int index)
	{
		Node node;
		if (!nodes.TryGetValue(index, out node))
		{
			node = new Node(index);
			nodes.Add(index, node);
		}
		return node;
	}

	/// <summary>
	/// Cost of the shortest walk between two cells on a grid without obstacles, in cells.
	/// </summary>
	private float estimateCost(PathGrid grid, int from, int to)
	{
		int dCol = Mathf.Abs(grid.GetColumn(from) - grid.GetColumn(to));
		int dRow = Mathf.Abs(grid.GetRow(from) - grid.GetRow(to));
		return Mathf.Max(dCol, dRow) + (DiagonalCost - 1f) * Mathf.Min(dCol, dRow);
	}
}
