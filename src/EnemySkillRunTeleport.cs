/*
 * Moves the soldier a fixed distance, skill.s_effectvalue, in the first probed direction that the
 * land layer leaves open, then turns it to face the hero. The pre-jump position is stored in
 * effectPos, and ShowEffect plays the skill effect there.
 */
using UnityEngine;

public class EnemySkillRunTeleport : AddBufSkillLogic
{
    private NewSoldierComponent solider;
    private HeroComponent herocomponent;
    /// <summary>
    /// Until showSkillEffect finds both a soldier and a hero, this holds Vector3.zero, and
    /// ShowEffect uses that value.
    /// </summary>
    private Vector3 effectPos;

    public override void showSkillEffect()
    {

        solider = GetComponent<NewSoldierComponent>();
        if (herocomponent == null)
        {
            // The hero is searched for once and then cached in the field.
            herocomponent = (HeroComponent)FindObjectOfType(typeof(HeroComponent));
        }

        if (solider != null && herocomponent != null)
        {
            Vector3 soliderpos = solider.transform.position;
            Vector3 heropos = herocomponent.transform.position;
            // The start point is saved before the move, so the effect appears where the soldier
            // was.
            effectPos = soliderpos;
            Vector3 temp = soliderpos - heropos;

            Vector3 test = new Vector3(1, 0, 0);

            Vector3 ray_dir = Vector3.zero;
            RaycastHit hitInfo;
            Vector3 jude_pos = Vector3.zero;

            float run_Length = skill.s_effectvalue;
            Vector3 currentTeleportPos = Vector3.zero;


            // Mathf.Sin and Cos take radians, so the eight probes point at 0, 1, …, 7 radians,
            // about 57° apart. The first direction that passes wins.
            for (int i = 0; i <= 7; i++)
            {
                float x = Mathf.Sin(i);
                float z = Mathf.Cos(i);
                ray_dir = new Vector3(x, 0, z);

                Ray ray = new Ray(soliderpos, ray_dir.normalized);
                bool flag = Physics.Raycast(ray, out hitInfo, 100f, 1 << Constrant.LandLayer);
                // On a miss hitInfo.point is zero, so a miss is taken as an open direction instead
                // of measuring a distance.
                jude_pos = hitInfo.point - soliderpos;
                // A direction passes when nothing on the land layer lies within 100 units, or when
                // the hit is at least run_Length away.
                if (!flag || jude_pos.magnitude >= run_Length)
                {
                    currentTeleportPos = soliderpos + (run_Length * ray_dir.normalized);
                    solider.transform.position = currentTeleportPos;
                    solider.transform.LookAt(heropos);
                    return;
                }
            }
            // This is reached only when all eight probes hit land closer than run_Length; the
            // soldier then does not move.
            Debug.LogError("no find teleport dir !");
        }
    }

    public override void ShowEffect()
    {
        if (effectObject != null)
        {
            if (!skill.point.Equals(string.Empty))
            {
                NewSoldierComponent mycomponent = GetComponent<NewSoldierComponent>();
                if (mycomponent != null)
                {
                    // pointTranform is set here, but the effect below is placed at effectPos.
                    pointTranform = mycomponent.transform.FindChild(path + skill.point);
                }
            }
            else
            {
                pointTranform = myTransform;
            }
            Debug.LogError("TTTTTTTTTTTTT :" + effectPos);
            ReleaseEffect(skill.effect, skill.s_period, effectPos);
        }
    }
}
