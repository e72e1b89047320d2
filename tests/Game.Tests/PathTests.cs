// Test of the path grid and the agents that walk enemies across a map: a target no path reaches is refused.
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PathTests
{
	// Receives the agents' messages, as an enemy's AI component does.
	public class NavigationListener : MonoBehaviour
	{
		public int failed;

		void OnNavigationRequestFailed() { failed++; }
	}

	// A 10 by 10 map of 1-unit cells with its corner at the origin and a wall on the land layer
	// covering column 5 from row 0 to row 8, so only row 9 leads from the west half to the east.
	static PathGridComponent MakeMap()
	{
		Host.Reset();
		GameObject map = new GameObject("Map");
		PathGridComponent grid = map.AddComponent<PathGridComponent>();
		grid.m_numberOfColumns = 10;
		grid.m_numberOfRows = 10;
		grid.m_cellSize = 1f;
		map.AddComponent<PathManagerComponent>();
		AddWall(map, new Vector3(5.5f, 1f, 4.5f), new Vector3(1f, 2f, 9f));
		return grid;
	}

	static void AddWall(GameObject map, Vector3 center, Vector3 size)
	{
		GameObject wall = new GameObject("Wall");
		wall.layer = Constrant.LandLayer;
		wall.transform.parent = map.transform;
		wall.transform.position = center;
		wall.AddComponent<BoxCollider>().size = size;
	}

	static NavigationAgentComponent MakeUnit(Vector3 position)
	{
		GameObject unit = new GameObject("Enemy1");
		unit.transform.position = position;
		unit.AddComponent<NavigationListener>();
		NavigationAgentComponent agent = unit.AddComponent<NavigationAgentComponent>();
		unit.GetComponent<SteeringAgentComponent>().m_maxSpeed = 4f;
		return agent;
	}

	[Fact]
	public void UnreachableTargetIsRefused()
	{
		PathGridComponent grid = MakeMap();
		Assert.False(grid.PathGrid.IsBlocked(5, 9));
		// A door closes row 9 and cuts the map in two; the grid takes it within a second.
		AddWall(grid.gameObject, new Vector3(5.5f, 1f, 9.5f), new Vector3(1f, 2f, 1f));
		Host.Run(1f);
		Assert.True(grid.PathGrid.IsBlocked(5, 9));
		NavigationAgentComponent agent = MakeUnit(new Vector3(2.5f, 0f, 2.5f));
		NavigationListener listener = agent.GetComponent<NavigationListener>();

		Assert.False(agent.MoveToPosition(grid.PathGrid.GetCellCenter(8, 2), 1f));
		Assert.False(agent.MoveToPosition(new Vector3(-0.5f, 0f, 2.5f), 1f));
		Assert.Equal(2, listener.failed);
		Host.Run(1f);
		Assert.Equal(new Vector3(2.5f, 0f, 2.5f), agent.transform.position);
	}
}
