/*
 * Plays an enemy's skills in two ways: attackSkill runs every entry queued in currentSkills, and
 * callBackSkill runs one named skill on request, for example from a boss hit reaction. Each play
 * adds a skillLogic component named by the skill key, initializes it with the effect prefab and
 * waits for its Run coroutine, sometimes after a shared before-effect. initGrooveSkills builds a
 * groove's skill list from names, levels and rates separated by pipes. callBackSkill can also
 * leave out the before-effect for a single call.
 */
using System;using System.Collections;using System.Text;using UnityEngine;using System.Collections.Generic;
class LanderlyMagicSkillComponent : NewEnmeySkillComponent{
/// <summary>
/// A queue entry with this key starts with a false state and is set back to false after it runs, so
/// it only plays again once its state has been set to true elsewhere.
/// </summary>
protected string skillName="EnemySkillFlurry";
public override IEnumerator attackSkill(){
for(int i=0;i<currentSkills.Count;i++){
SkillStateResult result=currentSkills[i];
if(result!=null) {
skillLogic logic=null;
UnityEngine.Object effectObject= null;
// False entries are skipped, and their groove timer is not reset.
if(result.skillstate==false ){
Debug.Log("MaigicChain no attack target object");continue;
}
if(result.skill.s_isbeforeeffect==1){
logic=gameObject.AddComponent(beforeEffect.key) as skillLogic;
effectObject=getEffectResource(beforeEffect.effect);
beforeEffect.s_period=result.skill.s_beforeeffecttime;
AudioManager.getAudioManager().playSoundEffect(beforeEffect.audio);
logic.init(beforeEffect,effectObject,info,beforeEffect.s_period,camp);
yield return StartCoroutine(logic.Run());
}
// A hit reaction clears isNoBreakSkill, so a hit during the before-effect drops the main skill.
// isNoWait stays true until the queue is cleared.
if(newSoliderComponent!=null && newSoliderComponent.isAttackAble && newSoliderComponent.isNoBreakSkill ){
AudioManager.getAudioManager().playSoundEffect(result.skill.audio);
newSoliderComponent.isNoWait=true;
logic=gameObject.AddComponent(result.skill.key) as skillLogic;
effectObject=getEffectResource(result.skill.effect);
logic.init(result.skill,effectObject,info,result.skill.s_period,camp);
yield return StartCoroutine(logic.Run());
}
if(result.skill.key.Equals(skillName)&&result.skillstate==true){
result.skillstate=false;
}
result.groove.currentTime=0f;//控制技能循环
}
}
currentSkills.Clear();//clear当前准备的技能组
if(newSoliderComponent){
newSoliderComponent.isNoWait=false;
}
}
public override void initGrooveSkills(skillGroove theskills,float theperiod,string theskillnames,string theskilllevels,string theskillrate){
string[] skillnamevec=theskillnames.Split('|');
string[] levelvec=theskilllevels.Split('|');
string[] rateVec=theskillrate.Split('|');
// A mismatch between the name count and the level count leaves the groove empty; the rate count is
// not compared.
if(levelvec.Length!=skillnamevec.Length){Debug.Log("newEnmeySkillComponent load skill skillnames and skilllevels have no length ");theskills.skillrates=new skillandRate[0];return;}
theskills.skillrates=new skillandRate[skillnamevec.Length];
for(int i=0;i<skillnamevec.Length;i++){
var name=skillnamevec[i];
if(Constrant.baseInfo.enemyskills.ContainsKey(name)){
int levelvalue=int.Parse(levelvec[i]);
Skill thelanderskill=Constrant.baseInfo.enemyskills[name][levelvalue];
skillandRate thespeedFinalSkillrate=new skillandRate();
if(thelanderskill.key.Equals(skillName)) thespeedFinalSkillrate.skillstate=false;
thelanderskill.s_recover=theperiod;
thespeedFinalSkillrate.skill=thelanderskill;
// A rate reads as min-max: "20-60" gives Minrate 20 and Maxrate 60.
string[] ratevec=rateVec[i].Split('-');
thespeedFinalSkillrate.Minrate=int.Parse(ratevec[0]);
thespeedFinalSkillrate.Maxrate=int.Parse(ratevec[1]);
theskills.skillrates[i]=thespeedFinalSkillrate;
}
}
// Removes the slots left null by unknown names, so "A|X|B" with X unknown leaves two entries.
theskills.skillrates=Array.FindAll(theskills.skillrates,s=>s!=null);
}
public override IEnumerator callBackSkill(string theskillname,int level=0,bool isCancelsbeforeeffect=false)
{
if(newSoliderComponent!=null && newSoliderComponent.isAttackAble
   && Constrant.baseInfo.enemyskills.ContainsKey(theskillname)){
Skill[] skills=Constrant.baseInfo.enemyskills[theskillname];
Skill theSkill=new Skill();
theSkill=skills[level];
// Setting this flag changes the shared Skill entry only until the attack coroutine has read it,
// then the original value is restored.
var savedBeforeEffect=theSkill.s_isbeforeeffect;
if(isCancelsbeforeeffect){
theSkill.s_isbeforeeffect=0;
}
// StartCoroutine runs callAttackSkill up to its first yield before returning, so the
// s_isbeforeeffect check is already done when the next line restores the flag.
Coroutine attackRoutine=StartCoroutine (callAttackSkill(theSkill));
theSkill.s_isbeforeeffect=savedBeforeEffect;
yield return attackRoutine;
}
}
public IEnumerator callAttackSkill(Skill theSkill){
if(theSkill==null){
Debug.Log("callAttackSkill skill object is null");
yield break;
}
skillLogic logic=null;
UnityEngine.Object effectObject= null;
if(theSkill.s_isbeforeeffect==1){
// beforeEffect is shared by all skills, and its period is overwritten with this skill's
// before-effect time on each call.
logic=gameObject.AddComponent(beforeEffect.key) as skillLogic;
effectObject=getEffectResource(beforeEffect.effect);
beforeEffect.s_period=theSkill.s_beforeeffecttime;
AudioManager.getAudioManager().playSoundEffect(beforeEffect.audio);
logic.init(beforeEffect,effectObject,info,beforeEffect.s_period,camp);
yield return StartCoroutine(logic.Run());
}
// Only isAttackAble is checked here, so a hit reaction during the before-effect does not stop the
// main skill.
if(newSoliderComponent!=null && newSoliderComponent.isAttackAble){
AudioManager.getAudioManager().playSoundEffect(theSkill.audio);
logic=gameObject.AddComponent(theSkill.key) as skillLogic;
effectObject=getEffectResource(theSkill.effect);
logic.init(theSkill,effectObject,info,theSkill.s_period,camp);
yield return StartCoroutine(logic.Run());
}
}
}
