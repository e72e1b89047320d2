/*
 * Draws a square skill button quad with a countdown label. Active/inactive shading is set through
 * the "_State" float on the shared material: 0 for active, 1 for inactive. Start clears the label,
 * applies the current active flag and builds the mesh. Because the material is shared, buttons
 * using it also share the shading state.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UISkillButtonComponent : MonoBehaviour
{
    public float width = 100;
    /// <summary>
    /// Default is true; Start pushes it to the material.
    /// </summary>
    bool isActive = true;

    public TitleTextComponent coundDownText;

    public Texture2D activeTexture;
    public Texture2D inactiveTexture;
    Material material = null;

    int countdown = 0;
    /// <summary>
    /// Write-only. Values of 0 or less blank the label; any other value is shown as its number, so
    /// 3 shows "3".
    /// </summary>
    public int CountDown
    {
        set
        {
            countdown = value;
            if (countdown <= 0)
            {
                LanguagePackageComponent.getLanguageComponent().setText(coundDownText, string.Empty);
            }
            else
            {
                LanguagePackageComponent.getLanguageComponent().setText(coundDownText, value.ToString());
            }
        }
    }

    public bool Active
    {
        set
        {
            isActive = value;
            if (isActive)
            {
                GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_State", 0);
            }
            else
            {
                GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_State", 1);
            }
        }
    }

    void Start()
    {
        LanguagePackageComponent.getLanguageComponent().setText(coundDownText, string.Empty);
        // Re-applies the stored flag so the material matches it from the start.
        Active = isActive;
        initMesh();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void initMesh()
    {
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
        // Called after the mesh is assigned, and still applies because the filter holds this same
        // mesh object.
        mesh.RecalculateNormals();
    }
}
