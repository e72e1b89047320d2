/*
 * A gold drop that waits a moment, then homes in on the hero with growing speed and destroys
 * itself on arrival. Update decrements livePeriod first and destroys the object at zero regardless
 * of state. WAITING burns down waitPeriod and then polls findHeroAround each frame. MOVING steps
 * toward the locked target transform, and FINISH destroys the object on the following frame. init
 * places it at height 0 with scale 8.
 */
using UnityEngine;

public class DropGoldComponent : MonoBehaviour
{
    enum GoldState
    {
        WAITING, MOVING, FINISH
    };
    public int WatchRadius;

    Transform myTransform;
    Transform targetTransform;

    float speed;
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
                        // The initial speed covers the lock-on distance in 0.8 seconds: a hero 4
                        // units away gives 5 units per second.
                        speed = len / 0.8f;
                    }
                }
                break;
            case GoldState.MOVING:
                {
                    if (targetTransform != null)
                    {
                        float len = Vector3.Distance(myTransform.position, targetTransform.position);
                        // Speed grows by half every frame, not every second. Starting from 5 it
                        // becomes 7.5, then 11.25, so the approach accelerates sharply and its
                        // timing depends on frame rate.
                        speed *= 1.5f;
                        if (len < 0.1f)
                        {
                            state = GoldState.FINISH;
                        }
                        else
                        {
                            // Large speeds would overshoot the 0.1 threshold, so the step is
                            // capped at the remaining distance to the hero.
                            myTransform.position = Vector3.MoveTowards(myTransform.position, targetTransform.position, Time.deltaTime * speed);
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

    public void init(Vector3 p,int num)
    {
        myTransform = transform;
        p.y = 0;
        myTransform.position = p;
        myTransform.localScale = new Vector3(8, 8, 8);
    }

    Transform findHeroAround()
    {
        HeroComponent hero = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        if (hero != null)
        {
            // If WatchRadius is 0, no distance passes this strict test. The gold then never moves
            // and simply expires after livePeriod.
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
