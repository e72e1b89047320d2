/*
 * Plays a sprite-sheet animation on an iconwidth×iconheight quad. Every 0.05 s it moves to the
 * next frame by setting the texture offset and scale on the shared material. The object destroys
 * itself once the frame index passes tileNum.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UIEffectComponent : MonoBehaviour
{
	//图片中列数
	public int rowNum;
	//图片中行数
	public int lineNum;
	public int tileNum = 6;
	public float iconwidth;
	public float iconheight;

	public float texWidth;
	public float texHeight;

	/// <summary>
	/// Current frame, counting from 0.
	/// </summary>
	private int achievementIndex;
	private float uWidth;
	private float vHeight;

	/// <summary>
	/// Starts at 0, so the first frame is applied on the first Update.
	/// </summary>
	private float loadTime;

	// Use this for initialization
	void Start()
	{
		initMesh();
		// One frame's size in UV units; a 64-pixel icon on a 256-pixel texture gives 0.25.
		uWidth = iconwidth / texWidth;
		vHeight = iconheight / texHeight;
	}

	// Update is called once per frame
	void Update()
	{
		loadTime -= Time.deltaTime;
		if (loadTime <= 0)
		{
			AnimationTexture();
			loadTime = 0.05f;
		}
	}

	void AnimationTexture()
	{
		// Frames 0 through tileNum are shown, which is tileNum+1 frames in all. Destroy takes
		// effect at the end of the frame, so the rest of this call still runs.
		if (achievementIndex > tileNum)
		{
			Object.Destroy(this.gameObject);
			achievementIndex = 0;
		}
		// The row comes from dividing by rowNum, which holds the column count. With rowNum 4 and
		// index 5, the frame is at row 1, column 1, and with a frame size of 0.25 the offset is
		// (0.25, 1 − 2×0.25 = 0.5). Rows count down from the top because V starts at the bottom.
		int lineIndex = achievementIndex / rowNum;
		int rowIndex = achievementIndex % rowNum;

		//(uWidth,vHeight)表示某行某列大小 左下角点位置(rowIndex * uWidth, 1 - (lineIndex + 1) * vHeight) rowIndex代表第几个，也就是技术有多少个行和多少个列
		float offsetX = rowIndex * uWidth;
		float offsety = 1 - (lineIndex + 1) * vHeight;

		Vector2 scaleSize = new Vector2(uWidth, vHeight);
		// The shared material is changed, so other objects using it animate too.
		this.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offsetX, offsety));
		this.renderer.sharedMaterial.SetTextureScale("_MainTex", scaleSize);
		achievementIndex++;
	}

	private void initMesh()
	{
		Vector3[] vertices = new Vector3[]
		{
			new Vector3(iconwidth / 2, iconheight / 2 ,0),
			new Vector3(iconwidth / 2 ,-iconheight / 2 ,0),
			new Vector3(-iconwidth / 2 , -iconheight / 2 ,0),
			new Vector3(-iconwidth / 2, iconheight / 2 ,0)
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
	}
}
