using UnityEngine;

namespace SimpleAI
{
	/// <summary>
	/// Path utilities
	/// </summary>
	public static class PathUtils
	{
		/// <summary>
		/// Test whether or not the vertices are the same within a certian margin of error
		/// </summary>
		public static bool AreVertsTheSame(Vector3 v1, Vector3 v2)
		{
			// Squared-distance threshold of about 1e-6, so points closer than roughly 0.001 units
			// count as equal.
			return (v1-v2).sqrMagnitude < 1.0000001e-06f;
		}

		/// <summary>
		/// Calculates the angle between two directions.  This math ignores the Y axis altogether
		/// </summary>
		/// <param name="dir1">source direction</param>
		/// <param name="dir2">name destination direction</param>
		/// <returns>Clockwise angle in radians</returns>
		public static float CalcClockwiseAngle(Vector3 dir1, Vector3 dir2)
		{
			dir1.y = 0;
			dir2.y = 0;
			dir1.Normalize();
			dir2.Normalize();

			// With dir1 = forward this yields (-1,0,0), so cross > 0 means dir2 is to the left;
			// dir2 = right then gives π/2 and left gives 3π/2.
			Vector3 right = Vector3.Cross(dir1, Vector3.up);
			right.Normalize();

			float cross = Vector3.Dot(dir2, right);

			float angle = 0;
			float dot = Vector3.Dot(dir1, dir2);
			if (cross > 0)
				angle = 2 * Mathf.PI - Mathf.Acos(dot);
			else
				angle = Mathf.Acos(dot);
			return angle;
		}
	}
}
