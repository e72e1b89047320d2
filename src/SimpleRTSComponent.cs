/*
 * Builds per-cell lookups of which scene objects cover which cells of the attached path grid, and
 * answers queries against them. RasterizeFix gathers BuildFootPrintComponent covers into one
 * dictionary only when it is called, while Update reruns RasterizeDynamic for
 * RoleFootPrintComponent covers every RasterizePeriod seconds into a second dictionary. Both
 * dictionaries map a cell index to a SimpleNode that collects every object listing that index. The
 * cell and range queries merge both dictionaries for one camp, so their results reflect the last
 * scans rather than live positions, and most of them rely on Awake having cached the grid
 * component.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleRTS;

/// <summary>
/// RequireComponent makes Unity add a PathGridComponent to the same GameObject, so the GetComponent
/// calls below find one.
/// </summary>
[RequireComponent(typeof(PathGridComponent))]
public class SimpleRTSComponent : MonoBehaviour
{
    private PathGridComponent pathGridCompontent;

    //存储固定物体方格载体信息
    private Dictionary<int, SimpleNode> fixCoverInfo = new Dictionary<int, SimpleNode>();
    //存储动态物体方格载体信息
    private Dictionary<int, SimpleNode> dynamicCoverInfo = new Dictionary<int, SimpleNode>();
    
    //动态生成方格更新时间
    private float rasterizeLeftTime;

    #region 编辑器参数设置
    //是否绘制阵营覆盖颜色
    public bool m_CoverColorShow = true;
    //阵营A 方格颜色
    public Color m_CoverColorA = Color.blue;
    //阵营B 方格颜色
    public Color m_CoverColorB = Color.red;

    //是否绘制区域颜色
    public bool m_RangeColorShow = true;
    //阵营A 范围颜色
    public Color m_RangeColorA = Color.green;
    //阵营B 范围颜色
    public Color m_RangeColorB = Color.yellow;

    //重新转化为方格的周期
    public float RasterizePeriod = 0.5f;

    #endregion

    /// <summary>
    /// 获得方格组件
    /// </summary>
    public PathGridComponent getGridComponent()
    {
        // Fetches the grid lazily so that callers running before Awake still get it; after Awake
        // the cached reference is returned.
        if (pathGridCompontent == null)
        {
            pathGridCompontent = GetComponent<PathGridComponent>();
        }
        return pathGridCompontent;
    }

    void Awake()
    {
        pathGridCompontent = GetComponent<PathGridComponent>();
    }

	// Use this for initialization
    void Start()
    {
        // Starting at a full period means the first automatic dynamic scan runs after
        // RasterizePeriod seconds; until then dynamic lookups find nothing unless Rasterize is
        // called.
        rasterizeLeftTime = RasterizePeriod;
    }

    // Update is called once per frame
    void Update()
    {
        rasterizeLeftTime -= Time.deltaTime;
        if (rasterizeLeftTime <= 0)
        {
            RasterizeDynamic();
            // Resetting the countdown instead of adding the period drops any overshoot: with a
            // period of 0.5 and a frame that leaves -0.02, the next scan comes 0.5 s later, not
            // 0.48 s.
            rasterizeLeftTime = RasterizePeriod;
        }
    }

    void LateUpdate()
    {

    }

    /// <summary>
    /// 场景对象的映射
    /// </summary>
    public void Rasterize()
    {
        //固定场景物体的扫描
        RasterizeFix();
        //动态对象的扫描
        RasterizeDynamic();
    }
    /// <summary>
    /// 固定物体扫描
    /// </summary>
    public void RasterizeFix()
    {
        // The dictionary is cleared first so that buildings removed since the last scan disappear;
        // if no building is found, the method returns with the dictionary left empty.
        fixCoverInfo.Clear();

        //场景中查找所有的building物体
        BuildFootPrintComponent[] buildFootPrints = FindObjectsOfType(typeof(BuildFootPrintComponent)) as BuildFootPrintComponent[];
        if (buildFootPrints == null || buildFootPrints.Length == 0) { Debug.LogError("No Build Found"); return; }

        //扫描building覆盖的方格
        foreach (BuildFootPrintComponent build in buildFootPrints)
        {
            List<int> nodes = build.getCoverNodes();
            if (nodes == null) continue;
            foreach (int index in nodes)
            {

                // A building covering several cells is added to the node of each of those cells,
                // and a cell shared by several buildings collects all of them in one node.
                if (fixCoverInfo.ContainsKey(index))
                    fixCoverInfo[index].addObject(build);
                else
                {
                    fixCoverInfo.Add(index, new SimpleNode());
                    fixCoverInfo[index].addObject(build);
                }
            }
        }
    }
    /// <summary>
    /// 动态物体扫描
    /// </summary>
    private void RasterizeDynamic()
    {
        // The dictionary is rebuilt from scratch each time, so a role's old cells drop out once it
        // no longer lists them.
        dynamicCoverInfo.Clear();

        RoleFootPrintComponent[] roleFootPrints = (RoleFootPrintComponent[])FindObjectsOfType(typeof(RoleFootPrintComponent));
        foreach (RoleFootPrintComponent role in roleFootPrints)
        {
            List<int> nodes = role.getCoverNodes();
            if (nodes == null) continue;
            foreach (int index in nodes)
            {
                if (dynamicCoverInfo.ContainsKey(index))
                    dynamicCoverInfo[index].addObject(role);
                else
                {
                    dynamicCoverInfo.Add(index, new SimpleNode());
                    dynamicCoverInfo[index].addObject(role);
                }
            }
        }
    }

    /// <summary>
    /// 获得方格的固定类容器
    /// </summary>
    public SimpleNode getFixNodeOfCell(int index)
    {
        // Returns null rather than an empty node for cells that no building covered.
        if (fixCoverInfo.ContainsKey(index))
        {
            return fixCoverInfo[index];
        }
        else
        {
            return null;
        }

    }
    /// <summary>
    /// 获得方格的动态容器
    /// </summary>
    public SimpleNode getDynamicNodeOfCell(int index)
    {
        if (dynamicCoverInfo.ContainsKey(index))
        {
            return dynamicCoverInfo[index];
        }
        else
        {
            return null;
        }

    }
    /// <summary>
    /// 获得方格中物体
    /// </summary>
    public List<GameObject> getObjectsAtCell(int index, Camp camp)
    {
        // Dynamic objects come first, then fixed ones; the result is a new list, which is empty
        // when neither dictionary has the cell.
        List<GameObject> res = new List<GameObject>();

        if (dynamicCoverInfo.ContainsKey(index))
        {
            List<GameObject> dyDatas = dynamicCoverInfo[index].getCampData(camp);
            res.AddRange(dyDatas);
        }

        if (fixCoverInfo.ContainsKey(index))
        {
            List<GameObject> fixDatas = fixCoverInfo[index].getCampData(camp);
            res.AddRange(fixDatas);
        }

        return res;
    }

    public List<GameObject> getObjectsAtCell(int col, int row, Camp camp)
    {
        // Converts column and row to a cell index for the lookups below; it reads the cached
        // field, so Awake must have run.
        int index = pathGridCompontent.PathGrid.GetCellIndex(col, row);
        List<GameObject> res = new List<GameObject>();

        if (dynamicCoverInfo.ContainsKey(index))
        {
            List<GameObject> dyDatas = dynamicCoverInfo[index].getCampData(camp);
            // getCampData results are null-checked here before they are merged.
            if (dyDatas != null)
            {
                res.AddRange(dyDatas);
            }
        }

        if (fixCoverInfo.ContainsKey(index))
        {
            List<GameObject> fixDatas = fixCoverInfo[index].getCampData(camp);
            if (fixDatas != null)
            {
                res.AddRange(fixDatas);
            }
        }

        return res;
    }

    #region 测试显示
    /// <summary>
    /// 绘制覆盖情况
    /// </summary>
    void OnDrawGizmos()
    {
        // Drawing is skipped until Awake has cached the grid. A cell holding objects of both camps
        // gets a camp A cube and then a camp B cube in the same place, so B's color is drawn last.
        if (m_CoverColorShow && pathGridCompontent != null)
        {
            foreach (int index in fixCoverInfo.Keys)
            {
                SimpleNode node = fixCoverInfo[index];
                if (node.CAMPA.Count > 0)
                {
                    Gizmos.color = m_CoverColorA;
                    //绘制方块
                    Vector3 vCenter1 = pathGridCompontent.PathGrid.GetCellCenter(index);
                    Vector3 vSize1 = new Vector3(pathGridCompontent.m_cellSize, 0.5f, pathGridCompontent.m_cellSize);
                    Gizmos.DrawCube(vCenter1, vSize1);
                }

                if (node.CAMPB.Count > 0)
                {
                    Gizmos.color = m_CoverColorB;
                    //绘制方块
                    Vector3 vCenter1 = pathGridCompontent.PathGrid.GetCellCenter(index);
                    Vector3 vSize1 = new Vector3(pathGridCompontent.m_cellSize, 0.5f, pathGridCompontent.m_cellSize);
                    Gizmos.DrawCube(vCenter1, vSize1);
                }
            }

            // Dynamic cells are drawn after fixed ones, so where a cell is in both dictionaries
            // the dynamic cube is drawn over the fixed one.
            foreach (int index in dynamicCoverInfo.Keys)
            {
                SimpleNode node = dynamicCoverInfo[index];
                if (node.CAMPA.Count > 0)
                {
                    Gizmos.color = m_CoverColorA;
                    //绘制方块
                    Vector3 vCenter1 = pathGridCompontent.PathGrid.GetCellCenter(index);
                    Vector3 vSize1 = new Vector3(pathGridCompontent.m_cellSize, 0.5f, pathGridCompontent.m_cellSize);
                    Gizmos.DrawCube(vCenter1, vSize1);
                }

                if (node.CAMPB.Count > 0)
                {
                    Gizmos.color = m_CoverColorB;
                    //绘制方块
                    Vector3 vCenter1 = pathGridCompontent.PathGrid.GetCellCenter(index);
                    Vector3 vSize1 = new Vector3(pathGridCompontent.m_cellSize, 0.5f, pathGridCompontent.m_cellSize);
                    Gizmos.DrawCube(vCenter1, vSize1);
                }
            }
        }
    }
    #endregion

    public List<GameObject> getEnemyInRange(Vector3 center, float halfWidth, Camp EnemyCamp)
    {
        List<GameObject> EnemyInRange = new List<GameObject>();

        // Truncating division gives the number of whole cells on each side. For example, halfWidth
        // 2.5 with cell size 1 gives len 2, a 5 by 5 square of 25 cells around the center cell,
        // while a halfWidth under one cell gives len 0, which scans only the center cell.
        int len = (int)(halfWidth / pathGridCompontent.PathGrid.CellSize);

        int centerIndex = pathGridCompontent.PathGrid.GetPathNodeIndex(center);
        int cRow = pathGridCompontent.PathGrid.GetRow(centerIndex);
        int cCol = pathGridCompontent.PathGrid.GetColumn(centerIndex);

        for (int dcol = -len; dcol <= len; ++dcol)
        {
            for (int drow = -len; drow <= len; ++drow)
            {
                List<GameObject> gos = getObjectsAtCell(cCol + dcol, cRow + drow, EnemyCamp);
                if (gos != null && gos.Count > 0 && gos[0]!=null)
                {
                    foreach (GameObject go in gos)
                    {
                        // An object covering several scanned cells would appear once per cell, so
                        // duplicates are filtered here and first-seen order is kept.
                        if (!EnemyInRange.Contains(go))
                        {
                            EnemyInRange.Add(go);
                        }
                    }
                    
                }
            }
        }

        return EnemyInRange;
    }

    public Vector3 getBlankPositionAround(Vector3 p,out bool hasOrNot)
    {
        hasOrNot = false;
        // A halfLength of 1 limits the search to the 3 by 3 block around p's cell, with the center
        // included.
        int halfLength = 1;

        int centerIndex = pathGridCompontent.PathGrid.GetPathNodeIndex(p);
        int cRow = pathGridCompontent.PathGrid.GetRow(centerIndex);
        int cCol = pathGridCompontent.PathGrid.GetColumn(centerIndex);

        for (int dCol = -halfLength; dCol <= halfLength; ++dCol)
        {
            for (int dRow = -halfLength; dRow <= halfLength; ++dRow)
            {
                // Columns are the outer loop and rows the inner one. For center (5,5) the order is
                // (4,4), (4,5), (4,6), (5,4), (5,5) and so on, so the first free cell in this
                // order wins rather than the nearest, and the center itself is the fifth cell
                // tried.
                if (!pathGridCompontent.PathGrid.IsBlocked(cCol + dCol, cRow + dRow))
                {
                    hasOrNot = true;
                    return pathGridCompontent.PathGrid.GetCellCenter(cCol+dCol, cRow+dRow);
                }
            }
        }

        // When all nine cells are blocked, p itself is returned and hasOrNot stays false.
        return p;
    }
}
