/*
 * Blinks the soldier toward the hero along a single ray cast against the land layer, then turns it
 * to face the hero. With no land hit within 100 units, it moves a fixed 3 units. Otherwise it
 * stops 2 units short of the hit, or moves 3 units when the hero is nearer than that stopping
 * point.
 */
using UnityEngine;

public class EnemySkillTeleport : AddBufSkillLogic
{
    private NewSoldierComponent solider;
    private HeroComponent herocomponent;

    public override void showSkillEffect()
    {

        solider = GetComponent<NewSoldierComponent>();
        if(herocomponent==null)
        {
            // The hero is looked up once and cached in the field.
            herocomponent = (HeroComponent)FindObjectOfType(typeof(HeroComponent));
        }

        if (solider != null && herocomponent != null)
        {
            Vector3 soliderpos = solider.transform.position;
            Vector3 heropos = herocomponent.transform.position;
            Vector3 temp = heropos-soliderpos ;

            Ray ray = new Ray(soliderpos, temp.normalized);
            RaycastHit hitInfo;
            Vector3 jude_pos;
            float teleport_Length = 3;
      
            Vector3 currentTeleportPos;

            bool flag = Physics.Raycast(ray,out hitInfo,100f,1<<Constrant.LandLayer);
            if (flag == false)
            {
                currentTeleportPos=soliderpos+teleport_Length*temp.normalized;
                solider.transform.position = currentTeleportPos;
                solider.transform.LookAt(heropos);
                return;
            }

            jude_pos = hitInfo.point - soliderpos;

            // backPos is the hit offset pulled back 2 units along the path toward the hero.
            Vector3 backPos = jude_pos + temp.normalized * (-2f);

            // Example: hero at 10 and land hit at 6 gives |backPos| = 4, so the soldier lands 4
            // units along the path. A hit at 20 gives 18, which is more than 10, so it moves 3
            // units. A hit at 1 puts the target 1 unit behind the soldier.
            if (temp.magnitude < backPos.magnitude)
            {
                float value = 3f;
                currentTeleportPos = soliderpos + value * temp.normalized;
            }
            else
            {
                currentTeleportPos = soliderpos + jude_pos + temp.normalized * (-2f);
            }
            
            solider.transform.position = currentTeleportPos;
            solider.transform.LookAt(heropos);       
        }
    }
}
