namespace SimpleAI.Planning
{
	/// <summary>
	/// UTNode that represenents success condition.
	/// </summary>
	public abstract class SuccessCondition
	{
		/// <summary>
		/// Evaluates success by examining the state of the expanded node
		/// </summary>
		/// <param name="currentNode">Currently expanded node</param>
		public abstract bool Evaluate(Node currentNode);
		
	}
}
