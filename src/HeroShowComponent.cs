/*
 * Shows an equipped hero model and plays attack and skill animations on it. startloadHero loads
 * the armor bundle and instantiates it as the hero body. It then attaches a copy of the weapon to
 * each prop bone it finds and parents the model under this object. Last, it hands the model to the
 * animation component, which the skill and attack playback rely on. showHeroSkill clears old
 * effects, plays the skill, and schedules finishSkill to return to the stay pose and stop the
 * skill sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(HeroAnimationComponent))]
[RequireComponent(typeof(HeroSkillComponent))]
public class HeroShowComponent : MonoBehaviour {

    GameObject mScene;
    GameObject mapObj;
    GameObject heroObj;
    public float time;
    private Transform myTransform;
    private HeroSkillComponent skillComponent;
    private HeroAnimationComponent animationComponent;
    private List<string> actionShows = new List<string>();
    /// <summary>
    /// When base info is missing nothing is set up, so the component references stay null and no
    /// animation starts.
    /// </summary>
    void Start() {
        if (Constrant.baseInfo == null) {
            return;
        }
        myTransform = transform;
        skillComponent = GetComponent<HeroSkillComponent>();
        skillComponent.isShow = true;
        animationComponent = GetComponent<HeroAnimationComponent>();
        actionShows.Add(Constrant.SkillArmorUpName);
        actionShows.Add(Constrant.SkillArrowelEctricity);
        actionShows.Add(Constrant.SkillBloodthirsty);
        actionShows.Add(Constrant.SkillFlameName);
        actionShows.Add(Constrant.SkillGodMode);
        actionShows.Add(Constrant.SkillLandChopName);
        actionShows.Add(Constrant.SkillRapidflash);
        actionShows.Add(Constrant.SkillRebound);
        actionShows.Add(Constrant.SkillWhirlwindName);
        showAttackAnimation();
    }
    // Update is called once per frame
    void Update() {
    }
    public void showAttackAnimation() {
        StartCoroutine(showAllAttackAnimation());        
    }
    IEnumerator showStayAnimation() {
        animationComponent.playStayAnimation();
        yield return new WaitForSeconds(6);
    }
    IEnumerator showRunAnimation() {
        animationComponent.playRunAnimation();
        yield return new WaitForSeconds(3);
    }
    /// <summary>
    /// Plays attack animations 0 to 3 in order, waiting after each for the length that
    /// playAttackAnimation returns.
    /// </summary>
    IEnumerator showAllAttackAnimation() {
        float period = animationComponent.playAttackAnimation(0);
        yield return new WaitForSeconds(period);
        period = animationComponent.playAttackAnimation(1);
        yield return new WaitForSeconds(period);
        period = animationComponent.playAttackAnimation(2);
        yield return new WaitForSeconds(period);
        period = animationComponent.playAttackAnimation(3);
        yield return new WaitForSeconds(period);
    }
    /// <summary>
    /// Uses the first level entry of the skill. If the skill has a positive s_period and showSkill
    /// returns 0, the attack sequence plays and finishSkill runs after s_period capped at 5 seconds
    /// (8 gives 5, 3 gives 3). If showSkill returns a non-zero time, that time is used uncapped.
    /// With s_period at 0 or below, the returned time is capped at 5.
    /// </summary>
    public void showHeroSkill(string key) {
        deleteXffects();
        Skill skill = Constrant.baseInfo.skills[key][0];
        float period = skillComponent.showSkill(skill);
        if (skill.s_period > 0) {
            if (period == 0) {
                showAttackAnimation();
                period = skill.s_period > 5 ? 5 : skill.s_period;
            }
            Invoke("finishSkill", period);
        } else {
            period = period > 5 ? 5 : period;
            Invoke("finishSkill", period);
        }
    }
    private void finishSkill() {
        animationComponent.playStayAnimation();        
        deleteXffects();
        StartCoroutine(AudioManager.getAudioManager().stopHeroSKillSound(0));
    }
    public void normalState() {
        animationComponent.playStayAnimation();
        deleteXffects();
    }
    /// <summary>
    /// Destroys the GameObject of every XffectComponent under this object, including ones inside
    /// the hero model.
    /// </summary>
    private void deleteXffects() {
        XffectComponent[] fs = GetComponentsInChildren<XffectComponent>();
        for (int i = 0; i < fs.Length; i++) {
            Destroy(fs[i].gameObject);
        }
    }
    public IEnumerator startloadHero(string weaponid, int weaponLevel, string armorid, int armorLevel) {
        // Destroys the previous model before building a new one and asks Unity to unload assets
        // nothing references any more.
        if (heroObj != null) {
            Destroy(heroObj);            
            Resources.UnloadUnusedAssets();            
        }
        // Levels are 1-based, so level 1 reads index 0 of the armor's level list.
        string assetName = Constrant.baseInfo.armors[armorid][armorLevel - 1].asset;
        yield return StartCoroutine(AssetsManager.getAssetsManager().loadAsset(assetName));        
        AssetBundle assetBundle = AssetsManager.getAssetsManager().getAsset(assetName);
		if (assetBundle != null && assetBundle.mainAsset != null) {
			heroObj = Instantiate(assetBundle.mainAsset) as GameObject;
		}
        // If the armor bundle gave no model, the weapon is not loaded and the animation component
        // is not re-initialized.
        if (heroObj == null) {
            yield break;
        }
        assetName = Constrant.baseInfo.weapons[weaponid][weaponLevel - 1].asset;
        yield return StartCoroutine(AssetsManager.getAssetsManager().loadAsset(assetName));
        assetBundle = AssetsManager.getAssetsManager().getAsset(assetName);
		if (assetBundle != null && assetBundle.mainAsset != null) {            
            // A copy is attached to each of the two prop bones that exists, named weapon and
            // weapon1, at zero local offset and rotation.
            if (heroObj.transform.Find("Bip01/Bip01 Prop1") != null) {
                GameObject weaponObj = Instantiate(assetBundle.mainAsset) as GameObject;
                weaponObj.transform.parent = heroObj.transform.Find("Bip01/Bip01 Prop1");
                weaponObj.transform.localPosition = Vector3.zero;
                weaponObj.transform.localRotation = Quaternion.identity;
                weaponObj.name = "weapon";
            }
            if (heroObj.transform.Find("Bip01/Bip01 Prop2") != null) {
                GameObject weaponObj = Instantiate(assetBundle.mainAsset) as GameObject;
                weaponObj.transform.parent = heroObj.transform.Find("Bip01/Bip01 Prop2");
                weaponObj.transform.localPosition = Vector3.zero;
                weaponObj.transform.localRotation = Quaternion.identity;
                weaponObj.name = "weapon1";
            }
        }
        heroObj.transform.parent = myTransform;
        heroObj.transform.localPosition = Vector3.zero;
        heroObj.transform.localRotation = Quaternion.identity;
        // Sets the model's legacy animation to loop and play on its own before the animation
        // component takes it over.
        heroObj.animation.wrapMode = WrapMode.Loop;
        heroObj.animation.playAutomatically = true;
        animationComponent.init(heroObj.transform);        
    }
}
