/*
 * Enemy soldier type that adds nothing to NewSoldierComponent's behaviour.
 */
using UnityEngine;


public class BossLanderlyComponent : NewSoldierComponent
{


}
