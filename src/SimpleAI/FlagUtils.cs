namespace SimpleAI
{
	/// <summary>
	/// Flag utilities.  Used with bitwise operations only
	/// </summary>
	public static class FlagUtils
	{
		/// <summary>
		/// True when any bit of flag is set in flags, not only when all of them are.
		/// </summary>
		public static bool TestFlag(int flags, int flag)
		{
			return ((flags & flag) != 0);
		}

		/// <summary>
		/// The |= changes only the local copy; callers must use the returned value.
		/// </summary>
		public static int SetFlag(int flags, int flag)
		{
			return flags |= flag;
		}

		public static int ClearFlag(int flags, int flag)
		{
			return flags & ~flag;
		}
	}
}
