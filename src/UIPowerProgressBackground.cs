/*
 * Builds the bar's background as a row of powerCount quads, each PerPowerLength wide, when init is
 * called. The result is written into the MeshFilter's existing shared mesh. The first segment
 * samples U 0–0.25, the last 0.75–1, and each middle segment 0.25–0.5.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UIPowerProgressBackground : MonoBehaviour
{
    public int powerCount = 20;
    float PerPowerLength = 32;
    float PerPowerHeight = 16;
    Material material = null;

    void Start()
    {

    }

    void Update()
    {

    }

    public void init(int count)
    {
        powerCount = count;
        createMesh();
    }

    private void createMesh()
    {
        // Each segment uses 4 vertices and 6 indices; powerCount 20 gives 80 vertices, 120 indices
        // and a length of 640.
        Vector3[] vertices = new Vector3[powerCount * 4];
        Vector2[] uvs = new Vector2[powerCount * 4];
        int[] triangles = new int[powerCount * 6];
        for (int i = 0; i < powerCount; i++)
        {
            vertices[i * 4] = new Vector3(PerPowerLength * i,-PerPowerHeight/ 2,0);
            vertices[i * 4 + 1] = new Vector3(PerPowerLength* i,PerPowerHeight/ 2,0);
            vertices[i * 4 + 2] = new Vector3(PerPowerLength * (i+1) ,-PerPowerHeight / 2, 0);
            vertices[i * 4 + 3] = new Vector3(PerPowerLength * (i+1), PerPowerHeight / 2, 0);

            // i == 0 is tested first, so with powerCount 1 the single segment gets the
            // first-segment UVs.
            if(i == 0)
            {
                uvs[i * 4] = new Vector2(0, 0);
                uvs[i * 4 + 1] = new Vector2(0, 1);
                uvs[i * 4 + 2] = new Vector2(0.25f, 0);
                uvs[i * 4 + 3] = new Vector2(0.25f, 1);
            }else if (i == (powerCount -1))
            {
                uvs[i * 4] = new Vector2(0.75f, 0);
                uvs[i * 4 + 1] = new Vector2(0.75f, 1);
                uvs[i * 4 + 2] = new Vector2(1f, 0);
                uvs[i * 4 + 3] = new Vector2(1f, 1);
            }else
            {
                uvs[i * 4] = new Vector2(0.25f, 0);
                uvs[i * 4 + 1] = new Vector2(0.25f, 1);
                uvs[i * 4 + 2] = new Vector2(0.5f, 0);
                uvs[i * 4 + 3] = new Vector2(0.5f, 1);
            }
        }

        for (int i = 0; i < powerCount; i++)
        {
            // Each quad uses the triangles (0,1,3) and (3,2,0), the same winding as
            // UIPowerProgress.
            triangles[i * 6] = i * 4;
            triangles[i * 6 + 1] = i * 4 + 1;
            triangles[i * 6 + 2] = i * 4 + 3;
            triangles[i * 6 + 3] = i * 4 + 3;
            triangles[i * 6 + 4] = i * 4 + 2;
            triangles[i * 6 + 5] = i * 4 + 0;
        }
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        // Cleared before assigning so a change in segment count does not leave triangles pointing
        // at old vertices. This edits the shared mesh, which must already exist.
        meshFilter.sharedMesh.Clear();
        meshFilter.sharedMesh.vertices = vertices;
        meshFilter.sharedMesh.uv = uvs;
        meshFilter.sharedMesh.triangles = triangles;
    }
}
