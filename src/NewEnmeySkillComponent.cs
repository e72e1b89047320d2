/*
 * Chooses and plays an enemy soldier's skills. init reads up to four grooves from EnemyData, each
 * with a health-percent band, a cooldown and weighted skills, and Update advances each groove's
 * timer. findEnemyInSkillAttackArea and findEnemyInBufferSkill roll for a skill in every ready
 * groove whose band holds the soldier's current health. When an attackable hero is in range, they
 * queue results into currentSkills or currentBufferSkills. attackSkill and userBufferSkill then
 * run the queued skills one by one as added skillLogic components and restart the groove timers.
 * Effect prefabs are loaded from Resources and cached by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class NewEnmeySkillComponent : MonoBehaviour
{
    private const float mSkillCheckTimeLong = 3f;
    protected Transform myTransform = null;
    protected EnemyData info;
    protected SimpleRTS.Camp camp;
    protected bool isCheckSkill = false;

    protected HeroComponent herocomponent;
    protected NewSoldierComponent newSoliderComponent = null;

    protected skillState currentSkillState = null;
    protected skillState lastSkill = null;

    protected bool isHitTarget = false;
    protected Skill beforeEffect = null;
    protected string beforeName = "EnemySkillBeforeEffect";

    //技能列表
    protected List<skillState> mSkillStateList = new List<skillState>();

    protected List<skillGroove> mskillGrooves = new List<skillGroove>();

    public bool firstFight = false;

    protected List<SkillStateResult> currentSkills = new List<SkillStateResult>();
    protected List<SkillStateResult> currentBufferSkills = new List<SkillStateResult>();

    /// <summary>
    /// Cache of effect prefabs keyed by effect name; init empties it, so prefabs are reloaded on
    /// demand after each init.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> xffectsResource = new Dictionary<string, UnityEngine.Object>();
    //加载所有技能需要的资源
    protected UnityEngine.Object getEffectResource(string name)
    {
        // Loads from the Resources path Skills/Prefabs/ plus the name on first request and returns
        // the cached object after that; for example, name "Fire" loads "Skills/Prefabs/Fire".
        if (!xffectsResource.ContainsKey(name))
        {
            UnityEngine.Object go = Resources.Load("Skills/Prefabs/" + name);
            if (go != null)
            {
                xffectsResource.Add(name, go);
            }
            else
            {
                // A failed load is not cached, so every later call with the same name tries
                // Resources.Load again and returns null until the prefab is found.
                return null;
            }
        }
        return xffectsResource[name];
    }

    void Start()
    {
        if (Constrant.CurrentMap == null && !Constrant.isDailyTask)
        {
            return;
        }
    }

    /// <summary>
    /// Sets skillstate to true on each queued result in currentSkills whose skill key is
    /// EnemySkillFlurry; other results are left as they are.
    /// </summary>
    public void callBackSetLastSkillHit(bool istheHit)
    {
        for (int i = 0; i < currentSkills.Count; i++)
        {
            SkillStateResult skillresult = currentSkills[i];
            Debug.LogError("skill name  :" + skillresult.skill.key + "   skill state  :" + skillresult.skillstate + "   currentSkills  count  :" + currentSkills.Count);
            if (skillresult != null && skillresult.skill.key.Equals("EnemySkillFlurry"))
            {
                Debug.LogError("HHHHHHHHHHHHHH");
                skillresult.skillstate = true;
            }
        }
    }

    /// <summary>
    /// Each groove's timer grows by the frame time until it reaches grooveTime and then stops, so
    /// it ends at grooveTime or at most one frame past it; attackSkill and userBufferSkill set it
    /// back to 0 after a cast.
    /// </summary>
    void Update()
    {
        foreach (skillGroove skillgroove in mskillGrooves)
        {
            if (skillgroove.currentTime < skillgroove.grooveTime)
            {
               skillgroove.currentTime += Time.deltaTime;
            }
        }
    }

    public skillState getCurrentSkillState()
    {
        return currentSkillState;
    }

    /// <summary>
    /// Returns the live list, so callers see Update's timer changes, and any edits they make change
    /// skill selection.
    /// </summary>
    public List<skillGroove> getSkillGrooveList()
    {
        return mskillGrooves;
    }
  
    /// <summary>
    /// Must run before the find methods, which read myTransform, herocomponent and
    /// newSoliderComponent. info must be set before initGroove parses it. beforeEffect is the Skill
    /// at index 0 under beforeName when that key exists.
    /// </summary>
    public void init(EnemyData theinfo,HeroComponent theherocomponent,NewSoldierComponent theSolider,SimpleRTS.Camp thecamp)
    {
        myTransform = transform;
        herocomponent = theherocomponent;
        newSoliderComponent = theSolider;

        xffectsResource.Clear();

        info = theinfo;
        camp = thecamp;

        if (Constrant.baseInfo.enemyskills.ContainsKey(beforeName))
        {
            beforeEffect = Constrant.baseInfo.enemyskills[beforeName][0];
        }

        initGroove();
    }

    /// <summary>
    /// Builds one skillGroove for each of grooves 1 to 4 whose skill string is non-empty. The blood
    /// and distance strings are two integers joined by '|': Groove1blood "0|30" gives
    /// grooveMinBlood 0 and grooveMaxBlood 30, which are later read as percentages of full health.
    /// A string without '|' or with non-numeric parts throws here.
    /// </summary>
    private void initGroove()
    {
        //1
        if (!string.IsNullOrEmpty(info.Groove1skill))
        {
            skillGroove skillgroove1 = new skillGroove();

            string[] bloods1 = info.Groove1blood.Split('|');
            skillgroove1.grooveMinBlood = int.Parse(bloods1[0]);
            skillgroove1.grooveMaxBlood = int.Parse(bloods1[1]);

            string[] distance1 = info.Groove1DistanceArea.Split('|');
            skillgroove1.grooveMinDistance = int.Parse(distance1[0]);
            skillgroove1.grooveMaxDistance = int.Parse(distance1[1]);

            skillgroove1.grooveName = "1";
            // The same grooveTime is passed to initGrooveSkills, which stores it as s_recover on
            // each of the groove's skills.
            skillgroove1.grooveTime = info.e_Groove1Time;

            initGrooveSkills(skillgroove1, info.e_Groove1Time, info.Groove1skill, info.Groove1skilllevel, info.Groove1rate);

            mskillGrooves.Add(skillgroove1);
        }
        //2
        if (!string.IsNullOrEmpty(info.Groove2skill))
        {
            skillGroove skillgroove2 = new skillGroove();

            string[] bloods2 = info.Groove2blood.Split('|');
            skillgroove2.grooveMinBlood = int.Parse(bloods2[0]);
            skillgroove2.grooveMaxBlood = int.Parse(bloods2[1]);

            string[] distance2 = info.Groove2DistanceArea.Split('|');
            skillgroove2.grooveMinDistance = int.Parse(distance2[0]);
            skillgroove2.grooveMaxDistance = int.Parse(distance2[1]);

            skillgroove2.grooveName = "2";
            skillgroove2.grooveTime = info.e_Groove2Time;

            initGrooveSkills(skillgroove2, info.e_Groove2Time, info.Groove2skill, info.Groove2skilllevel, info.Groove2rate);

            mskillGrooves.Add(skillgroove2);
        }

        //3
        if (!string.IsNullOrEmpty(info.Groove3skill))
        {
            skillGroove skillgroove3 = new skillGroove();

            string[] bloods3 = info.Groove3blood.Split('|');
            skillgroove3.grooveMinBlood = int.Parse(bloods3[0]);
            skillgroove3.grooveMaxBlood = int.Parse(bloods3[1]);

            string[] distance3 = info.Groove3DistanceArea.Split('|');
            skillgroove3.grooveMinDistance = int.Parse(distance3[0]);
            skillgroove3.grooveMaxDistance = int.Parse(distance3[1]);

            skillgroove3.grooveName = "3";
            skillgroove3.grooveTime = info.e_Groove3Time;

            initGrooveSkills(skillgroove3, info.e_Groove3Time, info.Groove3skill, info.Groove3skilllevel, info.Groove3rate);

            mskillGrooves.Add(skillgroove3);
        }
        //4
        if (!string.IsNullOrEmpty(info.Groove4skill))
        {
            skillGroove skillgroove4 = new skillGroove();

            string[] bloods4 = info.Groove4blood.Split('|');
            skillgroove4.grooveMinBlood = int.Parse(bloods4[0]);
            skillgroove4.grooveMaxBlood = int.Parse(bloods4[1]);

            string[] distance4 = info.Groove4DistanceArea.Split('|');
            skillgroove4.grooveMinDistance = int.Parse(distance4[0]);
            skillgroove4.grooveMaxDistance = int.Parse(distance4[1]);

            skillgroove4.grooveName = "4";
            skillgroove4.grooveTime = info.e_Groove4Time;

            initGrooveSkills(skillgroove4, info.e_Groove4Time, info.Groove4skill, info.Groove4skilllevel, info.Groove4rate);

            mskillGrooves.Add(skillgroove4);
        }
    }

    /// <summary>
    /// Parses parallel '|'-separated lists, for example names "A|B", levels "1|2" and rates
    /// "1-50|50-101". Each rate is a Min-Max pair tested against a roll of 1 to 100, with Min
    /// inclusive and Max exclusive, so this example picks A on rolls 1 to 49 and B on rolls 50 to
    /// 100. Every name needs a rate entry at the same position, and each entry must contain '-'.
    /// </summary>
    public virtual void initGrooveSkills(skillGroove theskills,float theperiod,string theskillnames,string theskilllevels,string theskillrate)
    {
        string[] skillitems = theskillnames.Split('|');
        string[] levelitems = theskilllevels.Split('|');
        string[] rateitems = theskillrate.Split('|');

        // A count mismatch between names and levels leaves skillrates empty, so the groove
        // never selects a skill.
        if (levelitems.Length != skillitems.Length)
        {
            Debug.Log("newEnmeySkillComponent load skill skillnames and skilllevels have no length ");
            theskills.skillrates = new skillandRate[0];
            return;
        }
        // Names missing from enemyskills are dropped from this array after the loop.
        theskills.skillrates = new skillandRate[skillitems.Length];
        for (int i = 0; i < skillitems.Length; i++)
        {
            string skillname = skillitems[i];
            if (Constrant.baseInfo.enemyskills.ContainsKey(skillname))
            {
                int level = int.Parse(levelitems[i]);

                Skill skillinfo = Constrant.baseInfo.enemyskills[skillname][level];
                skillandRate skill = new skillandRate();

                // Skill is a reference type, so this writes s_recover into the entry held in
                // Constrant.baseInfo.enemyskills; every user of that skill and level sees the last
                // period written.
                skillinfo.s_recover = theperiod;
                skill.skill = skillinfo;

                string[] rateitem = rateitems[i].Split('-');
                skill.Minrate = int.Parse(rateitem[0]);
                skill.Maxrate = int.Parse(rateitem[1]);
                theskills.skillrates[i] = skill;
            }
        }
        // For example, with names "A|X|B" where X is absent, the three-slot array shrinks to A and
        // B in their original order.
        theskills.skillrates = Array.FindAll(theskills.skillrates, s => s != null);
    }

    /// <summary>
    /// Fills mSkillStateList, the list read by getSkillState, getSkill and showSkillEffect, with
    /// one skillState per known name. Each entry starts ready, with isRecover true and time 0. A
    /// names/levels count mismatch adds nothing.
    /// </summary>
    private void loadSkill(string skillcompose, string skilllevel)
    {
        string[] names = skillcompose.Split('|');
        string[] levels = skilllevel.Split('|');

        if (levels.Length != names.Length)
        {
            Debug.Log("newEnmeySkillComponent load skill skillnames and skilllevels have no length ");
            return;
        }

        for (int i = 0; i < names.Length; i++)
        {
            string skillname = names[i];

            if (Constrant.baseInfo.enemyskills.ContainsKey(skillname))
            {
                int level = int.Parse(levels[i]);

                Skill skillinfo = Constrant.baseInfo.enemyskills[skillname][level];

                skillState state = new skillState();
                state.skill = skillinfo;
                state.isRecover = true;
                state.time = 0;
                mSkillStateList.Add(state);
            }
        }
    }

    //根据名称获取技能
    public skillState getSkillState(string skillname)
    {
        // Returns the first entry whose skill key matches by a case-sensitive ordinal comparison,
        // or null.
        foreach (skillState state in mSkillStateList)
        {
            if (state.skill.key.Equals(skillname))
            {
                return state;
            }
        }
        return null;
    }

    public Skill getSkill(int index)
    {
        // Indexes mSkillStateList in load order; an index at or past the count returns null.
        if (index >= mSkillStateList.Count)
        {
            return null;
        }
        return mSkillStateList[index].skill;
    }

    //在攻击范围内是否具有技能
    public virtual GameObject findEnemyInSkillAttackArea()
    {
        // Returns the last attackable hero object found and leaves the matching skills in
        // currentSkills for attackSkill. It returns null when no hero exists, when the soldier has
        // no RoleFootPrintComponent, or when nothing qualifies.
        int blood = newSoliderComponent.getSoliderBlood();

        int MaxBlood;
        int MinBlood;

        GameObject enemy = null;

        if (herocomponent == null)
        {
            // Falls back to any HeroComponent in the scene when init received none.
            herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
            if (herocomponent == null)
            {
                return null;
            }
        }

        // Clearing here drops results queued by an earlier call that attackSkill has not yet run.
        currentSkills.Clear();

        //先查残血时使用
        foreach (skillGroove skillgroove in mskillGrooves)
        {
            // For example, full health 1000 with grooveMinBlood 0 and grooveMaxBlood 30 gives
            // MinBlood 0 and MaxBlood 300, so this groove is considered only while health is
            // between 0 and 300 inclusive.
            MaxBlood = Mathf.CeilToInt(newSoliderComponent.getSoliderFullBlood() * (skillgroove.grooveMaxBlood / 100f));
            MinBlood = Mathf.CeilToInt(newSoliderComponent.getSoliderFullBlood() * (skillgroove.grooveMinBlood / 100f));

            if (blood >= MinBlood && blood <= MaxBlood)
            {
                //用来判断两个技能释放时间
                int randomspace = UnityEngine.Random.Range(-1, 2);

                if (skillgroove.currentTime > skillgroove.grooveTime + randomspace)
                {
                    // One roll from 1 to 100 per ready groove, shared by all of that groove's
                    // skills.
                    int rateresult = UnityEngine.Random.Range(1, 101); 

                    foreach (skillandRate skillz in skillgroove.skillrates)
                    {
                        if (rateresult >= skillz.Minrate && rateresult < skillz.Maxrate)
                        {
                            LayerMask layrMask;

                            RoleFootPrintComponent rolefootprint = newSoliderComponent.GetComponent<RoleFootPrintComponent>();
                            if (rolefootprint == null)
                            {
                                Debug.Log("Skill Component findEnemyInSkillAttackArea roleFootPrintComponent is nulll.");
                                currentSkillState = null;
                                return null;
                            }

                            // The mask covers the hero, building and soldier layers of the camp
                            // that the footprint names as the enemy.
                            if (rolefootprint.EnemyCamp == SimpleRTS.Camp.CampA)
                            {
                                //敌人   寻找玩家英雄的伊甸之门的masks
                                layrMask = 1 << Constrant.CampAHeroLayer | 1 << Constrant.CampABuildLayer | 1 << Constrant.CampASoldierLayer;
                            }
                            else
                            {
                                layrMask = 1 << Constrant.CampBHeroLayer | 1 << Constrant.CampBBuildLayer | 1 << Constrant.CampBSoldierLayer;
                            }

                            Collider[] cols = Physics.OverlapSphere(myTransform.position, skillz.skill.s_radius, layrMask);
                            //用来判断是否在最小半径之外的范围内
                            Vector3 distance = herocomponent.transform.position - newSoliderComponent.transform.position;
                            // The range test uses the hero's distance from the soldier, not the
                            // colliders found. When the hero is outside the open range
                            // (s_mindistance, s_radius), break ends this groove's skill loop and
                            // the search moves on to the next groove.
                            if (distance.magnitude <= skillz.skill.s_mindistance || distance.magnitude >= skillz.skill.s_radius)
                            {
                                break;
                            }

                            foreach (Collider other in cols)
                            {
                                // Every collider carrying an attackable HeroComponent adds its own
                                // result, so several colliders on one hero add several entries,
                                // and enemy ends up as the last one seen.
                                if (other.GetComponent<HeroComponent>() != null && other.GetComponent<HeroComponent>().isAttackAble)
                                {
                                    SkillStateResult result = new SkillStateResult();
                                    result.skill = skillz.skill;
                                    result.groove = skillgroove;
                                    result.skillstate = skillz.skillstate;

                                    currentSkills.Add(result);

                                    //看见一个
                                    enemy = other.gameObject;
                                }
                            }                           
                        }
                    }
                }
            }
        }

        return enemy;
    }

    public virtual Skill findEnemyInBufferSkill()
    {
        // Uses the same selection as findEnemyInSkillAttackArea, but tests only skills whose
        // skilltype equals EnemySkillTypeBuffer. Results go to currentBufferSkills for
        // userBufferSkill, and the last matching Skill is returned.
        int blood = newSoliderComponent.getSoliderBlood();

        int MaxBlood;
        int MinBlood;

        Skill skill = null;

        if (herocomponent == null)
        {
            herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
            if (herocomponent == null)
            {
                return null;
            }
        }

        currentBufferSkills.Clear();

        //先查残血时使用
        foreach (skillGroove skillgroove in mskillGrooves)
        {
            MaxBlood = Mathf.CeilToInt(newSoliderComponent.getSoliderFullBlood() * (skillgroove.grooveMaxBlood / 100f));
            MinBlood = Mathf.CeilToInt(newSoliderComponent.getSoliderFullBlood() * (skillgroove.grooveMinBlood / 100f));

            if (blood >= MinBlood && blood <= MaxBlood)
            {
                //用来判断两个技能释放时间
                int randomspace = UnityEngine.Random.Range(-1, 2);

                if (skillgroove.currentTime > skillgroove.grooveTime + randomspace)
                {
                    int rateresult = UnityEngine.Random.Range(1, 101);

                    foreach (skillandRate skillz in skillgroove.skillrates)
                    {
                        // A non-buffer skill is skipped even when the roll falls in its range, so
                        // such a roll selects nothing in this groove.
                        if (!skillz.skill.skilltype.Equals(Constrant.EnemySkillTypeBuffer))
                        {
                            continue;
                        }

                        if (rateresult >= skillz.Minrate && rateresult < skillz.Maxrate)
                        {
                            LayerMask layrMask;

                            RoleFootPrintComponent rolefootprint = newSoliderComponent.GetComponent<RoleFootPrintComponent>();
                            if (rolefootprint == null)
                            {
                                Debug.Log("Skill Component findEnemyInSkillAttackArea roleFootPrintComponent is nulll.");
                                currentSkillState = null;
                                return null;
                            }

                            if (rolefootprint.EnemyCamp == SimpleRTS.Camp.CampA)
                            {
                                //敌人   寻找玩家英雄的伊甸之门的masks
                                layrMask = 1 << Constrant.CampAHeroLayer | 1 << Constrant.CampABuildLayer | 1 << Constrant.CampASoldierLayer;
                            }
                            else
                            {
                                layrMask = 1 << Constrant.CampBHeroLayer | 1 << Constrant.CampBBuildLayer | 1 << Constrant.CampBSoldierLayer;
                            }

                            Collider[] cols = Physics.OverlapSphere(myTransform.position, skillz.skill.s_radius, layrMask);
                            //用来判断是否在最小半径之外的范围内
                            Vector3 distance = herocomponent.transform.position - newSoliderComponent.transform.position;
                            if (distance.magnitude <= skillz.skill.s_mindistance || distance.magnitude >= skillz.skill.s_radius)
                            {
                                break;
                            }

                            foreach (Collider other in cols)
                            {
                                if (other.GetComponent<HeroComponent>() != null && other.GetComponent<HeroComponent>().isAttackAble)
                                {
                                    SkillStateResult result = new SkillStateResult();
                                    result.skill = skillz.skill;
                                    result.groove = skillgroove;
                                    result.skillstate = skillz.skillstate;

                                    currentBufferSkills.Add(result);

                                    //看见一个
                                    skill = skillz.skill;
                                }
                            }
                        }
                    }
                }
            }
        }

        return skill;
    }

    public virtual bool checkSkillTask(skillState theskillstate)
    {
        // Returns false when no hero can be found, before any condition is checked.
        if (herocomponent == null)
        {
            herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
            if (herocomponent == null)
            {
                return false;
            }
        }

        Vector3 distance = herocomponent.transform.position - newSoliderComponent.transform.position;
        int blood = newSoliderComponent.getSoliderBlood();
        // s_blood is a percent of full health: full 800 with s_blood 25 gives maxblood 200, so the
        // Blood condition holds from 199 downward.
        int maxblood = Mathf.CeilToInt(newSoliderComponent.getSoliderFullBlood() * (theskillstate.skill.s_blood / 100f));

        if (theskillstate.skill.skillcondition.Equals(Constrant.EnemySkillConditionBlood))
        {
            if (blood < maxblood)
            {
                return true;
            }

            return false;
        }
        else if (theskillstate.skill.skillcondition.Equals(Constrant.EnemySkillConditionDistanceArea))
        {
            // DistanceArea passes only when the hero is strictly farther than s_mindistance; no
            // upper bound is checked here.
            if (distance.magnitude > theskillstate.skill.s_mindistance)
            {
                return true;
            }
            return false;
        }
        else if (theskillstate.skill.skillcondition.Equals(Constrant.EnemySkillConditionAttackDistance))
        {
            return true;
        }
        else if (theskillstate.skill.skillcondition.Equals(Constrant.EnemySkillOtherCondition))
        {
            return true;
        }
        return false;
    }

    public void showSkillEffect(string skillname)
    {
        // Works only on skills loaded into mSkillStateList; an unknown name, or one whose
        // isRecover is false, does nothing.
        skillState state = getSkillState(skillname);

        if (state == null || !state.isRecover)
        {
            return;
        }

        if (state.isRecover)
        {
            // AddComponent by string needs a skillLogic subclass named exactly like the skill.
            skillLogic skill = gameObject.AddComponent(skillname) as skillLogic;
            UnityEngine.Object go = getEffectResource(state.skill.effect);

            // Clearing isRecover stops this skill from being shown again through this method until
            // isRecover is set back to true.
            state.isRecover = false;
            state.time = 0;

            Debug.Log("NewEnmeySkillComponent ::showSkillEffect  state.time : " + state.time);
            skill.init(state.skill, go, info, state.skill.s_period, camp);
        }
    }

    //技能攻击
    public virtual IEnumerator attackSkill()
    {
        //准备技能特效
        for (int i = 0; i < currentSkills.Count; i++)
        {
            // Runs each queued result in order and waits for its skillLogic.Run coroutine, so
            // skills play one after another. Count is read on every iteration, and the list is
            // cleared only after the loop. The groove timer is reset after each entry even when
            // its main skill was skipped.
            SkillStateResult skill = currentSkills[i];
            if (skill != null)
            {
                skillLogic actionskillrecord = null;
                UnityEngine.Object actionefforesource = null;
                // When s_isbeforeeffect is 1, the shared beforeEffect skill plays first. Its
                // s_period is overwritten with this skill's s_beforeeffecttime, and each later use
                // rewrites it again.
                if (skill.skill.s_isbeforeeffect == 1)
                {

                    actionskillrecord = gameObject.AddComponent(beforeEffect.key) as skillLogic;
                    actionefforesource = getEffectResource(beforeEffect.effect);

                    beforeEffect.s_period = skill.skill.s_beforeeffecttime;

                    AudioManager.getAudioManager().playSoundEffect(beforeEffect.audio);

                    actionskillrecord.init(beforeEffect, actionefforesource, info, beforeEffect.s_period, camp);

                    yield return StartCoroutine(actionskillrecord.Run());
                }

                // The main skill runs only while the soldier is attackable and isNoBreakSkill is
                // set; isNoWait stays true until the whole queue has finished.
                if (newSoliderComponent != null && newSoliderComponent.isAttackAble && newSoliderComponent.isNoBreakSkill)
                {
                    newSoliderComponent.isNoWait = true;

                    actionskillrecord = gameObject.AddComponent(skill.skill.key) as skillLogic;
                    actionefforesource = getEffectResource(skill.skill.effect);
                    actionskillrecord.init(skill.skill, actionefforesource, info, skill.skill.s_period, camp);

                    AudioManager.getAudioManager().playSoundEffect(skill.skill.audio);

                    yield return StartCoroutine(actionskillrecord.Run());
                }

                //冷却时间
                skill.groove.currentTime = 0;
            }
        }

        // isNoWait is cleared after the queue even if it was never set.
        if (newSoliderComponent != null)
        {
            newSoliderComponent.isNoWait = false;
        }

        currentSkills.Clear();
    }

    public virtual IEnumerator userBufferSkill()
    {
        //准备技能特效
        for (int i = 0; i < currentBufferSkills.Count; i++)
        {
            // Runs queued buffer skills one after another like attackSkill, but with no pre-cast
            // effect, no isNoBreakSkill check and no isNoWait change. Each groove's timer restarts
            // after its entry whether or not the skill ran.
            SkillStateResult skill = currentBufferSkills[i];
            if (skill != null)
            {
                skillLogic actionskillrecord = null;
                UnityEngine.Object actionefforesource = null;
          
                if (newSoliderComponent != null && newSoliderComponent.isAttackAble)
                {
                    actionskillrecord = gameObject.AddComponent(skill.skill.key) as skillLogic;
                    actionefforesource = getEffectResource(skill.skill.effect);
                    actionskillrecord.init(skill.skill, actionefforesource, info, skill.skill.s_period, camp);
                  
                    yield return StartCoroutine(actionskillrecord.Run());
                }

                //冷却时间
                skill.groove.currentTime = 0;
            }
        }

        currentBufferSkills.Clear();
    }

    public void setCureentSkill(string name,int level=1)
    {
        // Queues a skill for attackSkill outside groove selection. The fresh skillGroove gives
        // attackSkill a timer to reset without touching a real groove's cooldown. Unknown names
        // add nothing, and level is used directly as the index into the enemyskills entry.
        SkillStateResult result = new SkillStateResult();
        if (Constrant.baseInfo.enemyskills.ContainsKey(name))
        {
            result.skill = Constrant.baseInfo.enemyskills[name][level];
            result.groove = new skillGroove();

            currentSkills.Add(result);            
        }
    }

    /// <summary>
    /// Ends at once in this class; because it is virtual, a subclass can supply its own coroutine.
    /// </summary>
    public virtual IEnumerator callBackSkill(string theskillname, int level = 0, bool isCancelsbeforeeffect = false)
    {
        yield break;
    }
}
