/*
 * Boss soldier that shoots arrows and, when hit, may teleport and follow up with an electric arrow
 * skill. On Start it installs a LanderlyMagicSkillComponent, which soldierAttacked looks up to
 * cast both skills. attack starts soldierAttack, which plays the attack animation, launches an
 * arrow halfway through and ends the attack state. Otherwise, a hit plays the stagger, faces the
 * hero and pushes the boss back from the attacker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Leader  ——邪恶机枪手
///  能量的放射伤害
/// </summary>
public class BossHunterComponent : NewSoldierComponent
{
    protected MagicianComponent mmagicianComponent;

    /// <summary>
    /// The arrow prefab and the spawn bone are looked up on the first shot and reused afterwards.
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

        // The values 0 to 30 (31 of 101) trigger the teleport, which runs to completion before the
        // second roll.
        int rand = UnityEngine.Random.Range(0, 101);
        if (rand >= 0 && rand <= 30)
        {
            isWait = false;
            LanderlyMagicSkillComponent skillcomponent = myTransform.GetComponent<LanderlyMagicSkillComponent>();
            if (skillcomponent != null)
            {
                //先进行瞬间移动
                yield return StartCoroutine(skillcomponent.callBackSkill("EnemySkillRunTeleport", 0, false));

                //再放大招
                rand = UnityEngine.Random.Range(0, 101);
                // rand < 50 passes 50 of 101 values. In this branch the attack is finished even if
                // the state is no longer attack and the electric arrow was skipped.
                if (rand < 50)
                {
                    if (stateComponent.isAttackState())
                    {
                        StartCoroutine(skillcomponent.callBackSkill("EnemySkillArrowElectricity", 0, false));
                    }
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
            // after its period has passed.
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

        float back = 0;
        if (isback)
        {
            back = objectInfo.backRange;
        }

        // As for Higgins: push along the hit direction, stopping 2 units short of land; a missed
        // raycast pushes the full distance.
        if (back > 0)
        {
            attrackDirection.Normalize();
            Ray ray = new Ray(myTransform.position, attrackDirection);
            RaycastHit hit;
            bool hitLand = Physics.Raycast(ray, out hit, 100, 1 << Constrant.LandLayer);

            // Example: with a push of 4 and land 10 units away, 4 < 10, so the boss slides the
            // full 4 units over the hit period.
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
            // The attacked state ends before the wait, while isNoBreakSkill is still false.
            stateComponent.soldierAttackedFinished(info.e_attackperiod);
            yield return new WaitForSeconds(period);

            isNoBreakSkill = true;
        }
        yield break;
    }

    private IEnumerator soldierAttack(GameObject target)
    {
        if (target == null)
        {
            yield break;
        }
        myTransform.LookAt(target.transform.position);
        // If the target has no body/SparkPoint child, nothing is shot and this coroutine does not
        // finish the attack.
        Transform tmptranform = target.transform.FindChild("body/SparkPoint");
        if (tmptranform == null)
        {
            yield break;
        }
        Vector3 targetPosition = tmptranform.position;
        float attackspeed = calculateAttackSpeed();
        animationCompontent.playAttackAnimation(info.e_attackspeed);
        // The arrow leaves at the midpoint of the calculated attack time, aimed at the point
        // captured before this wait.
        yield return new WaitForSeconds(attackspeed / 2.0f);
        AudioManager.getAudioManager().playSoundEffect(info.attackaudio);

        if (!stateComponent.isAttackState())
        {
            yield break;
        }

        if (fireballResource == null)
        {
            fireballResource = Resources.Load("Skills/Prefabs/ArrowPhysical") as GameObject;
        }
        if (weaponBornTransfrom == null)
        {
            weaponBornTransfrom = myTransform.Find("body/Bip01/Bip01 Prop1");
        }

        GameObject arrowObj = Instantiate(fireballResource) as GameObject;
        arrowObj.transform.position = weaponBornTransfrom.position;
        arrowObj.name = "arrow";

        // The arrow reuses FireballComponent, initialised with the aim point from the start of the
        // attack and this boss's camp.
        FireballComponent listener = arrowObj.AddComponent<FireballComponent>();
        if (target != null)
        {
            listener.init(targetPosition, 20.0f, info, roleFootPrintComponent.EnemyCamp);
            targetPosition = target.transform.FindChild("body/SparkPoint").position;
        }
        else
        {
            listener.init(targetPosition, 20.0f, info, roleFootPrintComponent.EnemyCamp);
        }

        yield return new WaitForSeconds(info.e_attackspeed / 2f);

        float tmpperiod = calculateAttackSpeedPeriod();
        stateComponent.soldierFinishAttack(tmpperiod);
    }
}
