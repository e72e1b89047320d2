/*
 * Fires a single projectile from the weapon spawn point toward the current target and hands it to
 * a MagicChainComponent. The coroutine finishSkillEffect then polls until isNoArrow turns true,
 * optionally runs the caster's follow-up skill, and removes this component. ShowEffect aims the
 * bind point at the hero, or else at the stored target, and plays the thrown effect there.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillMagicChain : ThrownGoodsSillLogic
{
    /// <summary>
    /// finishSkillEffect keeps waiting until this is true, and nothing in this class sets it.
    /// </summary>
    public bool isNoArrow = false;
    public bool isSkill = false;

    public override void showSkillEffect()
    {
        Vector3 currPoi = new Vector3(0, 0, 0);
        Vector3 currDir = new Vector3(0, 0, 0);
        currPoi = targetTramform.position;
        Vector3 temp = targetTramform.position - myTransform.position;
        currDir = temp.normalized;
        GameObject arrow = Instantiate(arrowResource) as GameObject;
        arrow.transform.position = weaponBornTransfrom.position;
        arrow.transform.forward = currDir;
        arrow.name = "Arrow";

        // Each child MeshRenderer of the spawned arrow is disabled, so the arrow object carries no
        // visible mesh.
        MeshRenderer[] meshRenders = arrow.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mesh in meshRenders)
        {
            mesh.renderer.enabled = false;
        }

        MagicChainComponent magicComponent = arrow.AddComponent<MagicChainComponent>();

        // The component receives the target position captured above, the caster's position and
        // transform, and this skill logic as an argument.
        magicComponent.init(currPoi, myTransform.position, myTransform, 16.0f, this, camp);

    }

    public void Update()
    {
    }

    public override IEnumerator finishSkillEffect(float delete)
    {
        // The flag is checked every 0.5 seconds, so cleanup can start up to half a second after it
        // becomes true.
        while (!isNoArrow)
        {
            yield return new WaitForSeconds(0.5f);
        }

        if (isSkill == true)
        {
            LanderlyMagicSkillComponent skillcomponent = myTransform.GetComponent<LanderlyMagicSkillComponent>();
            if (skillcomponent != null)
            {
                // The follow-up skill named by skill.backskill must finish before this component
                // is destroyed.
                yield return StartCoroutine(skillcomponent.callBackSkill(skill.backskill, 0, false));
            }
            isSkill = true;
        }
        Destroy(this);
    }

    public IEnumerator callBackLanderlySkill()
    {
        LanderlyMagicSkillComponent skillcomponent = myTransform.GetComponent<LanderlyMagicSkillComponent>();
        if (skillcomponent != null)
        {
            yield return StartCoroutine(skillcomponent.callBackSkill("EnemySkillFlurry", 0, false));
        }
        else
        {
            yield break;
        }
    }

    public override void ShowEffect()
    {
        Vector3 tempArrive = new Vector3(0, 0, 0);

        if (herocomponent != null)
        {
            targetTramform = herocomponent.gameObject.transform;
        }

        tempArrive = (targetTramform.position - myTransform.position).normalized;

        if (bindTransform == null)
        {
            // The bind point is looked up once by path and then cached in bindTransform.
            bindTransform = myTransform.FindChild(weapnBindPointPath + skill.point);
        }

        bindTransform.forward = tempArrive;
        if (effectObject != null && bindTransform != null)
        {
            ReleaseEffect(skill.thrown, skill.s_period, bindTransform);
        }
    }
}
