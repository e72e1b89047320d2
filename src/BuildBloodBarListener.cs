/*
 * Screen-following health bar for a building. It works like BloodBarListener with no offset, and
 * it always clamps to the Constrant.SCREEN_WIDTH by SCREEN_HEIGHT bounds, so the bar stays on
 * screen even when its target is off it. The transform, the bar and its size are cached in Start,
 * not Awake.
 */
using UnityEngine;

public class BuildBloodBarListener : MonoBehaviour
{
    Transform myTransform;
    Transform targetTransform;
    UIProgressBar progressBar;
    float width;
    float height;


    /// <summary>
    /// Only stores the target. It is virtual so that a subclass can change how the target is
    /// attached.
    /// </summary>
    public virtual void init(Transform ts)
    {
        targetTransform = ts;
    }

    /// <summary>
    /// Start must already have run, because progressBar is assigned there.
    /// </summary>
    public void updateValue(float barValue)
    {
        progressBar.Value = barValue;
    }

    void Start()
    {
        myTransform = transform;

        progressBar = GetComponent<UIProgressBar>();
        width = progressBar.width;
        height = progressBar.height;
        progressBar.Value = 1;
    }

    void Update()
    {
        // The bar destroys itself as soon as the building it tracks is destroyed.
        if (targetTransform == null)
        {
            Destroy(gameObject);
        }
        else
        {
            Vector3 ScreenPoint = Utility.switchWorldPointToScreenPoint(targetTransform.position);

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

            // Writes the converted point, z included, to localPosition, whereas BloodBarListener
            // keeps its own z.
            myTransform.localPosition = ScreenPoint;
        }
    }
}
