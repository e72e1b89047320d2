/*
 * A boss enemy that differs from NewSoldierComponent only in its skill setup: Start swaps in an
 * AttackFirstRunSkillComponent and names the skill it runs first.
 */
using System.Collections;using UnityEngine;
public class BossOccupierMagicComponent: NewSoldierComponent{
void Start(){
if(skillComponent!=null){
Destroy(skillComponent);skillComponent=null;
}
AttackFirstRunSkillComponent bosssk=gameObject.AddComponent<AttackFirstRunSkillComponent>();
skillComponent=bosssk;
skillComponent.init(info,heroComponent,this,roleFootPrintComponent.EnemyCamp);
bosssk.setFirstSkillName("EnemySkillAddAttackSpeed");
}
}
