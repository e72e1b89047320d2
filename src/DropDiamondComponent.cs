/*
 * A collectible that waits, flies to the hero and vanishes, driven by a three-state machine in
 * Update. Every frame livePeriod counts down from 20 seconds and destroys the object at zero,
 * whatever the state. In WAITING it first lets waitPeriod run out, then polls each frame for the
 * hero within WatchRadius. Once the hero is found it switches to MOVING at a fixed speed. Within
 * 0.1 units of the hero it switches to FINISH, which destroys it on the next frame.
 */
using UnityEngine;

public class DropDiamondComponent : MonoBehaviour
{
    enum GoldState
    {
        WAITING, MOVING, FINISH
    };
    public int WatchRadius;

    Transform myTransform;
    Transform targetTransform;

    float speed;
    /// <summary>
    /// Starts as WAITING, the enum's first value, because nothing assigns the field before Update.
    /// </summary>
    GoldState state;

    public float waitPeriod = 1f;

    public float livePeriod = 20f;
    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        livePeriod -= Time.deltaTime;
        if (livePeriod <= 0)
        {
            destroy();
            return;
        }
        switch (state)
        {
            case GoldState.WAITING:
                {
                    waitPeriod -= Time.deltaTime;
                    if (waitPeriod > 0)
                    {
                        return;
                    }
                    targetTransform = findHeroAround();
                    if (targetTransform != null)
                    {
                        state = GoldState.MOVING;
                        float len = Vector3.Distance(myTransform.position, targetTransform.position);
                        // Speed is the distance at lock-on divided by 1 second. A hero 5 units
                        // away gives 5 units per second, so the flight takes about a second if the
                        // hero stays still.
                        speed = len / 1f;
                    }
                }
                break;
            case GoldState.MOVING:
                {
                    if (targetTransform != null)
                    {
                        float len = Vector3.Distance(myTransform.position, targetTransform.position);
                        if (len < 0.1f)
                        {
                            state = GoldState.FINISH;
                        }
                        else
                        {
                            myTransform.position += (targetTransform.position - myTransform.position).normalized * Time.deltaTime * speed;
                        }
                    }
                }
                break;
            case GoldState.FINISH:
                {
                    destroy();
                }
                break;
        }
    }

    public void init(Vector3 p, int num)
    {
        myTransform = transform;
        // y is forced to 0, so the drop always sits at world height 0 whatever height p had.
        p.y = 0;
        myTransform.position = p;
        myTransform.localScale = new Vector3(8, 8, 8);
    }

    Transform findHeroAround()
    {
        HeroComponent hero = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        if (hero != null)
        {
            if (Vector3.Distance(myTransform.position, hero.transform.position) < WatchRadius)
            {
                return hero.transform;
            }
        }
        return null;
    }

    private void destroy()
    {
        Destroy(gameObject);
    }
}
