/*
 * Runs an automatic tower that picks the first enemy its footprint finds within attack radius,
 * plays an attack animation, and spawns an arrow halfway through it. A small state machine gates
 * the loop: Update only looks for targets in Normal, an attack switches to Attacking, and timed
 * Invoke calls move the tower to Waiting when the animation ends and back to Normal after the
 * extra b_period cooldown. Taking damage plays a spark effect and shows a floating damage number.
 * At zero hit points the tower switches to Dieing, which makes the pending Invoke callbacks return
 * early, and it is destroyed when the die animation ends.
 */
using UnityEngine;

public class FixTowerComponent : BuildComponent {

    enum TowerState { Normal, Attacking, Waiting, Dieing, Dead };

    private GameObject arrowResource;

    private ArrowTarget target = new ArrowTarget();

    private GameObject sparkObj;

    private TowerState state;

    private string AttackAnimationName = "Attack";
    private string StayAnimationName = "Stay";
    private string DieAnimationName = "Die";

	// Use this for initialization
	void Start () {
        myTransform = transform;

        // A spark effect is parented under the tower and kept idle until a hit starts it.
        sparkObj = Instantiate(Resources.Load("Effects/Prefabs/Spark")) as GameObject;
        sparkObj.transform.parent = myTransform;
        // The prefab's spawn position is reused as its offset relative to the tower.
        sparkObj.transform.localPosition = sparkObj.transform.position;
        sparkObj.transform.localRotation = Quaternion.identity;

        sparkObj.animation.playAutomatically = false;

        playStayAnimation();
	}
	
	// Update is called once per frame
	void Update () {
        // The blood check keeps a tower that has no hit points left from choosing a target.
        if (state == TowerState.Normal && blood > 0)
        {
             checkTask();
        }
	}

    private void checkTask()
    {
        if (footPrintComponent != null)
        {
            System.Collections.Generic.List<GameObject> enemyList = footPrintComponent.getEnemyInRange(info.b_attackradius);

            if (enemyList == null)
            {
                return;
            }

            // Only the first enemy in the list is attacked; the break ends the loop after one
            // pass.
            foreach (GameObject enemy in enemyList)
            {
                physicalAttacked(enemy);
                break;
            }
        }
    }

    /// <summary>
    /// This GameObject overload is the tower's own attack, separate from the override below that
    /// handles the tower being hit.
    /// </summary>
    private void physicalAttacked(GameObject enemy)
    { 
        if (enemy == null)
        {
            return;
        }
        
        target.enemy = enemy.transform;
        target.pos = enemy.transform.position;

        float period = playAttackAnimation();

        // With a 1.2 s attack clip and b_period of 2, the arrow appears at 0.6 s, the tower idles
        // at 1.2 s and can attack again at 3.2 s; if the clip was already playing, its length
        // comes back as 0 and only b_period delays the next attack.
        Invoke("showArrow", period / 2);
        Invoke("wait", period);
        Invoke("normal", period + info.b_period);

        // Attacking stops Update from choosing another target until normal runs.
        state = TowerState.Attacking;
    }

    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        
        AttackResult result = new AttackResult();

        needUpdateBlood = true;
        blood -= objectInfo.force;

        result.demage = objectInfo.force;
        if (!sparkObj.animation.isPlaying)
        {
            sparkObj.animation.Play();
        }

        MenuManager.getMenuManager().showAttackText(myTransform.position, objectInfo.force);

        if (blood <= 0)
        {
            // Clearing isAttackAble and entering Dieing stop the bar updates and make the queued
            // wait, normal and showArrow calls return early, so the tower cannot fire while its
            // die clip plays.
            needUpdateBlood = false;
            isAttackAble = false;
            state = TowerState.Dieing;
            Destroy(gameObject, playDieAnimation());
        }
        else
        {
            AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);
        }

        return result;
    }

    private void wait()
    {
        if (state == TowerState.Dieing || state == TowerState.Dead)
        {
            return;
        }
        state = TowerState.Waiting;
        playStayAnimation();
    }

    public override void normal()
    {
        if (state == TowerState.Dieing || state == TowerState.Dead)
        {
            return;
        }
        state = TowerState.Normal;
        playStayAnimation();
    }

    private void showArrow(){
        if (state == TowerState.Dieing || state == TowerState.Dead)
        {
            return;
        }
        if (arrowResource == null)
        {
            arrowResource = Resources.Load("Weapons/Prefabs/Arrow") as GameObject;
        }

        GameObject arrowObj = Instantiate(arrowResource) as GameObject;
        // The arrow spawns 6 units above the tower's origin.
        arrowObj.transform.position = myTransform.position + new Vector3(0, 6, 0);

        arrowObj.name = "Arrow";
    }

    private float playStayAnimation()
    {
        // Restarts the clip only when it isn't already playing and returns its length; otherwise
        // it returns 0.
        if (!animation.IsPlaying(StayAnimationName))
        {
            animation[StayAnimationName].wrapMode = WrapMode.Loop;
            animation.Play(StayAnimationName);
            return animation[StayAnimationName].length;
        }
        return 0;
    }

    private float playAttackAnimation()
    {
        if (!animation.IsPlaying(AttackAnimationName))
        {
            // WrapMode.Once lets the attack clip end so wait can switch back to the looping stay
            // clip.
            animation[AttackAnimationName].wrapMode = WrapMode.Once;
            animation.Play(AttackAnimationName);
            return animation[AttackAnimationName].length;
        }
        return 0;
    }

    private float playDieAnimation()
    {
        // The returned length becomes the delay of the Destroy call, so the object lasts exactly
        // as long as the die clip.
        if (!animation.IsPlaying(DieAnimationName))
        {
            animation[DieAnimationName].wrapMode = WrapMode.Once;
            animation.Play(DieAnimationName);
            return animation[DieAnimationName].length;
        }
        return 0;
    }
}
