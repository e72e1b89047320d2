namespace SimpleAI.Planning
{
	/// <summary>
	/// One grid cell as the planner reaches it: the cost of the best walk to it found so far and the
	/// node that walk comes from. A plan makes one node per cell, so nodes compare by reference.
	/// </summary>
	public class Node
	{
		public int Index;
		public float CostSoFar = float.MaxValue;
		public Node Parent;
		public bool Closed;

		public Node(int index)
		{
			Index = index;
		}
	}
}
