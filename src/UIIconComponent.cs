/*
 * Builds a width×height quad centered at the object origin when Start runs, including in edit
 * mode. The whole texture is stretched across it.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UIIconComponent : MonoBehaviour
{
	public float width = 100;
    public float height = 100;

	// Use this for initialization
	void Start()
	{
		initMesh();
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Vertices run top-right, bottom-right, bottom-left, top-left, and the two triangles share the
	/// 0–2 diagonal.
	/// </summary>
	private void initMesh()
	{
		Vector3[] vertices = new Vector3[]{
		  new Vector3(width / 2, height / 2 ,0),
		  new Vector3(width / 2 ,-height / 2 ,0),
		  new Vector3(-width / 2 , -height / 2 ,0),
		  new Vector3(-width / 2, height / 2 ,0)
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
