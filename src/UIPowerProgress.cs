/*
 * Draws a segmented power bar whose length follows progress, from 0 to 1. The mesh is rebuilt
 * inside the MeshFilter's existing shared mesh whenever init is called or Value is set. The bar
 * has PowerCount segments. The first PowerCount−1 segments sample the texture from U 0 up to
 * (PowerCount−1)/MaxPowerCount, and the last segment samples the final MaxPowerCount column. When
 * minusing is on, a lower Value is approached in fixed steps instead of jumping.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UIPowerProgress : MonoBehaviour
{
    /// <summary>
    /// When true, each set with a lower value lowers progress by only 0.2/PowerCount, which is 0.02
    /// for PowerCount 10, whatever the target.
    /// </summary>
    public bool minusing = false;
    public int PowerCount = 10;

    float leftPercent = 0;
    float rightPercent = 0;
    public float progress = 0.5f;
    /// <summary>
    /// Size of one segment in mesh units.
    /// </summary>
    float PowerLength = 32;
    float PowerHeight = 16;

    /// <summary>
    /// Number of columns the texture's U range is divided into.
    /// </summary>
    int MaxPowerCount = 20;
    Material material = null;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// PowerCount must not be zero, because updateUV divides by it.
    /// </summary>
    public void init(int ThePowerCount)
    {
        PowerCount = ThePowerCount;
        updateUV();
    }

    public float Value
    {
        set
        {
            if(minusing && value < progress)
            {
                progress  -= 0.2f/PowerCount;
            }else
            {
                progress = value;
            }

            updateUV();
        }

        get
        {
            return progress;
        }
    }

    private void updateUV()
    {
        // rightPercent is the last segment's share of the bar. With PowerCount 10 it is 0.1,
        // leftPercent is 0.9, and leftMaxLength is 9×32 = 288.
        rightPercent = 1.0f / PowerCount;
        leftPercent = 1.0f - rightPercent;

        float leftMaxLength = (PowerCount - 1) * PowerLength;
        // Past leftPercent, the left part is full and the last segment grows. With progress 0.95,
        // (0.95−0.9)/0.1 = 0.5, so the last quad is 16 wide and ends at 304, with U running from
        // 19/20 = 0.95 to 19.5/20 = 0.975. Vertices 2–3 and 4–5 sit at the same place with
        // different UVs, so the middle quad has zero width and the texture jumps to the last
        // column.
        if (progress > leftPercent)
        {
            
            Vector3[] vertices = new Vector3[]{
                                                    new Vector3(0,-PowerHeight/ 2,0),
                                                    new Vector3(0,PowerHeight/ 2,0),
                                                    new Vector3(leftMaxLength ,-PowerHeight/ 2,0),
                                                    new Vector3(leftMaxLength ,PowerHeight/ 2,0),
                                                    new Vector3(leftMaxLength ,-PowerHeight/ 2,0),
                                                    new Vector3(leftMaxLength ,PowerHeight/ 2,0),
                                                    new Vector3(leftMaxLength + PowerLength*(progress-leftPercent)/rightPercent,-PowerHeight/ 2,0),
                                                    new Vector3(leftMaxLength + PowerLength*(progress-leftPercent)/rightPercent,PowerHeight/ 2,0)
                                                   };

            Vector2[] uvs = new Vector2[]{
                                                new Vector2(0,0),
                                                new Vector2(0,1),
                                                new Vector2((PowerCount-1)*1.0f/ MaxPowerCount,0),
                                                new Vector2((PowerCount-1)* 1.0f /MaxPowerCount ,1),
                                                new Vector2(1.0f*(MaxPowerCount-1)/ MaxPowerCount,0),
                                                new Vector2(1.0f*(MaxPowerCount-1)/ MaxPowerCount,1),
                                                new Vector2((MaxPowerCount - 1 + (progress-leftPercent)/rightPercent)/ MaxPowerCount,0),
                                                new Vector2((MaxPowerCount - 1 + (progress-leftPercent)/rightPercent)/ MaxPowerCount,1)
                                                };

            int[] triangles = new int[]{
                                                0,1,3,
                                                3,2,0,
                                                2,3,5,
                                                5,4,2,
                                                4,5,7,
                                                7,6,4
                                                };

            MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
            // Cleared first because the vertex count switches between 8 and 4, and the old
            // triangles would otherwise index missing vertices. The shared mesh is edited in
            // place, so a mesh must already be assigned, and anything else using that mesh changes
            // too.
            meshFilter.sharedMesh.Clear();
            meshFilter.sharedMesh.vertices = vertices;
            meshFilter.sharedMesh.uv = uvs;
            meshFilter.sharedMesh.triangles = triangles;

        }else
        {
            // Only the left part shows, scaled by progress/leftPercent. With progress 0.45 and
            // PowerCount 10, that is 0.5, giving a length of 144 and an end U of 9/20×0.5 = 0.225.
            Vector3[] vertices = new Vector3[]{
                                                    new Vector3(0,-PowerHeight/ 2,0),
                                                    new Vector3(0,PowerHeight/ 2,0),
                                                    new Vector3((progress/leftPercent) * leftMaxLength ,-PowerHeight/ 2,0),
                                                    new Vector3((progress/leftPercent) * leftMaxLength ,PowerHeight/ 2,0)
                                                  };

            Vector2[] uvs = new Vector2[]{
                                                    new Vector2(0,0),
                                                    new Vector2(0,1),
                                                    new Vector2((PowerCount-1)*1.0f/ MaxPowerCount*progress/leftPercent,0),
                                                    new Vector2((PowerCount-1)*1.0f/ MaxPowerCount*progress/leftPercent,1)
                                                  };

            int[] triangles = new int[]{
                                                    0,1,3,
                                                    3,2,0
                                                    };

            MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
            meshFilter.sharedMesh.Clear();
            meshFilter.sharedMesh.vertices = vertices;
            meshFilter.sharedMesh.uv = uvs;
            meshFilter.sharedMesh.triangles = triangles;
        }
    }

}
