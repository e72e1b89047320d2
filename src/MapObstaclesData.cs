/// <summary>
/// Holds two int arrays, fix and dynamic, exposed through plain get and set properties with no
/// checks.
/// </summary>
public class MapObstaclesData {
    private int [] map_fix;
    private int [] map_dynamic;

    public int[] fix 
    {
        get { return map_fix; }
        set { map_fix = value; }
    }

    public int[] dynamic
    {
        get { return map_dynamic; }
        set { map_dynamic = value; }
    }
}
