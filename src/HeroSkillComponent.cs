/*
 * Plays hero skill visuals. showSkill picks one show method by the skill's key, and that method
 * plays an animation through HeroAnimationComponent, adds a skill-logic component (for most skills
 * only when isShow is false), plays a sound through AudioManager and spawns an effect prefab. All
 * effect spawning goes through getEffectResource, which loads prefabs from Resources and caches
 * them by name in xffectsResource. init must run before any show call, because it sets myTransform
 * and animationComponent. Show methods return a float time the caller can use for timing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// HeroAnimationComponent is guaranteed to exist because init fetches it with GetComponent and most
/// show methods call it.
/// </summary>
[RequireComponent(typeof(HeroAnimationComponent))]
public class HeroSkillComponent : MonoBehaviour
{
	//用来区分主信显示人物还是从另外一台PC来显示前端
	public bool isShow;

	/// <summary>
	/// Set in init and null until then.
	/// </summary>
	HeroAnimationComponent animationComponent;
	/// <summary>
	/// Used as the parent for effects that should follow the hero.
	/// </summary>
	Transform myTransform;
	//加载特效资源容器
	Dictionary<string, UnityEngine.Object> xffectsResource = new Dictionary<string, UnityEngine.Object>();


	void Start ()
	{
		// When Constrant.baseInfo is null, init is skipped and the cached references stay null, so
		// show methods must not be called in that state.
		if(Constrant.baseInfo == null)
		{
			return;
		}
		init ();
	}


	// Update is called once per frame
	void Update ()
	{
	
	}

	void init()
	{
		myTransform = transform;
		animationComponent = GetComponent<HeroAnimationComponent> ();
		// Emptying the cache makes a re-init reload every effect prefab.
		xffectsResource.Clear ();
	}

	/// <summary>
	/// The key is compared with each Constrant skill name in turn and the first match wins. A key
	/// that matches none plays nothing and returns 0.
	/// </summary>
	public float showSkill(Skill skill)
	{
		string key = skill.key;

		if(Constrant.SkillFlameName.Equals(key))
		{
			return showFlameSkill(skill);
		}
		else if(Constrant.SkillArmorUpName.Equals(key))
		{
			return showArmorupSkill(skill);
		}
		else if(Constrant.SkillLandChopName.Equals(key))
		{
			return showLandSchopSkill(skill);
		}
		else if(Constrant.SkillWhirlwindName.Equals(key))
		{
			return showWhirlWindSkill(skill);
		}
		else if(Constrant.SkillRebound.Equals(key))
		{
			return showReboundSkill(skill);
		}
		else if(Constrant.SkillRapidflash.Equals(key))
		{
			return showRapidflashSkill(skill);
		}
		else if(Constrant.SkillBloodthirsty.Equals(key))
		{
			return showBloodthirstySkill(skill);
		}
		else if(Constrant.SkillArrowelEctricity.Equals(key))
		{
			return showArrowEctricitySkill(skill);
		}
		else if(Constrant.SkillGodMode.Equals(key))
		{
			return showGodModeSkill(skill);
		}
		else
		{
			return 0;
		}
	}
    /// <summary>
    /// 显示神之技能的最终技能
    /// </summary>
    /// <returns></returns>
    public float showGodFinishSkill()
    {
        // The effect is destroyed after 3.2 seconds, and the same value is returned so the caller
        // waits exactly as long as the effect lives.
        ReleaseEffect("Hero/Prefabs/GodmodeOver", 3.2f);
        return 3.2f;
    }

	public float showArmorupSkill(Skill skill)
	{
		if(!string.IsNullOrEmpty (skill.action))
		{
			animationComponent.playAnimationByName(skill.action);
		}

		// Unlike the other skills, the armor component is added whether or not isShow is set. The
		// method returns 0, so callers get no wait time from it.
		ArmorupSkillComponent component = this.gameObject.AddComponent<ArmorupSkillComponent> ();
		component.init (skill, 0f);

		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillArmorup, false, 0);

		ReleaseEffect("Hero/Prefabs/" + skill.effect, skill.s_period);

		return 0f;
	}

	/// <summary>
	/// 烈火地狱 技能显示 包括动画 特效， 声音等
	/// </summary>
	/// <param name="skill">Skill.</param>
	public float showFlameSkill(Skill skill)
	{
		//播放动作
		if(!string.IsNullOrEmpty (skill.action))
		{
			animationComponent.playAnimationByName(skill.action);
		}
		// The returned time comes from playSkillAnimation, not from the named action played above.
		float actionTime = animationComponent.playSkillAnimation ();

		// With isShow set, only visuals play, and the gameplay component is left to the other
		// side.
		if( !isShow )
		{
			FireHellComponent component = this.gameObject.AddComponent<FireHellComponent>();
			component.init (skill);
		}

		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillFlame, false, 0);

		ReleaseEffect("Hero/Prefabs/" + skill.effect, skill.s_period);

		return actionTime;
	}
	/// <summary>
	/// 旋风斩技能显示
	/// </summary>
	public float showWhirlWindSkill(Skill skill)
	{
		//播放动作
		if(!string.IsNullOrEmpty (skill.action))
		{
            // The animation loops, so the skill's length is taken from s_period rather than from
            // the clip.
            animationComponent.playAnimationByName(skill.action, WrapMode.Loop);
		}

		float leftTime = skill.s_period;

		if( !isShow )
		{
			WhirlwindSkillComponent component = this.gameObject.AddComponent<WhirlwindSkillComponent>();
			component.init (skill, leftTime);
		}

		// The sound is started looping and is stopped by the coroutine below after leftTime
		// seconds.
		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillWhirlWind, true, 0);

		ReleaseEffect("Hero/Prefabs/" + skill.effect, leftTime);

		StartCoroutine(AudioManager.getAudioManager().stopHeroSKillSound (leftTime));
		return leftTime;
	}
	/// <summary>
	/// 大地斩击技能显示
	/// </summary>
	public float showLandSchopSkill(Skill skill)
	{
		float actionTime = 0;
		if(!string.IsNullOrEmpty (skill.action))
		{
			actionTime=animationComponent.playAnimationByName(skill.action);
		}

		if( !isShow )
		{
			LandchopSkillComponent component = this.gameObject.AddComponent<LandchopSkillComponent>();
			// The component receives the animation length, which is 0 when the skill has no
			// action.
			component.init (skill, actionTime);
		}

		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillLandSchop, false, 0);

		// The effect appears halfway through the animation and lives s_period seconds. For
		// example, actionTime 1.2 spawns it at 0.6 s, while an empty action gives a delay of 0 and
		// spawns it at once.
		StartCoroutine(ReleaseEffectWithDelay ("Hero/Prefabs/" + skill.effect, actionTime / 2, skill.s_period));
		return actionTime;
	}
	/// <summary>
	/// 反弹技能显示
	/// </summary>
	public float showReboundSkill(Skill skill)
	{
		float actionTime = 0;
		//播放动作
		if(!string.IsNullOrEmpty (skill.action))
		{
			actionTime = animationComponent.playAnimationByName(skill.action);
		}
		if (!isShow)
		{ 
			ReboundSkillComponent component = this.gameObject.AddComponent<ReboundSkillComponent>();
			component.init (skill);
		}

		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillRebound, false, 0);
		// Same half-animation delay as the land-chop skill.
		StartCoroutine(ReleaseEffectWithDelay ("Hero/Prefabs/" + skill.effect, actionTime / 2, skill.s_period));

		return actionTime;
	}
	/// <summary>
	/// 惊鸿技能显示
	/// </summary>
	public float showRapidflashSkill(Skill skill)
	{
		float actionTime = 0;
		//播放动作
		if(!string.IsNullOrEmpty (skill.action)) {
			// This is the length of a looping clip, and it is used only when isShow is set.
			actionTime = animationComponent.playAnimationByName(skill.action , UnityEngine.WrapMode.Loop);
		}
			
		if (!isShow)
		{	
			RapidFlashSKillComponent component = this.gameObject.AddComponent<RapidFlashSKillComponent>();
			// Without isShow, the component's init result replaces the animation length as the
			// skill duration.
			actionTime=component.init (skill);
		}

		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillRapidflash, false, 0);

		// The effect starts immediately and lasts as long as the returned duration.
		StartCoroutine(ReleaseEffectWithDelay ("Hero/Prefabs/" + skill.effect, 0, actionTime));

		return actionTime;
	}

	/// <summary>
	/// 神之模式技能显示
	/// </summary>
	public float showGodModeSkill(Skill skill)
	{
		float actionTime = 0;
		//播放动作
		if(!string.IsNullOrEmpty (skill.action))
		{
			// The returned value is the clip length, while the effect below lasts s_period
			// instead.
			actionTime = animationComponent.playAnimationByName(skill.action, WrapMode.Loop);
		}

		if (!isShow)
		{	
			GodModeSKillComponent component = this.gameObject.AddComponent<GodModeSKillComponent>();
			component.init (skill);
		}

		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillGodMode, false, 0);

		StartCoroutine(ReleaseEffectWithDelay ("Hero/Prefabs/" + skill.effect, 0, skill.s_period));

		return actionTime;
	}

	/// <summary>
	/// 嗜血狂暴技能显示
	/// </summary>
	public float showBloodthirstySkill(Skill skill)
	{
		float actionTime = 0;
		//播放动作
		if(!string.IsNullOrEmpty (skill.action))
		{
			actionTime=animationComponent.playAnimationByName(skill.action);
		}
		if (!isShow)
		{ 
			BloodthirstySkillComponent component = this.gameObject.AddComponent<BloodthirstySkillComponent>();
			component.init (skill);
		}
		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillBloodthirsty, false, 0);

		// Effect delayed by half the animation, lasting s_period.
		StartCoroutine(ReleaseEffectWithDelay ("Hero/Prefabs/" + skill.effect, actionTime / 2, skill.s_period));
		return actionTime;
	}
	/// <summary>
	/// 箭雨电然技能显示
	/// </summary>
	public float showArrowEctricitySkill(Skill skill)
	{
		float actionTime = 0;
		//播放动作
		if(!string.IsNullOrEmpty (skill.action))
		{
			actionTime=animationComponent.playAnimationByName(skill.action);
		}
		if (!isShow)
		{
			ArrowElectricitySkillComponent component = this.gameObject.AddComponent<ArrowElectricitySkillComponent>();
			component.init (skill);
		}
		AudioManager.getAudioManager().playHeroSkillSound (AudioManager.HeroSkillArrowEctricity, false, 0);
		// Effect delayed by half the animation, lasting s_period.
		StartCoroutine(ReleaseEffectWithDelay ("Hero/Prefabs/" + skill.effect, actionTime / 2, skill.s_period));
		return actionTime;
	}

	/// <summary>
	/// 受击技能
	/// </summary>
	/// <returns>The hero skilled.</returns>
	/// <param name="skill">Skill.</param>
	public float showHeroSkilled(Skill skill)
	{
		// Always returns 0. The method only attaches a hit effect to a body point chosen by
		// skill.type.
		float actionTime = 0;
		if(!string.IsNullOrEmpty (skill.action))
		{	
		}

		// A missing SparkPoint aborts every type, including Swim and pickup, which bind elsewhere.
		Transform bindPoint = gameObject.transform.FindChild ("body/SparkPoint");

		if (bindPoint == null)
		{
			UnityEngine.Debug.Log ("Hero skillComponent showHeroSkilled get bind point tranform is fail");
			return 0;
		}

		// The type selects the prefab, and a type matching none of these branches spawns nothing.
		if (skill.type.Equals (Constrant.GameTypeRestraint_Wing))
		{
			//风系
			string prefabName = "Prefabs/Attacked_wind";
			ReleaseEffect(prefabName,skill.s_period,bindPoint);
		}
		else if(skill.type.Equals(Constrant.GameTypeRestraint_Fire))
		{
			//火系
			string prefabName = "Prefabs/Attacked_fire";
			ReleaseEffect(prefabName,skill.s_period,bindPoint);
		}
		else if(skill.type.Equals(Constrant.GameTypeRestraint_Electric))
		{
			//电系
			string prefabName = "Prefabs/Attacked_electricity";
			ReleaseEffect(prefabName,skill.s_period,bindPoint);
		}
		else if(skill.type.Equals(Constrant.GameTypeRestraint_Physic))
		{
			//物理
			string prefabName = "Prefabs/Attacked_physical";
			ReleaseEffect(prefabName,skill.s_period,bindPoint);
		}
		else if(skill.type.Equals(Constrant.GameTypeRestraint_Swim))
		{
			//水系
			string prefabName = "Prefabs/Attacked_Swim";
			// Water hits bind to the head instead of SparkPoint.
			bindPoint = gameObject.transform.FindChild ("body/HeadPoint");
			ReleaseEffect(prefabName,skill.s_period,bindPoint);
		}
		else if(skill.type.Equals(Constrant.PickUpItem))
		{
			//拾取
			string prefabName = "Prefabs/"+Constrant.PickUpItem;
			bindPoint = gameObject.transform.FindChild ("body/FootPoint");
			// Pickup effects last one second, and that value is written into skill.s_period before
			// use.
			skill.s_period = 1f;
			ReleaseEffect(prefabName,skill.s_period,bindPoint);
		}
		return actionTime;
	}

	/// <summary>
	/// No lifetime is set, so the effect stays until something destroys it or its parent hero.
	/// </summary>
	public void ReleaseEffect(string name)
	{
		UnityEngine.Object resource = getEffectResource (name);
		if (resource != null)
		{
			// Parenting with zeroed local position and rotation makes the effect sit on and move
			// with the hero.
			GameObject xffectObj = (GameObject)UnityEngine.Object.Instantiate (resource);
			xffectObj.transform.parent = myTransform;
			xffectObj.transform.localPosition = Vector3.zero;
			xffectObj.transform.localRotation = Quaternion.identity;
			// The instance is named after its resource path.
			xffectObj.name = name;
		}
		else
		{
			Debug.LogError("The effect:"+name+" not found");
		}
	}

	/// <summary>
	/// Must be run through StartCoroutine. After waiting `delays` seconds, the coroutine attaches
	/// the effect to the hero and destroys it leftTime seconds later. A failed load only logs.
	/// </summary>
	public IEnumerator ReleaseEffectWithDelay(string name, float delays, float leftTime)
	{
		yield return new WaitForSeconds(delays);

		UnityEngine.Object resource = getEffectResource (name);
		if (resource != null)
		{
			GameObject xffectObj = (GameObject)UnityEngine.Object.Instantiate (resource);
			xffectObj.transform.parent = myTransform;
			xffectObj.transform.localPosition = Vector3.zero;
			xffectObj.transform.localRotation = Quaternion.identity;
			xffectObj.name = name;
			yield return new WaitForSeconds(leftTime);
			UnityEngine.Object.Destroy(xffectObj);
		}
		else
		{
			Debug.LogError("The effect:"+name+" not found");
		}
	}

	/// <summary>
	/// This overload places the effect at a fixed world point without a parent and never destroys
	/// it.
	/// </summary>
	public IEnumerator ReleaseEffectWithDelay(string name, float delays, Vector3 targetPoint)
	{
		yield return new WaitForSeconds(delays);

		UnityEngine.Object resource = getEffectResource (name);
		if (resource != null)
		{
			GameObject xffectObj = (GameObject)UnityEngine.Object.Instantiate (resource);
			xffectObj.transform.position = targetPoint;
			xffectObj.name = name;
		}
		else
		{
			Debug.LogError("The effect:"+name+" not found");
		}
	}
		
	/// <summary>
	/// Destroy with a delay lets Unity remove the effect after lifeTime without a coroutine.
	/// </summary>
	public void ReleaseEffect(string name,float lifeTime)
	{
		UnityEngine.Object resource = getEffectResource (name);
		if (resource != null)
		{
		    GameObject xffectObj = (GameObject)UnityEngine.Object.Instantiate (resource);
			xffectObj.transform.parent = myTransform;
			xffectObj.transform.localPosition = Vector3.zero;
			xffectObj.transform.localRotation = Quaternion.identity;
			xffectObj.name = name;

			// Clearing the local does not remove the cached entry in xffectsResource.
			resource = null;
			UnityEngine.Object.Destroy(xffectObj,lifeTime);
		}
		else
		{
			Debug.LogError("The effect:"+name+" not found");
		}
	}
	/// <summary>
	/// The effect stays at targetPoint in world space and does not follow the hero.
	/// </summary>
	public void ReleaseEffect(string name,float lifeTime,Vector3 targetPoint)
	{
		UnityEngine.Object resource = getEffectResource (name);
		if (resource != null)
		{
			GameObject xffectObj = (GameObject)UnityEngine.Object.Instantiate (resource);
			xffectObj.transform.position = targetPoint;
			xffectObj.name = name;

			resource = null;
			UnityEngine.Object.Destroy(xffectObj,lifeTime);
		}
		else
		{
			Debug.LogError("The effect:"+name+" not found");
		}
	}

	/// <summary>
	/// The effect follows flowTarget instead of the hero's own transform.
	/// </summary>
	public void ReleaseEffect(string name,float lifeTime,Transform flowTarget)
	{
		UnityEngine.Object resource = getEffectResource (name);
		if (resource != null)
		{
			GameObject xffectObj = (GameObject)UnityEngine.Object.Instantiate (resource);
			xffectObj.transform.parent = flowTarget;
			xffectObj.transform.localPosition = Vector3.zero;
			xffectObj.transform.localRotation = Quaternion.identity;
			xffectObj.name = name;

			resource = null;
			UnityEngine.Object.Destroy(xffectObj,lifeTime);
		}
		else
		{
			Debug.LogError("The effect:"+name+" not found");
		}       
	}

	/// <summary>
	/// Resource paths get the "Skills/" prefix, so "Hero/Prefabs/X" loads "Skills/Hero/Prefabs/X",
	/// and the cache key is the name without that prefix. Failed loads are not cached, so they are
	/// retried on each call.
	/// </summary>
	public UnityEngine.Object getEffectResource (string name)
	{
		if (!xffectsResource.ContainsKey(name))
		{
			UnityEngine.Object resource = Resources.Load ("Skills/" + name);
			if (resource != null)
			{
				xffectsResource.Add (name, resource);
			}
			else
			{
				return null;
			}
		}
		
		return xffectsResource [name];
	}
}
