using System;using System.Collections;using System.Collections.Generic;using System.Text;using UnityEngine;[RequireComponent(typeof (SoldierAnimationComponent))]
public class EffectShowComponent : MonoBehaviour{
/// <summary>
/// Loaded effect prefabs keyed by the name passed in, without the "Skills/" prefix; entries stay
/// until init clears them.
/// </summary>
private SoldierAnimationComponent animationComponent;private Dictionary<string, UnityEngine.Object>xffectsResource=new Dictionary<string, UnityEngine.Object>();
/// <summary>
/// With no current map and not in a daily task, init never runs, so myTransform and
/// animationComponent stay null and the ReleaseEffect overloads and showSoliderSkilled would fail
/// if called.
/// </summary>
private Transform myTransform;private void Start(){if(Constrant.CurrentMap==null&&!Constrant.isDailyTask){return;}init();}private void Update(){}
private void init(){myTransform=base.transform;animationComponent=base.GetComponent<SoldierAnimationComponent>();xffectsResource.Clear();}public float showSkill(Skill skill){return 0f;}
/// <summary>
/// Plays the hit animation and returns its length, or 0 when the skill has no action. The hit
/// effect attaches to SparkPoint, except the Swim type, which uses HeadPoint. A type that matches
/// none of the five spawns nothing.
/// </summary>
public float showSoliderSkilled(Skill skill){float num=0f;if(!string.IsNullOrEmpty(skill.action)){num=animationComponent.playAnimationByName(skill.action,WrapMode.Once);}Transform transform=base.gameObject.transform.FindChild("body/SparkPoint");if(transform==null){Debug.Log("Hero skillComponent showHeroSkilled get bind point tranform is fail");}string text;if(skill.type.Equals(Constrant.GameTypeRestraint_Wing)){text="Prefabs/Attacked_wind";ReleaseEffect(text,skill.s_period,transform);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Fire)){text="Prefabs/Attacked_fire";ReleaseEffect(text,skill.s_period,transform);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Electric)){text="Prefabs/Attacked_electricity";ReleaseEffect(text,skill.s_period,transform);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Physic)){text="Prefabs/Attacked_physical";ReleaseEffect(text,skill.s_period,transform);}else if(skill.type.Equals(Constrant.GameTypeRestraint_Swim)){text="Prefabs/Attacked_Swim";transform=base.gameObject.transform.FindChild("body/HeadPoint");ReleaseEffect(text,skill.s_period,transform);}return num;}
/// <summary>
/// Spawns the effect at FootPoint's world position, unparented, so it stays put if the unit moves
/// or is destroyed. Always returns 0, and returns early when FootPoint is missing.
/// </summary>
public float showSoliderChangeEffect(Skill skill){float result=0f;Transform transform=base.gameObject.transform.FindChild("body/FootPoint");if(transform==null){Debug.Log("Hero skillComponent showHeroSkilled get bind point tranform is fail");return 0f;}string name="Prefabs/"+skill.effect;ReleaseEffect(name,skill.s_period,transform.position);return result;}
/// <summary>
/// Parented to this unit with no lifetime, so the effect lives until it removes itself or the unit
/// is destroyed.
/// </summary>
public void ReleaseEffect(string name){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject gameObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;gameObject.transform.parent=myTransform;gameObject.transform.localPosition=Vector3.zero;gameObject.transform.localRotation=Quaternion.identity;gameObject.name=name;}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// The effect is destroyed leftTime seconds after it appears, so it is visible for leftTime, not
/// delays plus leftTime. It is spawned only when the caller starts this as a coroutine.
/// </summary>
public IEnumerator ReleaseEffectWithDelay(string name,float delays,float leftTime){yield return new WaitForSeconds(delays);UnityEngine.Object obj=getEffectResource(name);if(obj!=null){GameObject xffectObj=UnityEngine.Object.Instantiate(obj) as GameObject;xffectObj.transform.parent=myTransform;xffectObj.transform.localPosition=Vector3.zero;xffectObj.transform.localRotation=Quaternion.identity;xffectObj.name=name;yield return new WaitForSeconds(leftTime);UnityEngine.Object.Destroy(xffectObj);}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// The effect is placed in world space and never destroyed here.
/// </summary>
public IEnumerator ReleaseEffectWithDelay(string name,float delays,Vector3 targetPoint){yield return new WaitForSeconds(delays);UnityEngine.Object obj=getEffectResource(name);if(obj!=null){GameObject xffectObj=UnityEngine.Object.Instantiate(obj) as GameObject;xffectObj.transform.position=targetPoint;xffectObj.name=name;}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// Destroy with a delay ends the effect after lifeTime seconds even if the unit survives.
/// </summary>
public void ReleaseEffect(string name,float lifeTime){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject gameObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;gameObject.transform.parent=myTransform;gameObject.transform.localPosition=Vector3.zero;gameObject.transform.localRotation=Quaternion.identity;gameObject.name=name;effectResource=null;UnityEngine.Object.Destroy(gameObject,lifeTime);}else{Debug.LogError("The effect:"+name+" not found");}}
public void ReleaseEffect(string name,float lifeTime,Vector3 targetPoint){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject gameObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;gameObject.transform.position=targetPoint;gameObject.name=name;effectResource=null;UnityEngine.Object.Destroy(gameObject,lifeTime);}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// Follows flowTarget as its child. A null flowTarget leaves it at the scene root at the origin.
/// </summary>
public void ReleaseEffect(string name,float lifeTime,Transform flowTarget){UnityEngine.Object effectResource=getEffectResource(name);if(effectResource!=null){GameObject gameObject=UnityEngine.Object.Instantiate(effectResource) as GameObject;gameObject.transform.parent=flowTarget;gameObject.transform.localPosition=Vector3.zero;gameObject.transform.localRotation=Quaternion.identity;gameObject.name=name;effectResource=null;UnityEngine.Object.Destroy(gameObject,lifeTime);}else{Debug.LogError("The effect:"+name+" not found");}}
/// <summary>
/// Only successful loads are cached, so a missing name calls Resources.Load again on every request.
/// </summary>
public UnityEngine.Object getEffectResource(string name){if(!xffectsResource.ContainsKey(name)){UnityEngine.Object @object=Resources.Load("Skills/"+name);if(@object!=null){xffectsResource.Add(name,@object);}else{return null;}}return xffectsResource[name];}
}
