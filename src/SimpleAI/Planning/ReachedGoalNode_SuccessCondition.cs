namespace SimpleAI.Planning
{
	/// <summary>
	/// Success condition that satisfies any path that passes through Goal Node
	/// </summary>
	public class ReachedGoalNode_SuccessCondition : SuccessCondition
	{
		private Node m_goalNode;

		public ReachedGoalNode_SuccessCondition()
		{
		}

		/// <summary>
		/// Awake must be called with the goal before Evaluate; until then the goal is null.
		/// </summary>
		public void Awake(Node goalNode)
		{
			m_goalNode = goalNode;
		}
		
		public override bool Evaluate(Node currentNode)
		{
			if (m_goalNode == currentNode)
				return true;
			return false;
		}
	}
}
