/*
 * Builds a centered square quad, width units on a side, when Start runs, also in edit mode. Value
 * reads and writes the "_Progress" float on the renderer's shared material, so the shader does the
 * drawing of the progress. Because the material is shared, every renderer using it shows the same
 * value.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UICircleProgress : MonoBehaviour
{
    Material material = null;

    public float Value
    {
        set
        {
            this.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Progress", value);
        }
        get
        {
            return this.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_Progress");
        }
    }

    public float width = 100;
    void Start()
    {
        initMesh();
    }

    void Update()
    {

    }

  
    private void initMesh()
    {
        // The corners run top-right, bottom-right, bottom-left, top-left, so width 100 gives ±50
        // on each axis. The UVs map the full texture onto the quad, and the two triangles share
        // the 0–2 diagonal.
        Vector3[] vertices = new Vector3[]{
          new Vector3(width/2, width/2 ,0),
          new Vector3(width/2 ,-width/2 ,0),
          new Vector3(-width/2 , -width/2 ,0),
          new Vector3(-width/2, width/2 ,0)
        };

        Vector2[] uvs = new Vector2[]{
          new Vector2(1,1),
          new Vector2(1,0),
          new Vector2(0,0),
          new Vector2(0,1)
        };

        int[] triangles = new int[]{
          0,1,2,
          2,3,0
        };


        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        meshFilter.mesh = mesh;
    }
}
