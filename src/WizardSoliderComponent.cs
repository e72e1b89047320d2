/*
 * Replaces the soldier's attack with a fireball cast run as a coroutine. The cast faces the
 * target, needs a body/SparkPoint child on it for aiming, plays the attack animation, and halfway
 * through spawns a fireball at the prop bone aimed at the point read at the start. If the state
 * machine has left Attack by then, the cast is dropped without a fireball; otherwise, after
 * another half of e_attackspeed, it reports the finished attack with the cooldown from
 * calculateAttackSpeedPeriod.
 */
using UnityEngine;
using System.Collections;

public class WizardSoliderComponent : NewSoldierComponent {

    protected MagicianComponent mmagicianComponent;

    private GameObject fireballResource;
    private Transform weaponBornTransfrom;

    

    public override void attack(GameObject target)
    {
        StartCoroutine(soldierAttack(target));
    }

    private IEnumerator soldierAttack(GameObject target)
    {
        if (target == null)
        {
            yield break;
        }

        myTransform.LookAt(target.transform.position);

        // A target without this child is not attacked.
        Transform tmptranform = target.transform.FindChild("body/SparkPoint");
        if (tmptranform == null)
        {
            yield break;
        }
        Vector3 targetPosition = target.transform.FindChild("body/SparkPoint").position;

        float attackspeed = calculateAttackSpeed();

        animationCompontent.playAttackAnimation(info.e_attackspeed);

        // The fireball launches at half the computed attack speed; for example, a value of 1.0
        // spawns it after 0.5 s.
        yield return new WaitForSeconds(attackspeed / 2);

        AudioManager.getAudioManager().playSoundEffect(info.attackaudio);
        // The sound plays even when the cast is then dropped because the state has changed.
        if (!stateComponent.isAttackState())
        {
            yield break;
        }

        if (fireballResource == null)
        {
            fireballResource = Resources.Load("Weapons/Prefabs/Fireball") as GameObject;
        }

        if (weaponBornTransfrom == null)
        {
            // The launch bone is found once and cached for later casts.
            weaponBornTransfrom = myTransform.Find("body/Bip01/Bip01 Prop1");
        }
        GameObject arrowObj = Instantiate(fireballResource) as GameObject;

        arrowObj.transform.position = weaponBornTransfrom.position;

        arrowObj.name = "Fireball";
        FireballComponent listener = arrowObj.AddComponent<FireballComponent>();
        if (target != null)
        {
            // The fireball flies to the position read before the wait, not the target's current
            // one.
            listener.init(targetPosition, 10f, info, roleFootPrintComponent.EnemyCamp);
            targetPosition = target.transform.FindChild("body/SparkPoint").position;
        }
        else
        {
            listener.init(targetPosition, 10f, info, roleFootPrintComponent.EnemyCamp);
        }

        // The first wait uses calculateAttackSpeed's result, while this second wait uses
        // info.e_attackspeed directly.
        yield return new WaitForSeconds(info.e_attackspeed / 2);

        float tmpperiod = calculateAttackSpeedPeriod();
        stateComponent.soldierFinishAttack(tmpperiod);
    }
}
