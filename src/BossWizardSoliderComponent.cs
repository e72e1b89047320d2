/*
 * A wizard boss that fires Fireball projectiles as its normal attack and, when hit, may teleport
 * and then follow up with a fireball skill. attack starts soldierAttack, which waits half the
 * attack time, spawns the projectile at the prop bone, waits again and then reports the attack
 * finished. soldierAttacked follows the usual hit reaction but first rolls for that skill chain
 * through the LanderlyMagicSkillComponent that Start installs.
 */
using System.Collections;using UnityEngine;
public class BossWizardSoliderComponent : NewSoldierComponent{
protected MagicianComponent mmagicianComponent;
/// <summary>
/// Loaded from Resources on the first shot and reused after that.
/// </summary>
private GameObject fireballResource;
/// <summary>
/// Bone the projectile spawns at, looked up on the first shot and then cached.
/// </summary>
private Transform weaponBornTransfrom;
void Start(){
if(skillComponent!=null){
Destroy(skillComponent);skillComponent=null;
}
skillComponent=gameObject.AddComponent<LanderlyMagicSkillComponent>();
skillComponent.init(info,heroComponent,this,roleFootPrintComponent.EnemyCamp);
}
public override void attack(GameObject target){
StartCoroutine(soldierAttack(target));
}
protected override IEnumerator soldierAttacked(AttackInfo objectInfo,bool isWait=false,bool isback=false){
if(!isAttackAble){Debug.Log("IEnumerator soldierAttacked TTTTTTTTTTTTTTTTTT");yield break;}
naviComponent.CancelActiveRequest();
int rand=Random.Range(0,101);
// Passes for 31 of the 101 values from 0 to 100. The teleport is awaited, so the hit reaction
// below only runs after it ends.
if(rand>=0&&rand<=30){
isWait=false;
LanderlyMagicSkillComponent skillcomponent=myTransform.GetComponent<LanderlyMagicSkillComponent>();
if(skillcomponent!=null){
yield return StartCoroutine(skillcomponent.callBackSkill("EnemySkillRunTeleport"));
rand=Random.Range(0,101);
// The second roll passes for 51 of 101 values. The fireball only follows while the boss is still
// in attack state, and the attack cooldown restarts after it.
if(rand<=50&&stateComponent.isAttackState()){
yield return StartCoroutine(skillcomponent.callBackSkill("EnemySkillMagicFireball"));
float tmpperiod=calculateAttackSpeedPeriod();
stateComponent.soldierFinishAttack(tmpperiod);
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
bool hitLand=Physics.Raycast(ray,out hit,100,1<<Constrant.LandLayer);
Vector3 hitPos=hit.point-myTransform.position;
if(!hitLand||back<hitPos.magnitude){
iTween.MoveTo(gameObject,iTween.Hash("position",myTransform.position+ray.direction*back,"time",period));
}
else{
Debug.DrawLine(myTransform.position, hit.point, Color.red,5);
iTween.MoveTo(gameObject,iTween.Hash("position",hit.point-ray.direction*2,"time",period));
}
}
if(isWait){
stateComponent.soldierAttackedFinished(info.e_attackperiod);
yield return new WaitForSeconds(period);
isNoBreakSkill=true;
}
}
private IEnumerator soldierAttack(GameObject target){
if(target==null){yield break;}
myTransform.LookAt(target.transform.position);
// A target with no body/SparkPoint child is not attacked at all.
Transform tmptranform=target.transform.FindChild("body/SparkPoint");
if(tmptranform==null){yield break;}
Vector3 targetPosition=target.transform.FindChild("body/SparkPoint").position;
float attackspeed=calculateAttackSpeed();
animationCompontent.playAttackAnimation(info.e_attackspeed);
yield return new WaitForSeconds(attackspeed/2);
AudioManager.getAudioManager().playSoundEffect(info.attackaudio);
// If the state left attack during the first half of the wait, no projectile is fired and no finish
// is reported.
if(!stateComponent.isAttackState()){
yield break;
}
if(fireballResource==null){
fireballResource=(Resources.Load("Weapons/Prefabs/Fireball") as GameObject);
}
if(weaponBornTransfrom==null){
weaponBornTransfrom=myTransform.Find("body/Bip01/Bip01 Prop1");
}
GameObject arrowObj=Instantiate(fireballResource) as GameObject;
arrowObj.transform.position=weaponBornTransfrom.position;
arrowObj.name="Fireball";
FireballComponent listener=arrowObj.AddComponent<FireballComponent>();
if(target !=null){
// The projectile aims at the position read before the wait, not at where the target is now.
listener.init(targetPosition,10,info,roleFootPrintComponent.EnemyCamp);
targetPosition=target.transform.FindChild("body/SparkPoint").position;
}
else{
listener.init(targetPosition,10,info,roleFootPrintComponent.EnemyCamp);
}
// The second half waits on the unmodified e_attackspeed, while the first half used
// calculateAttackSpeed.
yield return new WaitForSeconds(info.e_attackspeed/2);
float tmpperiod=calculateAttackSpeedPeriod();
stateComponent.soldierFinishAttack(tmpperiod);
}
}
