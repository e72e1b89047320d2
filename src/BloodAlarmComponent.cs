/*
 * Draws a full-screen quad whose shader "_alpha" pulses up and down for the low-health warning
 * effect. Start builds the mesh and caches the shared material, Update bounces alpha, and Value
 * reads or writes the same property directly.
 */
using UnityEngine;

//注：只作为残血危险显示效果的组件

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class BloodAlarmComponent : MonoBehaviour {

	private Material myMaterial;
	private float step = 4.0f;
	private float alpha = 1.0f;
	private int direction = 1;
	
	void Start () {
		initMesh();
		// sharedMaterial is used, so the pulse affects every renderer that shares this material.
		myMaterial = this.GetComponent<MeshRenderer>().sharedMaterial;
	}
	
	void Update () {
		if(alpha >= 1.0f){
			direction = -1;
		}else if(alpha <= 0.0f){
			direction = 1;
		}
		// At step 4 alpha sweeps 0 to 1 in about 0.25 s. Direction flips only after crossing a
		// bound, so alpha can overshoot slightly for one frame.
		alpha += Time.deltaTime*direction*step;
		myMaterial.SetFloat("_alpha", alpha);
	}
	
	public float Value{
		set{
			// Update rewrites "_alpha" every frame, so a value set here lasts one frame.
			GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_alpha",value);
		}
		
		get{
			return GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_alpha");
		}
	}
	
	private void initMesh () {
		Vector3[] verts = new Vector3[] {
			new Vector3(Constrant.SCREEN_WIDTH/2, Constrant.SCREEN_HEIGHT/2, 0),
			new Vector3(Constrant.SCREEN_WIDTH/2, -Constrant.SCREEN_HEIGHT/2, 0),
			new Vector3(-Constrant.SCREEN_WIDTH/2, -Constrant.SCREEN_HEIGHT/2, 0),
			new Vector3(-Constrant.SCREEN_WIDTH/2, Constrant.SCREEN_HEIGHT/2, 0)
		};
		
		Vector2[] uvs = new Vector2[] {
			new Vector2(1, 1),
			new Vector2(1, 0),
			new Vector2(0, 0),
			new Vector2(0, 1)
		};
		
		int[] indices = new int[] {0, 1, 2, 2, 3, 0};
		
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		mesh.vertices = verts;
		mesh.uv = uvs;
		mesh.triangles = indices;
		filter.mesh = mesh;
	}
}
