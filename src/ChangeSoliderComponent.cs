/*
 * An enemy that stands still and never moves, attacks or reacts to hits. On death it shows an
 * optional change effect, waits out its die animation and may spawn a follow-up soldier in its
 * place before destroying itself.
 */
using System.Collections;using UnityEngine;public class ChangeSoliderComponent : NewSoldierComponent{
public override void move(GameObject targetObject=null){
animationCompontent.playStayAnimation();
}
public override void attack(GameObject target){}
public override void attackSkill(GameObject target){}
protected override IEnumerator soldierAttacked(AttackInfo objectInfo,bool isWait=false,bool isback=false){
yield break;
}
public override IEnumerator soldierDie(bool isback,float back) 
{
isAttackAble=false;
// postlevel is parsed first, so it must be an integer even when no post soldier is set.
int level=int.Parse(info.postlevel);
float period=animationCompontent.playDieAnimation();
if(!string.IsNullOrEmpty(info.posteffect)){
Skill theskill=new Skill();
theskill.s_period=3;
theskill.effect=info.posteffect;
attackedEffectComponent.showSoliderChangeEffect(theskill);
}
yield return new WaitForSeconds(period);
if(!string.IsNullOrEmpty(info.postsolider)){
yield return StartCoroutine(SceneManager.getSceneManager().loadPostSolider(waveIndex,info.postsolider,level,myTransform));
}
Destroy(gameObject);
}
}
