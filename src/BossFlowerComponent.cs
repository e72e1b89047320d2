/*
 * Boss soldier that stays in place until wounded and then fights back with an area skill. move
 * does nothing until isMove is set. Once any flower drops below 40% of its maximum blood, it sets
 * isMove on every flower in the scene, so they all start moving together. When hit below that
 * threshold, soldierAttacked has a 30-in-101 chance to cast the blow AOE skill instead of
 * staggering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Sakura ——lords of green  主舞蹈家...
/// </summary>
public class BossFlowerComponent : NewSoldierComponent
{

    /// <summary>
    /// Shared trigger, set by whichever flower first falls below the threshold and never cleared
    /// here.
    /// </summary>
    public bool isMove = false;

    private void Start()
    {

    }

    public override void move(GameObject targetObject = null)
    {
        if (blood < info.e_blood * 0.4f)
        {
            BossFlowerComponent[] lists = FindObjectsOfType(typeof(BossFlowerComponent)) as BossFlowerComponent[];
            foreach (BossFlowerComponent bossflower in lists)
            {
                bossflower.isMove = true;
            }
        }

        if (isMove)
        {
            base.move();
        }
    }


    protected override IEnumerator soldierAttacked(AttackInfo objectInfo, bool isWait, bool isback)
    {
        if (!isAttackAble)
        {
            Debug.Log("IEnumerator soldierAttacked TTTTTTTTTTTTTTTTTT");
            yield break;
        }
        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);
        naviComponent.CancelActiveRequest();

        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);


        // Example: an e_blood of 1000 gives a threshold of 400, so the AOE roll applies only while
        // blood is below 400.
        int tmpblood = Mathf.CeilToInt(info.e_blood * 0.4f);
        if (blood < tmpblood)
        {

            int rand = UnityEngine.Random.Range(0, 101);
            if (rand >= 0 && rand < 30)
            {
                isWait = false;
                skillComponent.setCureentSkill("EnemySkillBlowAOE", 1);
                StartCoroutine(skillComponent.attackSkill());
            }
        }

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
