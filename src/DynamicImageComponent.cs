/*
 * Builds a single quad centred on the object and sized in units to the texture's pixel dimensions,
 * then shows the texture on it. A null texture leaves the object untouched.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class DynamicImageComponent : MonoBehaviour {

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }



    public void init(Texture2D texture) {

        if (texture == null) {
            return;
        }

        float width = texture.width;
        float height = texture.height;

        // Corners go clockwise from top-right. A 256x128 texture gives x within ±128 and y within
        // ±64.
        Vector3[] vertices = new Vector3[4] {
			new Vector3(width/2f, height/2f, 0f),
			new Vector3(width/2f, -height/2f, 0f),
			new Vector3(-width/2f, -height/2f, 0f),
			new Vector3(-width/2f, height/2f, 0f)
		};
        Vector2[] uv = new Vector2[4] {
			new Vector2(1f, 1f),
			new Vector2(1f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 1f)
		};
        // Two triangles, 0-1-2 and 2-3-0, cover the quad, and the UVs map each corner to the
        // matching texture corner.
        int[] triangles = new int[] { 0, 1, 2, 2, 3, 0 };

        MeshFilter filter = gameObject.GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        filter.mesh = mesh;
        // Normals are computed after the triangles are assigned, because the calculation depends
        // on them.
        mesh.RecalculateNormals();

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        renderer.material.mainTexture = texture;
    }



}
