/*
 * Maps a unit's position, or the cells under its BoxCollider, to path-grid cell indices, and tests
 * whether another object's footprint falls within a square around this one. The flags
 * IsSingleFootPrint and IsCacheCoverRange choose in getCoverNodes between one cell or the collider
 * rectangle, and between reusing or rebuilding the coverNodes list. Subclasses override the
 * attack-point and neighbour queries, which return null or empty lists here. Grid access goes
 * through the SimpleRTSComponent looked up in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleRTS;

public class FootPrintComponent : MonoBehaviour
{
	/// <summary>
	/// Grid cell indices under the object; getCoverNodes returns this list itself, not a copy, so
	/// callers see it change on the next call.
	/// </summary>
	protected List<int> coverNodes = new List<int>();

	protected List<int> attackPoints = new List<int>();
	public  bool IsSingleFootPrint = true;

	//this is ok ,change when the object moving
	public bool IsCacheCoverRange = false;

	//this is ok cache for all atack points
	public  bool IsCacheAttackRange = false;
	
	public Camp camp;

	public int maxAttackPoint = 30;

	public bool m_showBoundingBox = true;
	protected List<Vector3> attackedPoints = new List<Vector3>();
	public float AttackRange;
	protected Transform myTransform = null;
	public SimpleRTSComponent rtsComponent;

	public Camp EnemyCamp
	{
		get{
			switch (camp)
			{
			case Camp.None:
				return Camp.None;
			case Camp.CampA:
				return Camp.CampB;
			case Camp.CampB:
				return Camp.CampA;
			default:
				return Camp.None;
			}
		}
	}
	/// <summary>
	/// Runs before any Start, so subclass Start methods can already use myTransform and
	/// rtsComponent.
	/// </summary>
	void Awake()
	{
		myTransform = transform;
		rtsComponent = FindObjectOfType(typeof(SimpleRTSComponent)) as SimpleRTSComponent;
	}

	public void init(Camp theCamp)
	{
		rtsComponent = FindObjectOfType(typeof(SimpleRTSComponent)) as SimpleRTSComponent;
		camp = theCamp;
	}

	/// <summary>
	/// When false, getCoverNodes returns null, and isFootPrintInAttackRange then reports the object
	/// as out of range.
	/// </summary>
	[HideInInspector]
	public bool isEffect = true;
	public virtual List<int> getCoverNodes()
	{
		if (!isEffect )
		{
			return null;
		}
		// Cached mode fills coverNodes once and reuses it while non-empty; uncached mode clears
		// and rebuilds it on every call, so a moving object reports its current cell.
		if (IsCacheCoverRange)
		{
			//if cache the node return it
			if (coverNodes.Count > 0)
			{
				return coverNodes;
			}
			else if (IsSingleFootPrint)
			{
				//if the object stands still and is a single foot print cache its nodes calculation
				int index = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
				coverNodes.Add(index);
				return coverNodes;
			}
			else
			{
				loadCoverNodes();
				return coverNodes;
			}
		}
		else
		{
			if (IsSingleFootPrint)
			{
				//if the object do not cache the nodes , but it has only one footPrint,cache it until getCoverNodes() invoked next time
				coverNodes.Clear();
				int index = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
				coverNodes.Add(index);
				return coverNodes;
			}
			else
			{
				coverNodes.Clear();
				loadCoverNodes();
				return coverNodes;
			}
		}
	}

	public List<int> getAttackNodes(float attackRadius)
	{
		return attackPoints;
	}
	/// <summary>
	/// Corners are taken as position plus and minus half the scaled collider size, without reading
	/// the collider's center offset or rotation, and every cell between their columns and rows,
	/// inclusive, is appended. Nothing is cleared here, so callers that rebuild must clear first.
	/// </summary>
	protected void loadCoverNodes()
	{	
		BoxCollider bc = GetComponent<BoxCollider>();
		Vector3 scale = myTransform.localScale;
		if (bc != null)
		{
			Vector3 temp = myTransform.position + new Vector3(bc.size.x * scale.x / 2, 0, bc.size.z * scale.z / 2);
			int index = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(temp);
			int currentColumn = rtsComponent.getGridComponent().PathGrid.GetColumn(index);
			int currentRow = rtsComponent.getGridComponent().PathGrid.GetRow(index);
			
			Vector3 temp2 = myTransform.position - new Vector3(bc.size.x * scale.x / 2, 0, bc.size.z * scale.z / 2);
			int index2 = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(temp2);
			int currentColumn2 = rtsComponent.getGridComponent().PathGrid.GetColumn(index2);
			int currentRow2 = rtsComponent.getGridComponent().PathGrid.GetRow(index2);
			
			for(int i = currentColumn2 ; i <= currentColumn ; i++)
			{
				for(int j = currentRow2; j <= currentRow ; j++)
				{
					int theIndex = rtsComponent.getGridComponent().PathGrid.GetCellIndex(i,j);
					coverNodes.Add(theIndex);

				}
			}
			
		}
	}

	public virtual List<Vector3> getAttackAblePoints()
	{
		return null;
	}

	public virtual List<GameObject> getEnemyInRange(float halfWidth)
	{	
		return new List<GameObject>();
	}

	public virtual List<GameObject> getTeammateInRange(float halfWidth)
	{
		return new List<GameObject>();
	}

	public bool isFootPrintInAttackRange(GameObject p, float step)
	{
		
		int num = rtsComponent.getGridComponent().PathGrid.GetPathNodeIndex(myTransform.position);
		// Snaps this object to its cell centre and builds a square of half-size step on the XZ
		// plane; the target is in range when any of its cover cell centres lies inside, edges
		// included. Example: centre (5,0,5), step 2 gives x and z from 3 to 7, so a cell centre at
		// (7,0,4) is in range. p must carry a FootPrintComponent, and this call may rebuild p's
		// cover list.
		Vector3 mCurrentVector =  rtsComponent.getGridComponent().PathGrid.GetCellCenter(num);
		
		Vector3 maxVector = mCurrentVector + new Vector3(step, 0, step);
		Vector3 minVector = mCurrentVector - new Vector3(step, 0, step);
		FootPrintComponent mf = p.GetComponent<FootPrintComponent>();
		
		List<int> attackedNodes = mf.getCoverNodes();
		if (attackedNodes == null)
		{
			return false;
		}
		
		foreach (int attackedNode in attackedNodes)
		{	
			Vector3 temp = rtsComponent.getGridComponent().PathGrid.GetCellCenter(attackedNode);
			
			if (temp.x >= minVector.x && temp.x <= maxVector.x && temp.z >= minVector.z && temp.z <= maxVector.z)
			{
				
				return true;
				
			}
		}
		return false;
	}
	public virtual bool canAttack()
	{	
		return this.GetComponent<MilitaryObject>().isAttackAble;
	}

	/// <param name="a">正方形一个顶点</param> 

	/// <param name="b">正方形一个顶点</param> 

	/// <param name="c">正方形一个顶点</param> 

	/// <param name="d">正方形一个顶点</param> 

	/// <param name="p">指定的点</param> 
	public bool pInQuadrangle(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 p)
	{
		// The four triangles from p to each edge add up to the quad's area only when p is inside.
		// Example: unit square with p (0.5,0.5) gives 4 x 0.25 = 1 against 0.5 + 0.5 = 1, inside;
		// p (2,0.5) gives 2 against 1, outside. Vertices must go around the boundary in order for
		// the abc + cda split.
		float area_a = triangleArea(a, b, p) + triangleArea(b, c, p)
			+ triangleArea(c, d, p) + triangleArea(d, a, p);
		float area_b = (triangleArea(a, b, c) + triangleArea(c, d, a));
		return (Mathf.Abs(area_a - area_b) < 0.1f);
	}

	private float triangleArea(Vector3 a, Vector3 b, Vector3 c)
	{
		// Shoelace formula on the x and y components; z is not read.
		float area = Mathf.Abs((a.x * b.y + b.x * c.y + c.x * a.y - b.x * a.y - c.x * b.y - a.x * c.y) / 2);
		return area;
	}
}
