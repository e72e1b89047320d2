/*
 * Builds a width×height quad centered on the object in Awake, so the mesh exists before any Start
 * runs. The whole texture is mapped across it.
 */
using UnityEngine;

public class UICommonImageComponent : MonoBehaviour
{
    public float width;
    public float height;
    void Awake()
    {
        initMesh();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Corner order and UVs match the other quad builders. Normals are recalculated so lit
    /// materials shade the quad.
    /// </summary>
    private void initMesh()
    {
        Vector3[] vertices = new Vector3[]{
          new Vector3(width/2, height/2 ,0),
          new Vector3(width/2 ,-height/2 ,0),
          new Vector3(-width/2 , -height/2 ,0),
          new Vector3(-width/2, height/2 ,0)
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
        mesh.RecalculateNormals();
        meshFilter.mesh = mesh;
    }
}
