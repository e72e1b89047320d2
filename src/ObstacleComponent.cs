/*
 * A destructible obstacle. Each physical hit subtracts its force from blood, plays a hit sound and
 * shows the number. When blood reaches zero it plays Die and destroys itself once the clip has
 * finished.
 */
using UnityEngine;

public class ObstacleComponent : BuildComponent
{
	void Start () {
        myTransform = transform;
	}
	
	void Update () {
	
	}

    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();

        // Once the obstacle is dead, further hits return an empty result and change nothing.
        if(isAttackAble == false)
            return result;

        needUpdateBlood = true;

        blood -= objectInfo.force;
        result.demage = objectInfo.force;

        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);
        MenuManager.getMenuManager().showAttackText(myTransform.position, objectInfo.force);

        if (blood <= 0)
        {
            animation.Play("Die");
            needUpdateBlood = false;
            isAttackAble = false;
            // Invoke calls destory by name after the length of Die, so the clip finishes before
            // the object is removed.
            Invoke("destory", animation["Die"].length);
        }

        return result;
    }

    void destory()
    {
        Destroy(this.gameObject);
    }
}
