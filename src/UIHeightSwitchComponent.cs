/*
 * Scales the object evenly in Start by screen height over NormalHeight; a 960-high screen gives
 * 960/640 = 1.5.
 */
using UnityEngine;

public class UIHeightSwitchComponent : MonoBehaviour
{
    public float NormalHeight = 640;
    [System.NonSerialized]
    public float scale;

	void Awake()
	{
	
	}

	void Start()
	{
        scale = 1.0f * Constrant.SCREEN_HEIGHT / NormalHeight;
        transform.localScale = new Vector3(scale, scale, 1.0f);
	}


    void Update()
    {

    }
}
