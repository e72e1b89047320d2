/*
 * Runs one enemy soldier: Awake caches navigation, animation, path grid and rigidbody, and init
 * then fills the EnemyData, adds footprint, skill and hit-effect components, and finds the hero
 * and the buildings in the scene. Each frame, Update recomputes steering speed from
 * EnemyTempPropertyComponent buffs and turns the body toward its velocity, while LateUpdate keeps
 * a blood bar in step with the blood field. Actions such as move, attack, attackSkill and
 * useBufferSkill run as coroutines that report back to StateControlComponent when they finish.
 * Incoming hits go through physicalAttacked or magicAttacked, which roll dodge, reduce damage by
 * defense and start either the hit reaction or soldierDie; soldierDie fades the mesh, rolls drops
 * and destroys the object.
 */
using System.Globalization;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake reads SoldierAnimationComponent and NavigationAgentComponent with GetComponent, and init
/// reads StateControlComponent, so these attributes make Unity add all three whenever this
/// component is added.
/// </summary>
[RequireComponent(typeof(SoldierAnimationComponent))]
[RequireComponent(typeof(StateControlComponent))]
[RequireComponent(typeof(NavigationAgentComponent))]
public class NewSoldierComponent : MilitaryObject
{
    /// <summary>
    /// Cached transform, assigned in both Awake and init so it is set whichever of them runs first.
    /// </summary>
    protected Transform myTransform;
    protected Rigidbody rigidBody;
	protected NavigationAgentComponent naviComponent;
	protected PathGridComponent pathGridComponent;
	protected RoleFootPrintComponent roleFootPrintComponent;
    protected SoldierAnimationComponent animationCompontent;
	
	/// <summary>
	/// Added at runtime by init, so it is null until init has run; every skill search and skill
	/// coroutine below goes through it.
	/// </summary>
	protected NewEnmeySkillComponent skillComponent;
    protected EffectShowComponent attackedEffectComponent;
    protected StateControlComponent stateComponent;
	
    protected HeroComponent heroComponent;
    /// <summary>
    /// Snapshot of the BuildComponents that existed when init ran. Entries become null once their
    /// objects are destroyed, which is why move checks each one.
    /// </summary>
    protected BuildComponent[] buildcomponent;
	
    /// <summary>
    /// Created lazily by showBlood the first time blood is positive in LateUpdate, and destroyed by
    /// hideBlood once blood drops to zero or below.
    /// </summary>
    public BloodBarListener bloodListener;
    /// <summary>
    /// When true, the hit handlers skip the knock-back and stagger rolls, so hits never interrupt
    /// this soldier.
    /// </summary>
    public bool isNoWait;

    public bool isNoBreakSkill = true;   //不需要移动技能

    /// <summary>
    /// In daily task mode this is a fresh EnemyData filled from the init argument with force and
    /// blood scaled; otherwise the argument itself is assigned.
    /// </summary>
    protected EnemyData info;
    /// <summary>
    /// Current hit points. Starts at info.e_blood, is lowered by hits with no lower bound, so it
    /// can go negative, and is capped at info.e_blood by addBlood.
    /// </summary>
    protected int blood;
    protected int defense;

    protected GameObject sparkObj;
    protected GameObject attackTarget;
    /// <summary>
    /// Counts navigation failures since the last success; both success callbacks reset it to zero.
    /// </summary>
    protected int navigationFaildCount = 0;
	
    protected SkinnedMeshRenderer skinMeshRenderer;
    /// <summary>
    /// Alpha used for the death fade; soldierDie lowers it from 1 to 0 over about 1.5 seconds.
    /// </summary>
    protected float disapper = 1f;
    /// <summary>
    /// Stays true until move first finds the hero inside the watch radius; that single switch sets
    /// firstFight on the skill component once.
    /// </summary>
    public bool isfightstate = true;
    protected List<Vector3> roadCenters = new List<Vector3>();

    protected int waveIndex = -1;
    /// <summary>
    /// Must run after Awake, because it uses the cached transform while later calls rely on
    /// naviComponent and animationCompontent. For example, in daily task mode a forceFactor of 1.5
    /// on e_force 7 gives CeilToInt(10.5) = 11.
    /// </summary>
    public void init(EnemyData data, SimpleRTS.Camp theCamp, int index)
    {
         info = new EnemyData();

        if (Constrant.isDailyTask)
        {
            // If the copy fails, info remains the fresh default EnemyData and is still used for
            // the rest of init.
            if (Utility.srcCopyEnemyData(info, data))
            {
                info.e_force = Mathf.CeilToInt(info.e_force * Constrant.dailyTaskFactor.forceFactor);
                info.e_blood = Mathf.CeilToInt(info.e_blood * Constrant.dailyTaskFactor.bloodFactor);
            }
            else
            {
                Debug.Log("Utility.srcCopyEnemyData is false,please check data");
            }
        }
        else
        {
            info = data;
        }

        // blood starts full; getSoliderFullBlood and the blood bar ratio both use info.e_blood as
        // the maximum.
        blood = info.e_blood;
        defense = info.e_defense;
        myTransform = transform;

        waveIndex = index;
        stateComponent = GetComponent<StateControlComponent>();
        roleFootPrintComponent = gameObject.AddComponent<RoleFootPrintComponent>();
        roleFootPrintComponent.init(theCamp);
        skinMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        // Steering is optional. The speed is only applied when a SteeringAgentComponent exists,
        // here and in setMoveSpeed and calculateMoveSpeed.
        SteeringAgentComponent sps = GetComponent<SteeringAgentComponent>();
        if (sps != null)
        {
            sps.m_maxSpeed = info.e_speed;
        }


        // The spark effect is instanced once as a child and kept inactive with autoplay off. The
        // hit handlers play its animation on each hit that is not dodged, and death deactivates
        // it.
        sparkObj = Instantiate(Resources.Load("Effects/Prefabs/Spark")) as GameObject;
        sparkObj.transform.parent = myTransform;
        sparkObj.transform.localPosition = sparkObj.transform.position;
        sparkObj.transform.localRotation = sparkObj.transform.localRotation;
        sparkObj.animation.playAutomatically = false;
        sparkObj.SetActive(false);
        // Takes the first HeroComponent found, which may be null; move repeats the lookup when it
        // is.
        heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        buildcomponent = FindObjectsOfType(typeof(BuildComponent)) as BuildComponent[];
		
        // The skill component receives the same info, hero and opposing camp, so its target
        // searches use the same camp as the lookups here.
        skillComponent = gameObject.AddComponent<NewEnmeySkillComponent>();
        skillComponent.init(info, heroComponent, this, roleFootPrintComponent.EnemyCamp);
        attackedEffectComponent = gameObject.AddComponent<EffectShowComponent>();
		
    }

    /// <summary>
    /// Caches the components that moveToPoint, cancleMoving, faceMovementDirection and the
    /// animation calls depend on.
    /// </summary>
    void Awake()
    {
        naviComponent = GetComponent<NavigationAgentComponent>();
        animationCompontent = GetComponent<SoldierAnimationComponent>();
        pathGridComponent = FindObjectOfType(typeof(PathGridComponent)) as PathGridComponent;
        rigidBody = GetComponent<Rigidbody>();
        myTransform = transform;
    }

    void Start()
    {
    }

    /// <summary>
    /// Both calls run every frame. calculateMoveSpeed rewrites the steering max speed from the
    /// current buffs, so adding or removing a speed buff takes effect without a new move call.
    /// </summary>
    void Update()
    {
		calculateMoveSpeed();
		faceMovementDirection();

       

    }

    public int getSoliderBlood()
    {
        return blood;
    }

    public int getSoliderFullBlood()
    {
        return info.e_blood;
    }

    /// <summary>
    /// Runs after Update so the bar reflects any blood changes made this frame.
    /// </summary>
    void LateUpdate()
    {

        // With no current map and no daily task, the bar is left untouched entirely.
        if ((Constrant.CurrentMap == null) && (Constrant.isDailyTask == false))
        {
            return;
        }
        if (blood <= 0)
        {
            hideBlood();
        }
        else
        {
            showBlood();
        }

    }

    /// <summary>
    /// Attaches the bar to the child "body/HeadPoint". If that child is missing it returns and
    /// tries again next frame. The value is a fraction: blood 30 of e_blood 120 gives 0.25.
    /// </summary>
    void showBlood()
    {
        if (bloodListener == null)
        {
            Transform head = myTransform.FindChild("body/HeadPoint");
            if (head == null)
            {
                return;
            }
            bloodListener = MenuManager.getMenuManager().showBlood(head, Vector3.zero, false, roleFootPrintComponent.camp);
        }
        bloodListener.updateValue(blood * 1.0f / info.e_blood);
    }

    void hideBlood()
    {
        if (bloodListener != null)
        {
            Destroy(bloodListener.gameObject);
            bloodListener = null;
        }
    }


    /// <summary>
    /// Clamps only at the top: with e_blood 100, blood 95 plus 10 gives 100. A negative num lowers
    /// blood with no lower bound and no death check.
    /// </summary>
    public void addBlood(int num)
    {
        blood += num;
        if (blood > info.e_blood)
        {
            blood = info.e_blood;
        }
    }


    /// <summary>
    /// The run animation starts only when navigation accepts the request; on false the caller may
    /// try another point.
    /// </summary>
    public virtual bool moveToPoint(Vector3 p)
    {
        if (naviComponent.MoveToPosition(p, 1f))
        {
            animationCompontent.playRunAnimation();
            return true;
        }

        return false;

    }
    public Skill findSoliderSkillBuffer()
    {

        return skillComponent.findEnemyInBufferSkill();
    }
	
	
	/// <summary>
	/// Returns null whenever the game is not in the PLAYING state, so no skill target is picked
	/// during pauses or endings.
	/// </summary>
	public GameObject findEnemyInSkillAttackArea()
    {
        if (SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING)
        {
            return null;
        }
		
		return skillComponent.findEnemyInSkillAttackArea();
    }

    /// <summary>
    /// Although the mask covers heroes, buildings and soldiers, only an attackable hero is
    /// returned: the first one in overlap order within the watch radius.
    /// </summary>
    public GameObject findEnemyInWatchArea()
    {
        if (SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING)
        {
            return null;
        }
        LayerMask thelayer;

        // EnemyCamp holds the opposing camp, so the mask selects that camp's hero, build and
        // soldier layers as bit flags, one bit per layer index.
        if (roleFootPrintComponent.EnemyCamp == SimpleRTS.Camp.CampA)
        {
            thelayer = (1 << Constrant.CampAHeroLayer) | (1 << Constrant.CampABuildLayer) | (1 << Constrant.CampASoldierLayer);
        }
        else
        {
            thelayer = (1 << Constrant.CampBHeroLayer) | (1 << Constrant.CampBBuildLayer) | (1 << Constrant.CampBSoldierLayer);
        }
        Collider[] cs = Physics.OverlapSphere(myTransform.position, info.e_watchradius, thelayer);

        foreach (Collider c in cs)
        {
            if (c.GetComponent<HeroComponent>() != null)
            {
                if (c.GetComponent<HeroComponent>().isAttackAble)
                {
                    return c.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as findEnemyInWatchArea, but limited to info.e_attackradius.
    /// </summary>
    public GameObject findHeroInAttackArea()
    {
        if (SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING)
        {
            return null;
        }

		LayerMask thelayer;
		
		if(roleFootPrintComponent.EnemyCamp == SimpleRTS.Camp.CampA){
			
			thelayer = (1<< Constrant.CampAHeroLayer)|(1<<Constrant.CampABuildLayer)|(1<<Constrant.CampASoldierLayer);
			
		}else{
			thelayer = (1<< Constrant.CampBHeroLayer)|(1<<Constrant.CampBBuildLayer)|(1<<Constrant.CampBSoldierLayer);
		}

        Collider[] cs = Physics.OverlapSphere(myTransform.position, info.e_attackradius, thelayer);
        
        foreach (Collider c in cs)
        {
            if (c.GetComponent<HeroComponent>() != null)
            {
                if (c.GetComponent<HeroComponent>().isAttackAble)
                {
                    return c.gameObject;
                }
            }
        }
        return null;
    }
	
	

    /// <summary>
    /// Two passes over the same overlap result make any attackable hero win over any building.
    /// Soldiers on the mask are never returned.
    /// </summary>
    public GameObject findEnemyInAttackArea()
    {
        if (SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING)
        {
            return null;
        }
        
        LayerMask thelayer;
		
		if(roleFootPrintComponent.EnemyCamp == SimpleRTS.Camp.CampA){
			
			thelayer = (1<< Constrant.CampAHeroLayer)|(1<<Constrant.CampABuildLayer)|(1<<Constrant.CampASoldierLayer);
			
		}else{
			thelayer = (1<< Constrant.CampBHeroLayer)|(1<<Constrant.CampBBuildLayer)|(1<<Constrant.CampBSoldierLayer);
		}
		
        Collider[] cs = Physics.OverlapSphere(myTransform.position, info.e_attackradius,thelayer);

        //write hero first is base on gameplay!
        foreach (Collider c in cs)
        {
			
            if(c.GetComponent<HeroComponent>()!=null){
                if(c.GetComponent<HeroComponent>().isAttackAble){
                    return c.gameObject;
                }
            }

        }

 
        foreach (Collider c in cs)
        {
			
            if(c.GetComponent<BuildComponent>()!=null){

                if(c.GetComponent<BuildComponent>().isAttackAble){
 
                    return c.gameObject;

                }
            }
        }
        return null;
    }

    /// <summary>
    /// Cancels the active navigation request before switching to the idle animation so the agent
    /// does not keep sliding.
    /// </summary>
    public virtual void stay()
    {
        cancleMoving();
        animationCompontent.playStayAnimation();

    }

    public void setMoveSpeed(float speed)
    {
        SteeringAgentComponent sps = GetComponent<SteeringAgentComponent>();
        if (sps != null)
        {
            sps.m_maxSpeed = speed;
        }
    }

    /// <summary>
    /// Picks the destination in priority order: the passed target's attack points, otherwise the
    /// nearest tracked building, otherwise the hero. It does nothing while the hero is missing or
    /// not attackable. Speed buffs are summed first: MoveSpeed buffs of 20 and -10 on e_speed 5
    /// give 5 × 1.1 = 5.5.
    /// </summary>
    public virtual void move(GameObject targetObject = null)
    {
        if (heroComponent == null)
        {
            heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
            if (heroComponent == null)
            {
                return;
            }
        }
        //if hero is not attack able ,with out move and attack!
        if (!heroComponent.isAttackAble)
        {
            return;
        }

        // The first call that finds the hero inside the watch radius sets firstFight; isfightstate
        // going false keeps it from being set again.
        float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
        if ((distance <= info.e_watchradius) && isfightstate)
        {
            skillComponent.firstFight = true;
            isfightstate = false;
        }
        EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();

        int tmpSpeed = 0;

        foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
        {
            tmpSpeed += eptmp.MoveSpeed;
        }
        float newSpeed = info.e_speed * (1 + tmpSpeed / 100.0f);

        setMoveSpeed(newSpeed);
        
        if (targetObject != null)
        {
            // A target without a FootPrintComponent cannot supply attack points, so the move is
            // abandoned.
            if (targetObject.GetComponent<FootPrintComponent>() == null)
            {
                Debug.Log("soider move target get component FootPrintComponent is null :");
                return;
            }
            // Tries each attack point in order, cancelling before each attempt so a rejected
            // request leaves nothing active, and stops at the first point navigation accepts.
            List<Vector3> avilablePoints = targetObject.GetComponent<FootPrintComponent>().getAttackAblePoints();
            if (avilablePoints != null && avilablePoints.Count > 0)
            {
                foreach (Vector3 p in avilablePoints)
                {
                    cancleMoving();
                    if (moveToPoint(p))
                    {
                        break;
                    }
                }
            }
            else
            {
                Debug.LogWarning("no avilable point found for build : " + heroComponent.name);
            }
            return;
        }
        else if (buildcomponent != null && buildcomponent.Length > 0)
        {
            BuildComponent theLast = null;
            Vector3 lastLength = new Vector3(0, 0, 0);
            Vector3 tempLength = new Vector3(0, 0, 0);
            if (buildcomponent[0] == null)
            {
                return;
            }
			
			
            lastLength = buildcomponent[0].transform.position - myTransform.position;
            theLast = buildcomponent[0];
            foreach (BuildComponent bc in buildcomponent)
            {
                if (bc == null)
                {
                    continue;
                }
                tempLength = bc.transform.position - myTransform.position;

                if (lastLength.magnitude >= tempLength.magnitude)
                {
                    lastLength = tempLength;
                    theLast = bc;
                }
            }
            // This expects the chosen building to carry a FootPrintComponent.
            List<Vector3> avilablePoints = theLast.GetComponent<FootPrintComponent>().getAttackAblePoints();
            if (avilablePoints != null && avilablePoints.Count > 0)
            {
                foreach (Vector3 p in avilablePoints)
                {
                    cancleMoving();
                    if (moveToPoint(p))
                    {
                        break;
                    }
                }
            }
        }
        else if (heroComponent != null)
        {
            // Reached only when no buildings are tracked; the soldier then heads for one of the
            // hero's attack points.
            List<Vector3> avilablePoints = heroComponent.GetComponent<FootPrintComponent>().getAttackAblePoints();
            if (avilablePoints != null && avilablePoints.Count > 0)
            {
                foreach (Vector3 p in avilablePoints)
                {
                    cancleMoving();
                    if (moveToPoint(p))
                    {
                        break;
                    }
                }
            }
            else
            {
                Debug.LogWarning("no avilable point found for build : " + heroComponent.name);
            }
            return;
        }
        else
        {
            cancleMoving();
        }
        return;
    }
    public virtual void PatrollMove()
    {

    }

	
	
    /// <summary>
    /// Coroutines run on this MonoBehaviour, so they stop when the object is destroyed at the end
    /// of soldierDie.
    /// </summary>
    public virtual void useBufferSkill()
    {
        StartCoroutine(soliderUserBufferSkill());
    }

    /// <summary>
    /// Acts only in the attack state. It waits for the skill coroutine to finish, then reports the
    /// attack done with a zero cooldown.
    /// </summary>
    public IEnumerator soliderUserBufferSkill()
    {
        if (!stateComponent.isAttackState())
        {
            yield break;
        }
        yield return StartCoroutine(skillComponent.userBufferSkill());
        stateComponent.soldierFinishAttack(0);

    }

    public virtual void attack(GameObject target)
    {
      
        StartCoroutine(soldierAttack(target));

    }

    /// <summary>
    /// Timeline: face the target, play the sound, and run the animation at the buffed attack speed.
    /// The hit resolves halfway through and the cooldown is reported at the end. With attackspeed
    /// 1.2 that is 0.6 seconds, then the hit, then 0.6 seconds more.
    /// </summary>
    private IEnumerator soldierAttack(GameObject target)
    {
        if (target == null)
        {
            yield break;
        }
	
        myTransform.LookAt(target.transform.position);
		
        AudioManager.getAudioManager().playSoundEffect(info.attackaudio);
        float attackspeed = calculateAttackSpeed();

        animationCompontent.playAttackAnimation(attackspeed);
        
		yield return new WaitForSeconds(attackspeed/2.0f);
		
        // The target or the state may have changed during the wait, so both are checked again
        // before any damage.
        if(target == null){
            yield break;
        }
		
		if(!stateComponent.isAttackState()){
			yield break;
		}
        

        // The area scan only decides whether a hit lands at all; damage still goes to the target
        // that was passed in, whichever object the scan found.
        GameObject enemy = findEnemyInAttackArea();
        if (enemy != null)
        {
            MilitaryObject military = target.GetComponent<MilitaryObject>();
            
            if (military != null)
            {
                AttackInfo objectinfo = new AttackInfo();

                objectinfo.force = calculateForce();
                objectinfo.level = info.e_level;
                objectinfo.backRate = info.e_backrate;
                objectinfo.backRange = info.e_backrange;
                objectinfo.critRate = info.e_critrate;
                objectinfo.waitRate = info.e_waitrate;
                objectinfo.hit = info.e_hit;
                objectinfo.emenyType = info.type;
                objectinfo.objectTranform = myTransform;

                AttackResult attackresult = military.physicalAttacked(objectinfo);

                // Lifesteal applies only when the target did not dodge.
                if (!attackresult.ismiss)
                {
                    int theblood = calculateVampire();
                    addBlood(theblood);

                }

 
            }
        }
		
		yield return new WaitForSeconds(attackspeed/2.0f);
		
		// The cooldown uses the same attack-speed buff sum as the animation time.
		float attackperiod = calculateAttackSpeedPeriod();
		stateComponent.soldierFinishAttack(attackperiod);
    }


    public virtual void attackSkill(GameObject target)
    {
        StartCoroutine(soliderAttackSkill(target));
    }

    /// <summary>
    /// Unlike soldierAttack, this uses the raw info.e_attackspeed and e_attackperiod with no buff
    /// scaling.
    /// </summary>
    public IEnumerator soliderAttackSkill(GameObject target)
    {
        if (target == null)
        {            
            Debug.Log(" solider attack  target is null");
            yield break; 
        }

        myTransform.LookAt(target.transform.position);

        yield return new WaitForSeconds(info.e_attackspeed/2.0f);
        
        if(!stateComponent.isAttackState()){
            yield break;
        }
        yield return StartCoroutine(skillComponent.attackSkill());
        stateComponent.soldierFinishAttack(info.e_attackperiod);
    }


    /// <summary>
    /// Returns the first buff component whose name matches exactly, or null if none does.
    /// </summary>
    public EnemyTempPropertyComponent getBufferByName(string name)
    {
        EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();

        foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
        {
            if (eptmp.getPropertyName().Equals(name))
            {
                return eptmp;
            }
        }
        return null;
    }
    /// <summary>
    /// Ignores zero and negative amounts. Death starts only once blood falls below zero while still
    /// attackable; soldierDie clears isAttackAble, so a second death is not started.
    /// </summary>
    public override void reduceObjectBlood(int reduceblood)
    {

        if (reduceblood > 0)
        {
            this.blood -= reduceblood;

            MenuManager.getMenuManager().showSkillDemageText(myTransform.position, reduceblood);

            if (this.blood < 0 && isAttackAble)
            {
                StartCoroutine(soldierDie(false,0));
            }
        }


    }

    public override void Controlskill(float controltime)
    {

    }

    /// <summary>
    /// Dodge chance in percent is ceil(100 × dodge / (dodge + hit)). With e_dodge 20 and hit 80
    /// that is 20, and Random.Range(1, 101) yields 1 to 100, so rolls 1 to 19 dodge.
    /// </summary>
    public override AttackResult magicAttacked(AttackInfo objectInfo)
    {
        AttackResult res = new AttackResult();
        // A dying or otherwise unattackable soldier returns a non-miss result with default damage
        // and takes no blood.
        if (!isAttackAble)
        {
            res.ismiss = false;
            return res;
        }

        int dodge = Mathf.CeilToInt(info.e_dodge * 100.0f / (info.e_dodge + objectInfo.hit));
        int testdodge = UnityEngine.Random.Range(1, 101);

        if (testdodge < dodge)
        {
            MenuManager.getMenuManager().showDodgeText(myTransform.position);
            res.ismiss = true;
            return res;
        }

        if (!sparkObj.animation.isPlaying)
        {
            sparkObj.animation.Play();
        }
		
		// The multiplier comes from a table keyed by attacker weapon type and then this soldier's
		// type, defaulting to "1". Invariant-culture parsing reads "1.5" the same way in every
		// locale.
		string restraintrate = "1";
		if(Constrant.baseInfo.typeData.ContainsKey(objectInfo.weapon.type)){
			if(Constrant.baseInfo.typeData[objectInfo.weapon.type].ContainsKey(info.type)){
				restraintrate = Constrant.baseInfo.typeData[objectInfo.weapon.type][info.type];
			}
		}
        
		float restraint = float.Parse(restraintrate, CultureInfo.InvariantCulture);
        int define = calculateDefine();

        // Defense is turned into a reduction fraction. With define 50 and an argument of 100 it is
        // 50/150, so force 90 becomes 90 × 2/3 = 60, and a restraint of 1.5 makes it ceil(90) =
        // 90.
        float percentDemagePrevent = define * 1.0f / (define + Constrant.demagePreventArgument);
        int demage = Mathf.CeilToInt(objectInfo.force * (1 - percentDemagePrevent) * restraint);
        if (MenuManager.getMenuManager() != null)
        {
            MenuManager.getMenuManager().showSkillDemageText(myTransform.position, demage);
        }
        res.demage = demage;
        blood -= demage;
        if (attackedEffectComponent != null)
        {
            Skill skill = new Skill();
            skill.type = objectInfo.emenyType;
            skill.s_period = 0.5f;
            attackedEffectComponent.showSoliderSkilled(skill);

        }
        float back = 0f;

        bool isWait = false;
        bool isback = false;
        objectInfo.demageblood = demage;

        // A hardening buff blocks both the knock-back and the stagger rolls.
        EnemyTempPropertyComponent bufferHarden = getBufferByName(Constrant.EnemyAddHardeningbuffer);
        if (bufferHarden != null)
        {
            Debug.Log("the solider user harden skill ,it not wait!  ");
        }
        else if (!isNoWait)
        {
            // The knock-back roll comes first: backRate 30 means rolls 1 to 30 knock back and also
            // stagger. Only when it fails is a separate roll made against waitRate for a plain
            // stagger.
            testdodge = UnityEngine.Random.Range(1, 101);
            if (testdodge <= objectInfo.backRate)
            {
                isWait = true;
                back = objectInfo.backRange;
                isback = true;
            }
            else
            {
                testdodge = UnityEngine.Random.Range(1, 101);
                if (testdodge <= objectInfo.waitRate)
                {
                    isWait = true;
                }
            }
        }
        else
        {
            isWait = false;
        }

        AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);
        // Surviving hits run the reaction coroutine; a lethal one goes straight to death with the
        // rolled knock-back.
        if (blood > 0)
        {

            StartCoroutine(soldierAttacked(objectInfo, isWait, isback));
           
         }
        else
        {

            StartCoroutine(soldierDie(isback,back));
        }
        return res;

    }

    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult res = new AttackResult();
        if (!isAttackAble)
        {
            res.ismiss = false;
            return res;
        }

        int dodge = Mathf.CeilToInt(info.e_dodge * 100.0f / (info.e_dodge + objectInfo.hit));
        int testdodge = UnityEngine.Random.Range(1, 101);

        if (testdodge < dodge)
        {
            MenuManager.getMenuManager().showDodgeText(myTransform.position);
            res.ismiss = true;
            return res;
        }

        if (!sparkObj.animation.isPlaying)
        {
            sparkObj.animation.Play();
        }
		
		
		string restraintrate = "1";
		// The weapon is optional here; without one the restraint stays at 1.
		if(objectInfo.weapon != null){
			if(Constrant.baseInfo.typeData.ContainsKey(objectInfo.weapon.type)){
				if(Constrant.baseInfo.typeData[objectInfo.weapon.type].ContainsKey(info.type)){
					restraintrate = Constrant.baseInfo.typeData[objectInfo.weapon.type][info.type];
				}
			}
		}
		float restraint = float.Parse(restraintrate, CultureInfo.InvariantCulture);

        int define = calculateDefine();

        float percentDemagePrevent = define * 1.0f / (define + Constrant.demagePreventArgument);
        int demage = Mathf.CeilToInt(objectInfo.force * (1 - percentDemagePrevent) * restraint);


        //do not use demage < 0 is means !
        testdodge = UnityEngine.Random.Range(1, 101);
        if (demage > 0)
        {
            if (testdodge <= objectInfo.critRate)
            {
                // A crit multiplies by 1.5 and rounds up: 7 becomes ceil(10.5) = 11.
                demage = Mathf.CeilToInt(demage * 1.5f);
                res.iscrit = true;
                MenuManager.getMenuManager().showCirtText(myTransform.position, demage);
            }
            else
            {
                MenuManager.getMenuManager().showAttackText(myTransform.position, demage);
            }
        }
        res.demage = demage;
        blood -= demage;
        if (attackedEffectComponent != null)
        {
            Skill skill = new Skill();
            // Physical hits always show the physical effect type, whatever the attacker's type.
            skill.type = Constrant.GameTypeRestraint_Physic;
            skill.s_period = 0.5f;
            attackedEffectComponent.showSoliderSkilled(skill);

        }
        float back = 0f;

        bool isWait = false;
        bool isback = false;

        EnemyTempPropertyComponent bufferHarden = getBufferByName(Constrant.EnemyAddHardeningbuffer);
        if (bufferHarden != null)
        {
            Debug.Log("the solider user harden skill ,it not wait!  ");
        }
        else if (!isNoWait)
        {
            testdodge = UnityEngine.Random.Range(1, 101);
            if (testdodge <= objectInfo.backRate)
            {
                isWait = true;
                back = objectInfo.backRange;
                isback = true;
            }
            else
            {
                testdodge = UnityEngine.Random.Range(1, 101);
                if (testdodge <= objectInfo.waitRate)
                {
                    isWait = true;
                }
            }
        }
        else
        {
            isWait = false;
        }
               
        AudioManager.getAudioManager().playAttackedSoundEffect("");
        if (blood > 0)
        {
            StartCoroutine(soldierAttacked(objectInfo, isWait,isback));
        }
        else
        {
            // The spark is hidden at once here; soldierDie deactivates it again as well.
            sparkObj.SetActive(false);
            StartCoroutine(soldierDie(isback,back));
        }
        return res;

    }

    /// <summary>
    /// Cancels navigation, plays the stagger only when isWait is set, faces the hero, optionally
    /// slides back, then ends the stagger after the animation's period. The hit handlers only set
    /// isback together with isWait, so a slide always uses the animation length as its tween time.
    /// </summary>
    protected virtual IEnumerator soldierAttacked(AttackInfo objectInfo, bool isWait, bool isback)
    {
        if(!isAttackAble){
            Debug.Log("IEnumerator soldierAttacked TTTTTTTTTTTTTTTTTT");
            yield break;
        }
        naviComponent.CancelActiveRequest();

        float period = 0;
        if (isWait)
        {
            stateComponent.soldierAttacked();
            period = animationCompontent.playAttackedAnimation();
        }

        // Points from the attacker toward this soldier, so the knock-back pushes away from whoever
        // struck.
        Vector3 attrackDirection = myTransform.position - objectInfo.objectTranform.position;

        // Faces the hero with y zeroed, whoever the attacker was.
        if (heroComponent != null)
        {
            Vector3 lookAtPoint = heroComponent.transform.position;
            lookAtPoint.y = 0;
            myTransform.LookAt(lookAtPoint);
        }
        float back = 0;
        if (isback)
        {
            back = objectInfo.backRange;
        }


        if (back > 0)
        {
            attrackDirection.Normalize();
            Ray ray = new Ray(myTransform.position, attrackDirection);
            RaycastHit hit;
            // The raycast only hits the land layer within 100 units. When it finds nothing,
            // no land is in the way, and the full slide is used.
            bool hitLand = Physics.Raycast(ray, out hit, 100.0f, 1 << Constrant.LandLayer);
            Vector3 hitPos = hit.point - myTransform.position;
            // If no land lies closer than the slide, the full distance is used. Otherwise the
            // soldier stops 2 units short of the hit point: with back 5 and land at 3, it ends 1
            // unit from where it started.
            if (!hitLand || back < hitPos.magnitude)
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", myTransform.position + ray.direction * back, "time", period));
            }
            else
            {
                Debug.DrawLine(myTransform.position, hit.point, Color.red,5);
                iTween.MoveTo(gameObject, iTween.Hash("position", hit.point - ray.direction * 2f, "time", period));
            }
        }

        yield return new WaitForSeconds(period);

        // The stagger ends with the base attack period as the cooldown passed to the state
        // component.
        if (isWait)
        {
            stateComponent.soldierAttackedFinished(info.e_attackperiod);
        }
    }

    /// <summary>
    /// Clears isAttackAble first, so later hits return early and reduceObjectBlood cannot start
    /// another death. The knock-back here pushes away from the hero, not the attacker, over 1
    /// second. After a quarter of the die animation it rolls drops, then fades at 1/1.5 per second
    /// (about 1.5 s) and destroys the object.
    /// </summary>
    public virtual IEnumerator soldierDie(bool isback,float back)
    {
        isAttackAble = false;
        
        cancleMoving();
		
        ReleaseActiveEffect();

        stateComponent.soldierDieing();
        sparkObj.SetActive(false);
        AudioManager.getAudioManager().playSoundEffect(info.dieaudio);
        float period = animationCompontent.playDieAnimation();
        if (isback && heroComponent != null)
        {
            Vector3 attrackDirection = myTransform.position - heroComponent.gameObject.transform.position;
            attrackDirection.Normalize();
            Ray ray = new Ray(myTransform.position, attrackDirection);
            RaycastHit hit;
            bool hitLand = Physics.Raycast(ray, out hit, 100.0f, 1 << Constrant.LandLayer);
            Vector3 hitPos = hit.point - myTransform.position;
            if (!hitLand || back < hitPos.magnitude)
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", myTransform.position + ray.direction * back, "time", 1.0f));
            }
            else
            {
                
                Debug.DrawLine(myTransform.position, hit.point,Color.red,5);
                iTween.MoveTo(gameObject, iTween.Hash("position", hit.point - ray.direction * 2f, "time", 1.0f));

            }
        }
        yield return new WaitForSeconds(period / 4.0f);

        DropItem();

        // The last step that takes disapper to zero or below is not written to the material, so
        // the final alpha set is the last positive value.
        while (disapper > 0f)
        {
            disapper -= Time.deltaTime * 1 / 1.5f;
            if (disapper > 0f)
            {
                skinMeshRenderer.sharedMaterial.SetFloat("_Alpha", disapper);

            }
            // Yielding any non-wait value resumes next frame, giving one fade step per frame.
            yield return 1;
        }
        GameObject.Destroy(gameObject);
    }
	
	
	/// <summary>
	/// Destroys child objects named after any skill effect in the skill grooves, plus a child named
	/// "Shaped", so lingering effects do not outlive the soldier. Only the first child matching
	/// each name is removed.
	/// </summary>
	public void ReleaseActiveEffect(){
		List<skillGroove> grooves = skillComponent.getSkillGrooveList();
		
		foreach(skillGroove g in grooves){
			
			foreach(skillandRate sr in g.skillrates){
			    Transform effectControl = FindChildByName(sr.skill.effect);
				if(effectControl != null){
					Destroy(effectControl.gameObject);
				}
			}
			
		}
		
		Transform sharedInstance = FindChildByName("Shaped");
		if(sharedInstance != null){
			Destroy(sharedInstance.gameObject);
		}
		
	}

    /// <summary>
    /// Searches this object and its active descendants in hierarchy order and returns the first
    /// exact name match, or null.
    /// </summary>
    private Transform FindChildByName(string childName){
        Transform problemChild = null;

        Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform child in children)
        {
            if (child.gameObject.name == childName)
            {
                problemChild = child;
                break;
            }
        }
        return problemChild;
    }

    /// <summary>
    /// dropid and droprate are parallel pipe-separated lists, for example "a|b" with "30|5". For
    /// each item a roll from 0 to 100 drops it when the roll is below its rate plus any drop
    /// buffer, so a rate of 30 drops on 30 of 101 values.
    /// </summary>
    public void DropItem()
    {
        String[] dropItems = info.dropid.Split('|');
        String[] dropRate = info.droprate.Split('|');
        if ((dropItems.Length == 0) || (dropRate.Length == 0))
        {
			return;
        }


        if (dropItems.Length != dropRate.Length)
        {
            Debug.Log("Drop item key and rate no the same length ");
            return;
        }

        for (int i = 0; i < dropItems.Length; i++)
        {
			// The first empty key or rate stops the whole loop, so later entries are not rolled.
			if((dropItems[i].Equals(string.Empty)) || (dropRate[i].Equals(string.Empty))){
				return;
			}
			int rateRand = UnityEngine.Random.Range(0,101);
			int itemRate = 0;
			if(Constrant.buffers.ContainsKey(Constrant.Buffer_Drop)){
				itemRate = Constrant.buffers[Constrant.Buffer_Drop].b_effectvalue;
			}
			// int.Parse throws on a rate that is not an integer, which ends DropItem and the drops
			// after it.
			int initRate = int.Parse(dropRate[i]);
			if(rateRand < (initRate + itemRate)){
				AudioManager.getAudioManager().playSoundEffect(AudioManager.DropItemAudio);
				StartCoroutine(DropInitItem(dropItems[i]));
			}

        }
    }

    /// <summary>
    /// Finds the drop data by key, instantiates the main asset of its bundle, scatters it within ±2
    /// units on x and z, swaps the shader and attaches a behaviour chosen by type. A type that
    /// matches no constant spawns the item with no behaviour.
    /// </summary>
    public IEnumerator DropInitItem(string itemkey)
    {
        DropItemData dropitem = null;
        foreach (DropItemData item in Constrant.baseInfo.drops)
        {
            if (item.key.Equals(itemkey))
            {
                dropitem = item;
                break;
            }

        }

        if (dropitem != null)
        {
            AssetBundle assetBundle = AssetsManager.getAssetsManager().getAsset(dropitem.asset);
            if (assetBundle == null)
            {
                Debug.Log("Drop Item : "+dropitem.asset +" resource no find");
                yield break;
            }

            GameObject itemObj = Instantiate(assetBundle.mainAsset) as GameObject;
            if (itemObj == null)
            {
				Debug.Log("load drop item assert is erro,please check resource path or name !");
                yield break;
            }
            float randPosX = UnityEngine.Random.Range(-2f, 2f);
            float randPoxZ = UnityEngine.Random.Range(-2f, 2f);
            Vector3 temp = new Vector3(randPosX, 0, randPoxZ);
            itemObj.transform.position = myTransform.position + temp;

            itemObj.transform.localRotation = Quaternion.identity;

            itemObj.name = dropitem.key;
            itemObj.SetActive(true);

            MeshRenderer[] renders = itemObj.GetComponentsInChildren<MeshRenderer>();

            // One new material is built from the first renderer's material and shared by all
            // renderers of the item.
            Material m = null;
            foreach (MeshRenderer render in renders)
            {
                if (m == null)
                {
                    m = new Material(render.sharedMaterial);
                    m.shader = Shader.Find(Constrant.SoldierPaintShaderName);
                }
                render.sharedMaterial = m;

            }


            if (Constrant.DropItemTypeAttack.Equals(dropitem.type))
            {
                DropAttackItemComponent attackcomponent = itemObj.AddComponent<DropAttackItemComponent>();
                if (attackcomponent != null)
                {
                    attackcomponent.init(dropitem);

                }
            }
            else if (Constrant.DropItemTypeBlood.Equals(dropitem.type))
            {
                DropBloodItemComponent bloodcomponent = itemObj.AddComponent<DropBloodItemComponent>();
                if (bloodcomponent != null)
                {
                    bloodcomponent.init(dropitem);
                }
            }
            else if (Constrant.DropItemTypeCD.Equals(dropitem.type))
            {
                DropCDItemComponent cdcomponent = itemObj.AddComponent<DropCDItemComponent>();
                if (cdcomponent != null)
                {
                    cdcomponent.init(dropitem);

                }
            }
            else if (Constrant.DropItemTypeDefense.Equals(dropitem.type))
            {
                DropDefenseItemComponent defensecomponent = itemObj.AddComponent<DropDefenseItemComponent>();
                if (defensecomponent != null)
                {
                    defensecomponent.init(dropitem);

                }
            }
            else if (Constrant.DropItemTypeMagic.Equals(dropitem.type))
            {
                DropMagicItemComponent magiccomponent = itemObj.AddComponent<DropMagicItemComponent>();
                if (magiccomponent != null)
                {
                    magiccomponent.init(dropitem);

                }
            }
			// Ends here once the key was matched, so the log below is reached only when no drop
			// data has that key.
			yield break;
		}
        Debug.Log("no find drop item data!");



    }

    /// <summary>
    /// Defense buffs are summed percentages on base defense: e_defense 40 with +25 gives ceil(50) =
    /// 50.
    /// </summary>
    public override int calculateDefine()
    {
        EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();


        int tmpDefense = 0;

        foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
        {
            tmpDefense += eptmp.defense;
        }
        if (tmpDefense > 0)
        {
            Debug.Log("The solider user add defense success!  " + tmpDefense);
        }

        int tobody = Mathf.CeilToInt(info.e_defense * (1 + tmpDefense / 100.0f));
        return tobody;
    }
    /// <summary>
    /// With no buff components the sum is 0 and max speed is reset to info.e_speed, so removing a
    /// buff restores the base speed on the next frame. It returns the percentage sum, not the
    /// speed.
    /// </summary>
    public override int calculateMoveSpeed()
    {
        EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();

        int tmpSpeed = 0;

        foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
        {
            tmpSpeed += eptmp.MoveSpeed;
        }

		
		if(enemyPropertys.Length > 0){
			SteeringAgentComponent sps = GetComponent<SteeringAgentComponent>();
	        // info is checked because Update can run before init has assigned it.
	        if (sps != null && info != null)
	        {
	            sps.m_maxSpeed = info.e_speed * (1 + tmpSpeed / 100.0f);
	        }
		}else{
			SteeringAgentComponent sps = GetComponent<SteeringAgentComponent>();
	        if (sps != null && info != null)
	        {
	            sps.m_maxSpeed = info.e_speed * (1 + tmpSpeed / 100.0f);
	        }
		}
		
        return tmpSpeed;
    }

    /// <summary>
    /// Attack-speed buffs shorten the duration: e_attackspeed 1.0 with +20 gives 0.8. A sum of 100
    /// or more gives zero or a negative time.
    /// </summary>
    public float calculateAttackSpeed()
    {
        EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();

        int tmpSpeed = 0;

        foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
        {
            tmpSpeed += eptmp.Attackspeed;
        }

        float tobody = info.e_attackspeed * (1 - tmpSpeed / 100.0f);
        return tobody;
    }
    
    /// <summary>
    /// Scales the cooldown by the same buff sum as calculateAttackSpeed, so one buff speeds up
    /// both.
    /// </summary>
    public float calculateAttackSpeedPeriod()
   {
       EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();

       int tmpSpeed = 0;

       foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
       {
           tmpSpeed += eptmp.Attackspeed;
       }
       float tobody = info.e_attackperiod * (1 - tmpSpeed / 100.0f);
       return tobody;
   }
	/// <summary>
	/// Lifesteal is a percentage of base force, not of damage dealt: e_force 50 with vampire 10
	/// gives ceil(5) = 5.
	/// </summary>
	public int calculateVampire(){

		EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();
       int tmpSpeed = 0;
       foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
       {
           tmpSpeed += eptmp.vampire;
       }
       int tobody = Mathf.CeilToInt(info.e_force * tmpSpeed / 100.0f);

       return tobody;

    }

    /// <summary>
    /// Force buffs add percentages to base force: 50 with +30 gives 65.
    /// </summary>
    public override int calculateForce()
    {
        EnemyTempPropertyComponent[] enemyPropertys = this.GetComponents<EnemyTempPropertyComponent>();

        int tmpForce = 0;

        foreach (EnemyTempPropertyComponent eptmp in enemyPropertys)
        {
            tmpForce += eptmp.force;
        }
        int tobody = Mathf.CeilToInt(info.e_force * (1 + tmpForce / 100.0f)); 
        return tobody;
    }


    /// <summary>
    /// Each known attack type sets _ShowRed to 0 with its own tint colour. The reset is scheduled
    /// one second later in every case, including unknown types that set no tint.
    /// </summary>
    public override void showAttackedColor(String attrackType)
    {
        if (attrackType.Equals(Constrant.GameTypeRestraint_Wing))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", Color.red);
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Ground))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", Color.red);
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Fire))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", Color.blue);
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Electric))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", new Color32(30, 60, 200, 255));
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Dark))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", new Color32(120, 60, 200, 255));
        }
        Invoke("showCommonColor", 1f);

    }


    /// <summary>
    /// Called by Invoke from showAttackedColor; setting _ShowRed back to 1 ends the tint.
    /// </summary>
    void showCommonColor()
    {
        skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 1);
    }

    #region 进入状态前的纯方法接口
	/// <summary>
	/// Every move attempt and every stop goes through this so that only one navigation request is
	/// active at a time.
	/// </summary>
	public void cancleMoving(){
		naviComponent.CancelActiveRequest();
	}
    #endregion

    #region  移动辅助方法
    /// <summary>
    /// Vertical motion is ignored, and speeds at or below 0.1 leave the facing alone, so a nearly
    /// stopped soldier does not jitter.
    /// </summary>
    protected virtual void faceMovementDirection()
    {
        Vector3 velocity = rigidBody.velocity;
        velocity.y = 0;
        if (velocity.magnitude > 0.1)
        {
            myTransform.forward = velocity.normalized;
        }
    }
    #endregion

	/// <summary>
	/// When teammates share this position, only the one whose name sorts lower moves aside: it
	/// checks for any teammate whose name compares greater than its own. It tweens linearly at
	/// speed 4 to a free spot and sends returnToStayState when done. After more than 5 failures in
	/// a row, every further failure logs a warning.
	/// </summary>
	public virtual void OnNavigationRequestFailed(){
		++navigationFaildCount;
		
		List<GameObject> teammates = roleFootPrintComponent.getTeammateInMyPosition();
		if(teammates.Count > 0){
			Debug.Log("has teamate in the same position");
		}
		foreach(GameObject mate in teammates){
			if(mate.name.CompareTo(myTransform.name) > 0){
				bool isblankPositionFind;
				Vector3 blankPosition = roleFootPrintComponent.getBlankPositionAround(out isblankPositionFind);
				if(isblankPositionFind){
					Hashtable args = new Hashtable();
				    args.Add("position", blankPosition);
				    args.Add("speed", 4);
				    args.Add("easetype", iTween.EaseType.linear);
				    args.Add("oncomplete", "returnToStayState");
				    iTween.MoveTo(gameObject, args);
					animationCompontent.playRunAnimation();
				}
				
				break;
			}
		}
		
		if(navigationFaildCount > 5){
			Debug.LogWarning(myTransform.name+" navigation faild!");
		}
		
	}

	/// <summary>
	/// Steering and navigation successes both reset the failure count.
	/// </summary>
	public virtual void OnSteeringRequestSucceeded(){
		navigationFaildCount = 0;
	}

	public virtual void OnNavigationRequestSucceeded(){
		navigationFaildCount = 0;
	}
	
	
	/// <summary>
	/// On defeat the soldier only stops moving; on victory it also plays the victory animation.
	/// </summary>
	public override void faild(){
		cancleMoving();
	}
	
	public override void victory(){
		cancleMoving();
		animationCompontent.playVictoryAnimation();
	}
	
	public override void normal(){
	}
	
	
    /// <summary>
    /// Example: e_level 10 against level 5 gives 2, and e_force 50 with demagePrevent 4 gives 50 ×
    /// 0.5 × 0.2 = 5, so ceil(7) = 7.
    /// </summary>
    public override int getBaseAttrack(AttackInfo isAttrack)
    {
        int baseAttack = 0;
        baseAttack = Mathf.CeilToInt((float)info.e_level / isAttrack.level + (info.e_force * (2f / isAttrack.demagePrevent)) * 0.2f);
        return baseAttack;
		
    }

    public override int getDemagePrevent()
    {
        int demagePrevent = 0;

        int define = calculateDefine();
        demagePrevent = Mathf.CeilToInt(define / (define + Constrant.demagePreventArgument));
		
        return demagePrevent;
    }

    public override int getLevel()
    {
        int level = 0;
        level = info.e_level;
        return level;
    }
    public override string getTypeName()
    {
        string typeName = string.Empty;
        typeName = info.type;
        return typeName;
    }
	
}
