using UnityEngine;

/// <summary>
/// Stretches the object by the screen-to-reference ratio on each axis separately, so non 3:2
/// screens distort it.
/// </summary>
public class UIScreenAdaptComponent : MonoBehaviour
{
    public float Standard_Width = 960;
    public float Standard_Height = 640;

	void Awake()
	{
        // Computed in Awake so the scale is in place before any Start runs; 1920 over 960 gives 2.
        float xscale = Constrant.SCREEN_WIDTH / Standard_Width;
        float yscale = Constrant.SCREEN_HEIGHT / Standard_Height;

        transform.localScale = new Vector3(xscale,yscale,1);
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
