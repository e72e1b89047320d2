/*
 * Runs an enemy's queued skills and also plays single skills on request. initGrooveSkills parses
 * names, levels and min-max rates, all separated by pipes, into a groove's skillrates. attackSkill
 * walks currentSkills: for each entry it may play a before-effect, then plays the skill through a
 * skillLogic component added to this object, and at the end it clears the queue. callBackSkill
 * looks up a skill by name and level and passes it to callAttackSkill, which does the same two
 * steps outside the queue.
 */
using System;using System.Collections;using System.Text;using UnityEngine;using System.Collections.Generic;
class BossWizardSoliderSkillComponent : NewEnmeySkillComponent{
/// <summary>
/// initGrooveSkills gives a skill with this key a false skillstate, and attackSkill sets it back to
/// false after each run. It therefore only runs from the queue after something else has set its
/// state to true.
/// </summary>
protected string skillName="EnemySkillFlurry";
public override IEnumerator attackSkill(){
for(int i=0;i<currentSkills.Count;i++){
SkillStateResult result=currentSkills[i];
if(result!=null) {
skillLogic logic=null;
UnityEngine.Object effectObject= null;
// A skipped entry also keeps its groove timer, because the reset at the end of the loop is never
// reached.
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
// The main skill only plays while the soldier can attack and isNoBreakSkill is set. A hit reaction
// clears that flag, so a hit during the before-effect drops the skill. isNoWait stays true until
// the whole queue is done.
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
// The timer is reset even when the main skill was dropped.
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
// A mismatch between the name count and the level count leaves the groove with no skills. The
// length of the rate list is not compared.
if(levelvec.Length!=skillnamevec.Length){Debug.Log("newEnmeySkillComponent load skill skillnames and skilllevels have no length ");theskills.skillrates=new skillandRate[0];return;}
// Names missing from enemyskills are dropped from the array after the loop.
theskills.skillrates=new skillandRate[skillnamevec.Length];
for(int i=0;i<skillnamevec.Length;i++){
var name=skillnamevec[i];
if(Constrant.baseInfo.enemyskills.ContainsKey(name)){
int levelvalue=int.Parse(levelvec[i]);
Skill thelanderskill=Constrant.baseInfo.enemyskills[name][levelvalue];
skillandRate thespeedFinalSkillrate=new skillandRate();
if(thelanderskill.key.Equals(skillName)) thespeedFinalSkillrate.skillstate=false;
// Every loaded skill gets the groove period as its recover time, written into the Skill object
// held in enemyskills.
thelanderskill.s_recover=theperiod;
thespeedFinalSkillrate.skill=thelanderskill;
// Each rate reads as min-max: "20-60" gives Minrate 20 and Maxrate 60.
string[] ratevec=rateVec[i].Split('-');
thespeedFinalSkillrate.Minrate=int.Parse(ratevec[0]);
thespeedFinalSkillrate.Maxrate=int.Parse(ratevec[1]);
theskills.skillrates[i]=thespeedFinalSkillrate;
}
}
theskills.skillrates=Array.FindAll(theskills.skillrates,s=>s!=null);
}
public override IEnumerator callBackSkill(string theskillname,int level=0,bool isCancelsbeforeeffect=false)
{
if(newSoliderComponent!=null && newSoliderComponent.isAttackAble
   && Constrant.baseInfo.enemyskills.ContainsKey(theskillname)){
Skill theSkill=new Skill();
// level picks the entry from the name's Skill array.
theSkill=Constrant.baseInfo.enemyskills[theskillname][level];
yield return StartCoroutine (callAttackSkill(theSkill));
}
}
/// <summary>
/// Unlike attackSkill, this checks only isAttackAble before the main skill and leaves isNoWait and
/// the groove timers alone.
/// </summary>
public IEnumerator callAttackSkill(Skill theSkill){
if(theSkill==null){
Debug.Log("callAttackSkill skill object is null");
yield break;
}
skillLogic logic=null;
UnityEngine.Object effectObject= null;
if(theSkill.s_isbeforeeffect==1){
// beforeEffect is one object reused for every skill, and each call overwrites its period with this
// skill's before-effect time.
logic=gameObject.AddComponent(beforeEffect.key) as skillLogic;
effectObject=getEffectResource(beforeEffect.effect);
beforeEffect.s_period=theSkill.s_beforeeffecttime;
AudioManager.getAudioManager().playSoundEffect(beforeEffect.audio);
logic.init(beforeEffect,effectObject,info,beforeEffect.s_period,camp);
yield return StartCoroutine(logic.Run());
}
if(newSoliderComponent!=null && newSoliderComponent.isAttackAble){
AudioManager.getAudioManager().playSoundEffect(theSkill.audio);
logic=gameObject.AddComponent(theSkill.key) as skillLogic;
effectObject=getEffectResource(theSkill.effect);
logic.init(theSkill,effectObject,info,theSkill.s_period,camp);
yield return StartCoroutine(logic.Run());
}
}
}
