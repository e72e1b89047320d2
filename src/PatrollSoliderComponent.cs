/*
 * Moves a soldier that chases the hero whenever the hero comes within watch radius and otherwise
 * walks a loop of patrol points. Start generates five points around the soldier's start position
 * once; each move call made without the hero in range takes the next point and wraps back to the
 * first after the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatrollSoliderComponent : NewSoldierComponent {

    private List<Vector3> mPatrollPointList = new List<Vector3>();
    private int PatrollPointNum = 5;
    private int pointIndex;

	// Use this for initialization
	void Start () {
        initPatrollPoint();
	}

    public override void move(GameObject targetObject = null){
        if (heroComponent == null)
        {
            // The hero is looked up once by type and cached; if none exists, move does nothing.
            heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        }
        if (heroComponent != null)
        {
            float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
            if (distance <= info.e_watchradius)
            {
                moveToPoint(heroComponent.transform.position);
            }
            else
            {
                // After the fifth point the counter has reached 5 and resets to 0, so the points
                // repeat in order.
                if (pointIndex >= PatrollPointNum)
                {
                    pointIndex = 0;
                }
                Vector3 target = mPatrollPointList[pointIndex];
                pointIndex++;
                moveToPoint(target);
            }
        }
    }

    public override void attack(GameObject target) { 
        base.attack(target);
    }

    public void initPatrollPoint(){
        for (int i = 0; i < PatrollPointNum; ++i)
        {
            Vector3 tmpvec = new Vector3(0, 0, 0);
            // Picks a random direction on the ground plane; the integer Random.Range below gives a
            // length of 0 to 9 units, since its upper bound is exclusive.
            tmpvec.x = Random.Range(-1.0f, 1.0f);
            tmpvec.y = 0;
            tmpvec.z = Random.Range(-1.0f, 1.0f);

            int len = Random.Range(0, 10);
            Vector3 target = new Vector3(0, 0, 0);
            target = myTransform.position + tmpvec.normalized * len;

            // Every point is shifted 10 units along +z from the random spot.
            target.z += 10.0f;
            mPatrollPointList.Add(target);
        }

    }
	
}
