/*
 * Spawns skill and hit effect prefabs loaded from Resources under Skills/, caching each loaded
 * resource by name. showSoliderSkilled plays a skill's action animation and chooses a hit effect
 * by the skill's element type, while showSoliderChangeEffect places an effect at the foot point.
 * Both go through the ReleaseEffect overloads, which attach each instance to this object, to a
 * follow target or to a world point, and may destroy it after a lifetime. Start only initializes
 * when a map is set or a daily task is running.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Text;using UnityEngine;[RequireComponent(typeof (SoldierAnimationComponent))]
public class EffectShowComponent : MonoBehaviour{
/// <summary>
/// The cache is keyed by the name passed in, without the Skills/ prefix; only resources that were
/// found are stored.
/// </summary>
private SoldierAnimationComponent animationComponent;private Dictionary<string, UnityEngine.Object>xffectsResource=new Dictionary<string, UnityEngine.Object>();
/// <summary>
/// When Start returns early, myTransform and animationComponent stay unset for every method that
/// uses them.
/// </summary>
private Transform myTransform;private void Start(){if(Constrant.CurrentMap==null&&!Constrant.isDailyTask){return;}init();}private void Update(){}
/// <summary>
/// showSkill does nothing and reports a length of zero.
/// </summary>
private void init(){myTransform=base.transform;animationComponent=base.GetComponent<SoldierAnimationComponent>();xffectsResource.Clear();}public float showSkill(Skill skill){return 0f;}
/// <summary>
/// Returns the action animation's length, or 0 when there is no action. Each element type maps to
/// one prefab that follows SparkPoint; Swim follows HeadPoint instead, and any other type spawns
/// nothing.
/// </summary>
public float showSoliderSkilled(Skill skill){float length=0f;if(!string.IsNullOrEmpty(skill.action)){length=animationComponent.playAnimationByName(skill.action,WrapMode.Once);}Transform bindPoint=base.gameObject.transform.FindChild("body/SparkPoint");if(bindPoint==null){Debug.Log("Hero skillComponent showHeroSkilled get bind point tranform is fail");}string effectName;if(skill.type.Equals(Constrant.GameTypeRestraint_Wing)){effectName="Prefabs/Attacked_wind";ReleaseEffect(effectName,skill.s_period,bindPoint);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Fire)){effectName="Prefabs/Attacked_fire";ReleaseEffect(effectName,skill.s_period,bindPoint);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Electric)){effectName="Prefabs/Attacked_electricity";ReleaseEffect(effectName,skill.s_period,bindPoint);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Physic)){effectName="Prefabs/Attacked_physical";ReleaseEffect(effectName,skill.s_period,bindPoint);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Swim)){effectName="Prefabs/Attacked_Swim";bindPoint=base.gameObject.transform.FindChild("body/HeadPoint");ReleaseEffect(effectName,skill.s_period,bindPoint);}return length;}
/// <summary>
/// The name is "Prefabs/" plus skill.effect. The effect is placed at the foot point's world
/// position without a parent, and the method always returns 0.
/// </summary>
public float showSoliderChangeEffect(Skill skill){Transform footPoint=base.gameObject.transform.FindChild("body/FootPoint");if(footPoint==null){Debug.Log("Hero skillComponent showHeroSkilled get bind point tranform is fail");return 0f;}string name="Prefabs/"+skill.effect;ReleaseEffect(name,skill.s_period,footPoint.position);return 0f;}
/// <summary>
/// Attaches the effect at this object's origin and never destroys it here.
/// </summary>
public void ReleaseEffect(string name){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject effectObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;effectObject.transform.parent=myTransform;effectObject.transform.localPosition=Vector3.zero;effectObject.transform.localRotation=Quaternion.identity;effectObject.name=name;}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// Waits delays seconds, attaches the effect, then destroys it after leftTime more seconds.
/// </summary>
public IEnumerator ReleaseEffectWithDelay(string name,float delays,float leftTime){yield return new WaitForSeconds(delays);UnityEngine.Object obj=getEffectResource(name);if(obj!=null){GameObject xffectObj=UnityEngine.Object.Instantiate(obj) as GameObject;xffectObj.transform.parent=myTransform;xffectObj.transform.localPosition=Vector3.zero;xffectObj.transform.localRotation=Quaternion.identity;xffectObj.name=name;yield return new WaitForSeconds(leftTime);UnityEngine.Object.Destroy(xffectObj);}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// Places the effect at a world point after the delay and leaves it alive.
/// </summary>
public IEnumerator ReleaseEffectWithDelay(string name,float delays,Vector3 targetPoint){yield return new WaitForSeconds(delays);UnityEngine.Object obj=getEffectResource(name);if(obj!=null){GameObject xffectObj=UnityEngine.Object.Instantiate(obj) as GameObject;xffectObj.transform.position=targetPoint;xffectObj.name=name;}else{Debug.LogError("The effect:"+name+" not found");}}
public void ReleaseEffect(string name,float lifeTime){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject effectObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;effectObject.transform.parent=myTransform;effectObject.transform.localPosition=Vector3.zero;effectObject.transform.localRotation=Quaternion.identity;effectObject.name=name;effectResource=null;UnityEngine.Object.Destroy(effectObject,lifeTime);}else{Debug.LogError("The effect:"+name+" not found");}}
public void ReleaseEffect(string name,float lifeTime,Vector3 targetPoint){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject effectObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;effectObject.transform.position=targetPoint;effectObject.name=name;effectResource=null;UnityEngine.Object.Destroy(effectObject,lifeTime);}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// Parented to flowTarget, so the effect moves with that transform until lifeTime runs out.
/// </summary>
public void ReleaseEffect(string name,float lifeTime,Transform flowTarget){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject effectObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;effectObject.transform.parent=flowTarget;effectObject.transform.localPosition=Vector3.zero;effectObject.transform.localRotation=Quaternion.identity;effectObject.name=name;effectResource=null;UnityEngine.Object.Destroy(effectObject,lifeTime);}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// A failed load is not cached, so each later call with that name tries Resources.Load again.
/// </summary>
public UnityEngine.Object getEffectResource(string name){if(!xffectsResource.ContainsKey(name)){UnityEngine.Object effectResource=Resources.Load("Skills/"+name);if(effectResource!=null){xffectsResource.Add(name,effectResource);}else{return null;}}return xffectsResource[name];}
}
