/*
 * Adds no members, so it runs exactly as AddBufSkillLogic.
 */
using UnityEngine;

public class EnemySkillBeforeEffect : AddBufSkillLogic
{
}
