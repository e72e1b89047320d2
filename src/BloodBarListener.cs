/*
 * Keeps a progress-bar health display over a target. Each frame it converts the target's world
 * position plus an offset to a screen point and writes that to its own localPosition. It destroys
 * itself once the target is gone. Awake caches the transform and the UIProgressBar, init supplies
 * the target, the offset and whether to clamp, and updateValue sets the fill.
 */
using UnityEngine;

public class BloodBarListener : MonoBehaviour {
    Transform myTransform;
    Transform targetTransform;
    UIProgressBar progressBar;
    Vector3 offset = Vector3.zero;
    bool keepInScreen;
    float width;
    float height;
    

    /// <summary>
    /// Reads the bar's width and height from progressBar, so init has to run after Awake. The size
    /// is captured only when keep is true, because only clamping uses it.
    /// </summary>
    public void init(Transform target, Vector3 theOffset, bool keep)
    {
        targetTransform = target;
        offset = theOffset;
        keepInScreen = keep;
        if (keepInScreen)
        {
            width = progressBar.width;
            height = progressBar.height;
        }
    }

    void Awake()
    {
        myTransform = transform;
        progressBar = GetComponent<UIProgressBar>();
    }
	void Start () {
        progressBar.Value = 1;
	}
	
	void Update () {
        // A destroyed Unity object compares equal to null, so the bar removes itself when the
        // thing it follows is destroyed.
        if (targetTransform == null)
        {
            Destroy(gameObject);
        }
        else
        {
            Vector3 ScreenPoint = Utility.switchWorldPointToScreenPoint(targetTransform.position + offset);

            if (keepInScreen)
            {//是否始终停留在屏幕上
                //上侧
                if (ScreenPoint.y > Constrant.SCREEN_HEIGHT / 2f - height / 2)
                {
                    ScreenPoint.y = Constrant.SCREEN_HEIGHT / 2f - height / 2;
                }
                else if (ScreenPoint.y < -Constrant.SCREEN_HEIGHT / 2f + height / 2)
                {//下侧
                    ScreenPoint.y = -Constrant.SCREEN_HEIGHT / 2f + height / 2;
                }

                if (ScreenPoint.x > Constrant.SCREEN_WIDTH / 2f - width / 2)
                {//右侧
                    ScreenPoint.x = Constrant.SCREEN_WIDTH / 2f - width / 2;
                }
                else if (ScreenPoint.x < -Constrant.SCREEN_WIDTH / 2f + width / 2)
                {//左侧
                    ScreenPoint.x = -Constrant.SCREEN_WIDTH / 2f + width / 2;
                }
            }

            ScreenPoint.z = myTransform.localPosition.z;//保持Z坐标

            myTransform.localPosition = ScreenPoint;
        }
        
	}

    /// <summary>
    /// Guarded for null, so a value sent before Awake has found a UIProgressBar is ignored.
    /// </summary>
    public void updateValue(float barValue)
    {
        if (progressBar != null)
            progressBar.Value = barValue;
    }
}
