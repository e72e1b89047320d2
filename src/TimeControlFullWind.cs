/*
 * For s_period seconds, flags the HeroComponent on this same GameObject as controlled when it lies
 * within s_radius and outside the forward cone. After that it clears the flag and destroys the
 * GameObject. init must run before the first Update, which reads mskill.
 */
using UnityEngine;

public class TimeControlFullWind : MonoBehaviour {
    private Transform myTransform;
    private Skill mskill;
    private float mcurrentTime;

    private HeroComponent herocomponent;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }
	
	// Update is called once per frame
	void Update () {
        // mcurrentTime grows by the frame time, so this branch runs until s_period has elapsed.
        mcurrentTime += Time.deltaTime;
        if (mcurrentTime < mskill.s_period)
        {
            if (herocomponent == null)
            {
                // herocomponent comes from this GameObject, so the hero and myTransform share one
                // position. The distance is 0 and the normalized difference is the zero vector,
                // giving dot 0, so the test below passes whenever s_radius is at least 0.
                herocomponent = GetComponent<HeroComponent>();
            }
            if (herocomponent == null)
            {
                return;
            }

            // Once isControl is set, later frames return here until the time runs out.
            if (herocomponent.isControl)
            {
                return;
            }

            Vector3 herodistance = herocomponent.transform.position;
            Vector3 diff = (herodistance - myTransform.position).normalized;
            float distance = (herodistance - myTransform.position).magnitude;
            float dot = Vector3.Dot(diff, myTransform.forward);
            if (distance <= mskill.s_radius && dot <= 0.5f)
            {
                herocomponent.isControl = true;
            }           
        }
        else
        {
            if (herocomponent != null)
            {
                herocomponent.isControl = false;
            }

            // This destroys the whole GameObject this component is on, not only the component.
            Destroy(gameObject);

            return;
        }
    }

    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;

        mcurrentTime = 0;
        // mcurrentTime restarts at 0, so calling init again starts a fresh s_period.
        herocomponent = GetComponent<HeroComponent>();
    }
}
