/*
 * Boss soldier that, when hit, may harden itself instead of playing its hit reaction. On Start it
 * replaces the inherited skill component with a LanderlyMagicSkillComponent, which soldierAttacked
 * later looks up to cast the hardening skill. Each hit it accepts rolls a 30-in-101 chance. A
 * hardening cast skips the stagger animation and the wait, but the boss still turns to face the
 * hero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Forsaken ——血帕释放
/// </summary>
public class BossBloodComponent : NewSoldierComponent
{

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

    protected override IEnumerator soldierAttacked(AttackInfo objectInfo, bool isWait,bool isback)
    {
        if (!isAttackAble)
        {
            Debug.Log("IEnumerator soldierAttacked TTTTTTTTTTTTTTTTTT");
            yield break;
        }
        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);
        naviComponent.CancelActiveRequest();

        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);

        // Range(0, 101) yields 0 to 100, so the values 0 to 29 (30 of 101) take the hardening
        // branch.
        int rand = UnityEngine.Random.Range(0, 101);
        if (rand >= 0 && rand < 30)
        {
            isWait = false;
            // Hardening is cast only when its buffer is not already on the boss, so it does not
            // stack.
            EnemyTempPropertyComponent tmp = getBufferByName(Constrant.EnemyAddHardeningbuffer);
            if (tmp == null)
            {
                LanderlyMagicSkillComponent skillcomponent = myTransform.GetComponent<LanderlyMagicSkillComponent>();
                findSoliderSkillBuffer();

                if (skillcomponent != null)
                {
                    StartCoroutine(skillcomponent.callBackSkill("EnemySkillAddHardening", 0, false));

                    float tmpperiod = calculateAttackSpeedPeriod();
                    stateComponent.soldierFinishAttack(tmpperiod);
                }
            }
        }

        // With isWait cleared, period stays 0, so the coroutine only turns toward the hero and
        // ends without calling soldierAttackedFinished.
        float period = 0;
        if (isWait)
        {
            stateComponent.soldierAttacked();
            period = animationCompontent.playAttackedAnimation();
        }


        if (heroComponent != null)
        {
            Vector3 v = heroComponent.transform.position;
            v.y = 0;
            myTransform.LookAt(v);
        }
        yield return new WaitForSeconds(period);

        if (isWait)
        {
            stateComponent.soldierAttackedFinished(info.e_attackperiod);
        }

        yield break;
    }

}
