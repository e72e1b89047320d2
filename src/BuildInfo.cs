using System.Globalization;
using UnityEngine;

/// <summary>
/// Building stats with built-in defaults (radius 6, blood 100, force 6, period 1, count 3) that
/// survive whenever a setter receives null.
/// </summary>
public class BuildInfo
{
	public float b_attackradius = 6;
	public int b_maxblood = 100;
	public int b_force = 6;
	public float b_period = 1;
	public int b_attackcount = 3;
	
	public BuildInfo()
	{}
	/// <summary>
	/// An empty string is not skipped and makes float.Parse throw; the float text is read in the
	/// invariant culture.
	/// </summary>
	public string attackradius { get { return b_attackradius.ToString();} set { if(value != null){b_attackradius = float.Parse(value, CultureInfo.InvariantCulture);}} }
	public string maxblood { get { return b_maxblood.ToString();} set { if(value != null){b_maxblood = int.Parse(value);}} }
	public string force { get { return b_force.ToString();} set { if(value != null){b_force = int.Parse(value);}} }
	public string period { get { return b_period.ToString();} set { if(value != null){b_period = float.Parse(value, CultureInfo.InvariantCulture);}} }
	public string attackcount { get { return b_attackcount.ToString();} set { if(value != null){b_attackcount = int.Parse(value);}} }
}
