/*
 * Builds a quad the size of the screen, taken from Constrant, in Start and caches the renderer's
 * shared material. loadStoryBg swaps the main texture from Resources, and setAlpha sets the
 * "_alpha" float. Both use the cached material, so they need Start to have run first.
 */
using UnityEngine;

public class UIStoryBgComponent : MonoBehaviour
{
    float width = 0;
    float height = 0;

    Material material = null;

    void Start()
    {
       width = Constrant.SCREEN_WIDTH;
       height = Constrant.SCREEN_HEIGHT;
       initMesh();
    }

    void Update()
    {

    }

    private void initMesh()
    {
        Vector3[] vertices = new Vector3[]
         {
          new Vector3(width/2, height/2 ,0),
          new Vector3(width/2 ,-height/2 ,0),
          new Vector3(-width/2 , -height/2 ,0),
          new Vector3(-width/2, height/2 ,0)
         };

        Vector2[] uvs = new Vector2[]
         {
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
        // The cached material is shared, so texture and alpha changes affect everything that uses
        // it.
        material = gameObject.GetComponent<MeshRenderer>().sharedMaterial;
    }

    public void loadStoryBg(string storyname)
    {
        // Loads from the "UI/Story/Textures/" folder by name; the as cast gives null if the asset
        // is not a Texture2D.
        Texture2D texture = Resources.Load("UI/Story/Textures/" + storyname) as Texture2D;
        material.mainTexture = texture;
    }

    public void setAlpha(float alpha)
    {
        material.SetFloat("_alpha", alpha);
    }
}
