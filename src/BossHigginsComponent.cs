/*
 * Boss soldier that attacks by throwing fireballs and, when hit, may answer with hardening and a
 * fire wall. On Start it installs a LanderlyMagicSkillComponent, which soldierAttacked looks up to
 * cast those skills. attack starts soldierAttack, which plays the attack animation, spawns the
 * fireball halfway through and ends the attack state. Otherwise, soldierAttacked plays the hit
 * reaction, faces the hero and slides the boss back from the attacker, stopping short of land.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cthulhu  洛维邪神
/// </summary>
public class BossHigginsComponent : NewSoldierComponent
{
    protected MagicianComponent mmagicianComponent;

    /// <summary>
    /// The prefab and the spawn bone are looked up on the first fireball and reused afterwards.
    /// </summary>
    private GameObject fireballResource;

    private Transform weaponBornTransfrom;


    private void Start()
    {
        if (skillComponent != null)
        {
            Destroy(skillComponent);
            skillComponent = null;
        }
        skillComponent = gameObject.AddComponent<LanderlyMagicSkillComponent>();
        skillComponent.init(info, heroComponent, this, roleFootPrintComponent.EnemyCamp);
    }

    public override void attack(GameObject target)
    {
        StartCoroutine(soldierAttack(target));
    }

    protected override IEnumerator soldierAttacked(AttackInfo objectInfo, bool isWait,bool isback)
    {
        if (!isAttackAble)
        {
            Debug.Log("IEnumerator soldierAttacked TTTTTTTTTTTTTTTTTT");
            yield break;
        }

        naviComponent.CancelActiveRequest();

        int rand = UnityEngine.Random.Range(0, 101);
        // rand <= 30 accepts 31 of the 101 possible values.
        if (rand >= 0 && rand <= 30)
        {
            isWait = false;
            LanderlyMagicSkillComponent skillcomponent = myTransform.GetComponent<LanderlyMagicSkillComponent>();
            if (skillcomponent != null)
            {
                // Hardening is started without waiting, so it runs alongside the fire wall.
                StartCoroutine(skillcomponent.callBackSkill("EnemySkillAddHardening", 0, false));

                rand = UnityEngine.Random.Range(0, 101);
                // Every value Range(0, 101) can return passes rand <= 100, so only the
                // attack-state check decides whether the fire wall is cast.
                if (rand <= 100 && stateComponent.isAttackState())
                {
                    //释放范围伤害、持续伤害
                    yield return StartCoroutine(skillcomponent.callBackSkill("EnemySkillFireWall", 0, false));
                    float tmpperiod = calculateAttackSpeedPeriod();
                    stateComponent.soldierFinishAttack(tmpperiod);
                }
            }
        }


        float period = 0;
        if (isWait)
        {
            stateComponent.soldierAttacked();
            // isNoBreakSkill stays false during the hit animation and is set back to true only
            // after its period has passed below.
            isNoBreakSkill = false;
            period = animationCompontent.playAttackedAnimation();
        }

        Vector3 attrackDirection = myTransform.position - objectInfo.objectTranform.position;
        if (heroComponent != null)
        {
            Vector3 v = heroComponent.transform.position;
            v.y = 0;
            myTransform.LookAt(v);
        }

        // The push happens only when the caller asks for knockback. It lasts for the hit animation
        // period, which is 0 when isWait was cleared, so the move is then instant.
        float back = 0;
        if (isback)
        {
            back = objectInfo.backRange;
        }

        if (back > 0)
        {
            attrackDirection.Normalize();
            Ray ray = new Ray(myTransform.position, attrackDirection);
            RaycastHit hit;
            // If the ray hits nothing, no land is in the way, so the full push is used.
            bool hitLand = Physics.Raycast(ray, out hit, 100, 1 << Constrant.LandLayer);

            // Example: with a push of 5 and land 3 units away, the boss moves to hit.point minus
            // 2, ending 1 unit from where it started; with land 8 units away it moves the full 5.
            Vector3 hitPos = hit.point - myTransform.position;
            if (!hitLand || back < hitPos.magnitude)
            {
                iTween.MoveTo(this.gameObject,
                     iTween.Hash("position", myTransform.position + ray.direction * back, "time", period));
            }
            else
            {
                Debug.DrawLine(myTransform.position, hit.point, Color.red, 5);
                iTween.MoveTo(this.gameObject,
                    iTween.Hash("position", hit.point - ray.direction * 2, "time", period));
            }
        }
        if (isWait)
        {
            // soldierAttackedFinished is called before the wait, so the attacked state ends while
            // isNoBreakSkill is still false for the rest of the period.
            stateComponent.soldierAttackedFinished(info.e_attackperiod);
            yield return new WaitForSeconds(period);
            isNoBreakSkill = true;
        }
        yield break;
    }

    /// <summary>
    /// 生命教主投放对应的魔法法球
    /// </summary>
    /// <param name="target">目标对象</param>
    /// <returns></returns>
    private IEnumerator soldierAttack(GameObject target)
    {
        if (target == null)
        {
            yield break;
        }
        myTransform.LookAt(target.transform.position);
        // If the target has no body/SparkPoint child, no fireball is thrown and this coroutine
        // does not finish the attack.
        Transform tmptranform = target.transform.FindChild("body/SparkPoint");
        if (tmptranform == null)
        {
            yield break;
        }
        Vector3 targetPosition = tmptranform.position;
        float attackspeed = calculateAttackSpeed();
        animationCompontent.playAttackAnimation(info.e_attackspeed);
        // The fireball leaves at the midpoint of the calculated attack time. Its aim point was
        // captured before this wait, so it is where the target was, not where it is now.
        yield return new WaitForSeconds(attackspeed / 2.0f);
        AudioManager.getAudioManager().playSoundEffect(info.attackaudio);

        // If the state has left attack during the windup, no fireball is spawned and
        // soldierFinishAttack is skipped.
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
            weaponBornTransfrom = myTransform.Find("body/Bip01/Bip01 Prop1");
        }

        GameObject arrowObj = Instantiate(fireballResource) as GameObject;
        arrowObj.transform.position = weaponBornTransfrom.position;
        arrowObj.name = "Fireball";

        FireballComponent listener = arrowObj.AddComponent<FireballComponent>();
        if (target != null)
        {
            listener.init(targetPosition, 10.0f, info, roleFootPrintComponent.EnemyCamp);
            targetPosition = target.transform.FindChild("body/SparkPoint").position;
        }
        else
        {
            listener.init(targetPosition, 10.0f, info, roleFootPrintComponent.EnemyCamp);
        }

        yield return new WaitForSeconds(info.e_attackspeed / 2f);
        float tmpperiod = calculateAttackSpeedPeriod();
        stateComponent.soldierFinishAttack(tmpperiod);
    }
}
