/*
 * Makes a soldier that holds its position: move only plays the stay animation. Being hit cancels
 * any navigation request, plays the hit sound, optionally runs the Attacked state for the length
 * of the hit animation, and turns the soldier toward the hero.
 */
using UnityEngine;
using System.Collections;

public class StaySoliderComponent : NewSoldierComponent {

    public override void move(GameObject targetObject = null)
    {
        animationCompontent.playStayAnimation();
    }

    public override void attack(GameObject target)
    {
        base.attack(target);
    }

    protected override IEnumerator soldierAttacked(AttackInfo objectInfo, bool isWait, bool isback)
    {
        if (!isAttackAble)
        {
            yield break;
        }

        naviComponent.CancelActiveRequest();

        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);

        float period = 0;
        // When isWait is false, period stays 0 and both state callbacks are skipped, so the hit
        // only plays its sound and turns the soldier.
        if (isWait)
        {
            stateComponent.soldierAttacked();
            period = animationCompontent.playAttackedAnimation();
        }

        if (heroComponent != null)
        {
            Vector3 tmpvector = heroComponent.transform.position;
            // Zeroing y keeps the turn level instead of tilting toward the hero's height.
            tmpvector.y = 0;
            myTransform.LookAt(tmpvector);
        }

        yield return new WaitForSeconds(period);
        if (isWait)
        {
            // Ending the hit returns to Stay with Attack locked for e_attackperiod.
            stateComponent.soldierAttackedFinished(info.e_attackperiod);
        }
    }
}
