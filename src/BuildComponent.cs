/*
 * Gives a building hit points that fall with each physical or magic hit, keeps a blood-bar widget
 * in step with them each late frame, and removes the building once they reach zero. init must run
 * first: it loads hit points and the attack timer from the BuildInfo, adds a footprint component
 * tied to the camp, and looks up the head point where the bar is anchored. LateUpdate then creates
 * the bar on demand and feeds it the remaining fraction, or destroys it once hit points are gone.
 * Both attack overrides share the same path: subtract the force, then check for death and report
 * it to the scene manager.
 */
using UnityEngine;
using System.Collections;

public class BuildComponent : MilitaryObject {

	protected int blood;
    protected float attackLeftTime;
    protected BuildInfo info;
    protected Transform myTransform;
    protected RoleFootPrintComponent footPrintComponent;
    protected SoldierAnimationComponent animationCompontent;
    protected BloodBarListener bloodListener;

    protected bool needUpdateBlood;

    private Transform showBindPoint;

	// Update is called once per frame
	void LateUpdate () {
        // Skips all bar work while no map is loaded, unless a daily task is running.
        if (Constrant.CurrentMap == null && !Constrant.isDailyTask)
        {
            return;
        }

        if (blood <= 0)
        {
            hideBlood();
        }
        else
        {
            showBlood();
        }
	}

    public virtual void init(BuildInfo theInfo, SimpleRTS.Camp theCamp)
    {
        info = theInfo;
        // Starts at full health, so the first bar update shows a fraction of 1.
        blood = info.b_maxblood;
        attackLeftTime = info.b_period;

        // The footprint component is added here rather than expected on the prefab; showBlood
        // later reads its camp, so the bar depends on init having run.
        footPrintComponent = gameObject.AddComponent<RoleFootPrintComponent>();

        animationCompontent = gameObject.GetComponent<SoldierAnimationComponent>();

        footPrintComponent.init(theCamp);
        myTransform = transform;
        findBindPoint();
    }

    private void findBindPoint()
    {
        // Yields null if the model has no such child; showBlood passes the result on either way.
        showBindPoint = myTransform.FindChild("body/HeadPoint");
    }

    protected virtual void showBlood()
    {
        if (bloodListener == null)
        {
            if (showBindPoint != null)
            {
                bloodListener = MenuManager.getMenuManager().showBlood(showBindPoint, Vector3.zero, true,footPrintComponent.camp);
            }
            else
            {
                bloodListener = MenuManager.getMenuManager().showBlood(showBindPoint, Vector3.zero, true, footPrintComponent.camp);
            }
        }

        // blood * 1.0f forces float division, so for example 30 of 120 gives 0.25 rather than the
        // integer result 0.
        bloodListener.updateValue(blood * 1.0f / info.b_maxblood);
    }

    private void hideBlood()
    {
        if (bloodListener != null)
        {
            // Clearing the field after destroying the widget lets a later showBlood create a fresh
            // one.
            Destroy(bloodListener.gameObject);
            bloodListener = null;
        }
    }

    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult tmpResult = new AttackResult();

        // A null info deals no damage but still runs the death check below.
        if (objectInfo != null)
        {
            blood -= objectInfo.force;
            tmpResult.demage = objectInfo.force;
        }
        if (blood <= 0)
        {
            StartCoroutine(showDeadEffect());
            SceneManager.getSceneManager().BuildDead();
            Destroy(gameObject);
        }
        
        return tmpResult;
    }

    public IEnumerator showDeadEffect()
    {
        if (animationCompontent != null)
        {
            // Waits as long as playDieAnimation reports the die clip runs.
            float period = animationCompontent.playDieAnimation();
            yield return new WaitForSeconds(period);
        }

        yield return 0;
    }

    public override AttackResult magicAttacked(AttackInfo objectInfo)
    {
        AttackResult tmpResult = new AttackResult();

        if (objectInfo != null)
        {
            blood -= objectInfo.force;
            tmpResult.demage = objectInfo.force;
        }
        if (blood <= 0)
        {
            StartCoroutine(showDeadEffect());
            SceneManager.getSceneManager().BuildDead();
            Destroy(gameObject);
        }

        return tmpResult;
    }
}
