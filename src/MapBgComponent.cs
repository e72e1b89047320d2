/*
 * Builds a flat quad of width × length centred on the origin in the XY plane and assigns it to the
 * MeshFilter in `Start`. It also runs in the editor because of ExecuteInEditMode. `points` holds
 * the slots that `ArtViewComponent` parents map items to, by index.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof (MeshFilter)), RequireComponent (typeof (MeshRenderer))]
public class MapBgComponent : MonoBehaviour {

  public float width;
  public float length;

	public Transform[] points;

	// Use this for initialization
	void Start () {
		initMesh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void initMesh () {
	
		Vector3[] newVertices = { 
			new Vector3(0.5f*width, 0.5f*length, 0), 
			new Vector3(0.5f*width, -0.5f*length, 0), 
			new Vector3(-0.5f*width, -0.5f*length, 0), 
			new Vector3(-0.5f*width, 0.5f*length, 0)
		};
		
		// Vector2 is (x, y)
		Vector2[] newUV = { 
			new Vector2(1, 1), 
			new Vector2(1, 0), 
			new Vector2(0, 0), 
			new Vector2(0, 1) 
		};
		
		// Two triangles, 0-1-2 and 2-3-0, cover corners top-right, bottom-right, bottom-left and
		// top-left; the matching UV corners spread the texture once over the quad.
		int[] newTriangles = { 0, 1, 2, 2, 3, 0 };
		
		/*** Build a new mesh ***/
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		Mesh msh = new Mesh();
		msh.vertices = newVertices;
		msh.uv = newUV;
		msh.triangles = newTriangles;
		filter.mesh = msh;

	}

}
