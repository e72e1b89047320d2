/*
 * Builds a width-by-height quad centred on the object at Start, in edit mode too. loadImage, run
 * as a coroutine, later puts an image file from disk on it as its texture. A missing file does
 * nothing; a load error is logged.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UIAdsComponent : MonoBehaviour {

    public float width = 100f;
    public float height = 100f;

    // Use this for initialization
    private void Start() {
        initMesh();
    }

    // Update is called once per frame
    private void Update() {

    }

    public IEnumerator loadImage(string filePath) {
        if (System.IO.File.Exists(filePath)) {
            WWW www = new WWW("file://" + filePath);
            yield return www;
            if (www.error == null) {
                MeshRenderer renderer = GetComponent<MeshRenderer>();
                renderer.material.mainTexture = www.texture;
            } else {
                Debug.LogError("file://" + filePath + " not found!");
            }
        }
    }

    /// <summary>
    /// Uses the same clockwise-from-top-right corner order and UVs as the texture-sized quad, but
    /// sizes it from the width and height fields (100x100 by default) and does not recalculate
    /// normals.
    /// </summary>
    private void initMesh() {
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
        int[] triangles = new int[] { 0, 1, 2, 2, 3, 0 };

        MeshFilter filter = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        filter.mesh = mesh;
    }
}
