/*
 * Describes a map for both the editor and play mode: its size, art set, name, lightmap and grid
 * display flag. It also holds links to its path grid and manager, its four bounding walls, and two
 * block lists. Start and Update contain no statements.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes Start and Update also run in the editor without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class MapBaseComponent : MonoBehaviour
{
    public int width = 100;
    public int length = 100;

    public enum Art
    {
        None,
        Art00,
        Art01,
        Art02,
        Art03,
        Art04,
        Art05,
        Art06,
        Art07,
        Art08,
        Art09,
        Art10

    }

    public Art artName;

    public string mapName;

    public Texture2D lightMap;

    public bool showGrid;

    public PathGridComponent gridComponent;

    public PathManagerComponent managerComponent;


    public Transform leftWall;
    public Transform rightWall;
    public Transform topWall;
    public Transform downWall;

    /// <summary>
    /// Both lists stay serialized with the object but are hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public List<int> fixBlockList;
    [HideInInspector]
    public List<int> dynamicBlockList;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
