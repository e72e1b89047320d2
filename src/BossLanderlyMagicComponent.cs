/*
 * A boss enemy that, when hit, may cast an area skill once its health is low, and then may play a
 * hit reaction and a knockback. Start replaces any existing skill component with a
 * LanderlyMagicSkillComponent, and soldierAttacked later looks up that same component by type to
 * cast the skill. The hit reaction only runs when isWait is set: it puts the state into attacked
 * and clears isNoBreakSkill for the length of the animation.
 */
using System.Collections;using UnityEngine;using System.Collections.Generic;
public class BossLanderlyMagicComponent: NewSoldierComponent{
protected override IEnumerator soldierAttacked(AttackInfo objectInfo,bool isWait=false,bool isback=false){
if(!isAttackAble){Debug.Log("IEnumerator soldierAttacked TTTTTTTTTTTTTTTTTT");yield break;}
naviComponent.CancelActiveRequest();
// The threshold is 40% of max blood rounded up, so e_blood 95 gives 38; the skill is only rolled
// for below it.
int tmpblood=Mathf.CeilToInt(info.e_blood*0.4f);
if(blood<tmpblood){
int rand=Random.Range(0,101);
// Random.Range(0,101) returns 0 to 100, so this passes for 41 of the 101 values. The skill is
// started without waiting for it, and casting it also drops the hit reaction.
if(rand>=0&&rand<=40){
isWait=false;
LanderlyMagicSkillComponent skillcomponent=myTransform.GetComponent<LanderlyMagicSkillComponent>();
if(skillcomponent!=null){
StartCoroutine(skillcomponent.callBackSkill("EnemySkillBlowAOE"));
}
}
}
float period=0f;
if(isWait){
stateComponent.soldierAttacked();
isNoBreakSkill=false;
period=animationCompontent.playAttackedAnimation();
}
Vector3 attrackDirection=myTransform.position-objectInfo.objectTranform.position;
if(heroComponent!=null){
Vector3 theselfpositon=heroComponent.transform.position;
theselfpositon.y=0f;
myTransform.LookAt(theselfpositon);
}
float back=0.0f;
if(isback){
back=objectInfo.backRange;
}
if(back>0.0f){
attrackDirection.Normalize();
Ray ray=new Ray(myTransform.position,attrackDirection);
RaycastHit hit;
// On a miss no land is in the way, so the full backRange is used.
bool hitLand=Physics.Raycast(ray,out hit,100,1<<Constrant.LandLayer);
Vector3 hitPos=hit.point-myTransform.position;
if(!hitLand||back<hitPos.magnitude){
iTween.MoveTo(gameObject,iTween.Hash("position",myTransform.position+ray.direction*back,"time",period));
}
else{
Debug.DrawLine(myTransform.position, hit.point, Color.red,5);
// When land is nearer than backRange, the boss stops 2 units before the hit point along the ray.
iTween.MoveTo(gameObject,iTween.Hash("position",hit.point-ray.direction*2,"time",period));
}
}
if(isWait){
stateComponent.soldierAttackedFinished(info.e_attackperiod);
yield return new WaitForSeconds(period);
isNoBreakSkill=true;
}
}
void Start(){
if(skillComponent!=null){
Destroy(skillComponent);skillComponent=null;
}
skillComponent=gameObject.AddComponent<LanderlyMagicSkillComponent>();
skillComponent.init(info,heroComponent,this,roleFootPrintComponent.EnemyCamp);
}
}
