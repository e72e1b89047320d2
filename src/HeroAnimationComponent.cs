/*
 * Plays the hero's clips through the legacy Animation component on a transform handed in by init.
 * Until init gets a non-null transform, every play method returns 0 and does nothing. Most methods
 * set the clip's layer and wrap mode, start it, and return its length in seconds so callers can
 * time follow-up actions. Stay and Run loop on layer 0, attacks run on layer 2 and Victory on
 * layer 4, so higher-layer clips take precedence over the loop underneath. The hit and death clips
 * stop everything first.
 */
using UnityEngine;

public class HeroAnimationComponent : MonoBehaviour
{
    static string StayAnimationName = "Stay";
    static string RunAnimationName = "Run";
    /// <summary>
    /// The actionIndex given to playAttackAnimation indexes this array, so valid values are 0 to 3.
    /// </summary>
    static string[] AttackAnimationName = new string[] { "Attack1", "Attack2", "Attack3", "Attack4" };
    static string[] AttackedAnimationName = new string[] { "Attacked1" };
    static string DieAnimationName = "Die";
    static string SkillAnimationName = "Skill";
    static string VictoryAnimationName = "Victory";

    Transform playerTransform;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(Transform heroTransform)
    {
        playerTransform = heroTransform;
    }

    public float playAnimationByName(string animationName)
    {
        if (playerTransform == null)
        {
            return 0;
        }
        // The indexer yields null for an unknown clip name. That case is logged and reported as
        // length 0 instead of failing on the lines below.
        if (playerTransform.animation[animationName] == null)
        {
            Debug.LogError("The animation with name :" + animationName + " not found!");
            return 0;
        }
        playerTransform.animation[animationName].layer = 0;
        playerTransform.animation.Play(animationName);
        return playerTransform.animation[animationName].length;
    }

    public float playAnimationByName(string animationName, WrapMode mode)
    {
        if (playerTransform == null)
        {
            return 0;
        }
        if (playerTransform.animation[animationName] == null)
        {
            Debug.LogError("The animation with name :" + animationName + " not found!");
            return 0;
        }
        playerTransform.animation[animationName].layer = 0;
        playerTransform.animation[animationName].wrapMode = mode;
        playerTransform.animation.Play(animationName);
        return playerTransform.animation[animationName].length;
    }

    public float playStayAnimation()
    {
        // Returning 0 when Stay is already playing lets callers invoke this every frame without
        // restarting the loop. That 0 looks the same as the missing-transform case.
        if (playerTransform == null || playerTransform.animation.IsPlaying(StayAnimationName))
        {
            return 0;
        }
        playerTransform.animation[StayAnimationName].layer = 0;
        playerTransform.animation[StayAnimationName].wrapMode = WrapMode.Loop;
        playerTransform.animation.Play(StayAnimationName);
        return playerTransform.animation[StayAnimationName].length;
    }

    public float playRunAnimation()
    {
        if (playerTransform == null || playerTransform.animation.IsPlaying(RunAnimationName))
        {
            return 0;
        }
        if (playerTransform.animation.IsPlaying(StayAnimationName))
        {
            playerTransform.animation.Stop(StayAnimationName);
        }
        playerTransform.animation[RunAnimationName].layer = 0;
        playerTransform.animation[RunAnimationName].wrapMode = WrapMode.Loop;
        playerTransform.animation.Play(RunAnimationName);
        return playerTransform.animation[RunAnimationName].length;
    }

    public float playAttackAnimation(int actionIndex)
    {
        if (playerTransform == null)
        {
            return 0;
        }
        // All four attack clips are stopped first, so a new attack starts from its beginning even
        // if the same or another attack is still running.
        foreach (string name in AttackAnimationName)
        {
            playerTransform.animation.Stop(name);
        }
        // An actionIndex outside 0 to 3 throws IndexOutOfRangeException here.
        string attackAnimationName = AttackAnimationName[actionIndex];
        playerTransform.animation[attackAnimationName].layer = 2;
        playerTransform.animation[attackAnimationName].wrapMode = WrapMode.Once;
        playerTransform.animation.Play(attackAnimationName);
        return playerTransform.animation[attackAnimationName].length;
    }

    public float playAttackedAnimation()
    {
        if (playerTransform == null)
        {
            return 0;
        }
        // Random.Range with int bounds excludes the upper bound, so this picks an index from 0 to
        // Length-1. With one entry it is always Attacked1.
        string attackedAnimationName = AttackedAnimationName[Random.Range(0, AttackedAnimationName.Length)];
        playerTransform.animation[attackedAnimationName].layer = 0;
        // Stopping every clip, including a running layer-2 attack, lets the layer-0 hit reaction
        // show at once.
        playerTransform.animation.Stop();
        playerTransform.animation[attackedAnimationName].wrapMode = WrapMode.Once;
        playerTransform.animation.Play(attackedAnimationName);
        return playerTransform.animation[attackedAnimationName].length;
    }

    public float playSkillAnimation()
    {
        if (playerTransform == null || playerTransform.animation.IsPlaying(SkillAnimationName))
        {
            return 0;
        }
        return 0;
    }

    public float playVictoryAnimation()
    {
        if (playerTransform == null || playerTransform.animation.IsPlaying(VictoryAnimationName))
        {
            return 0;
        }
        // Layer 4 is the highest used here, so the looping Victory clip takes precedence over
        // anything still running below it.
        playerTransform.animation[VictoryAnimationName].layer = 4;
        playerTransform.animation[VictoryAnimationName].wrapMode = WrapMode.Loop;
        playerTransform.animation.Play(VictoryAnimationName);
        return playerTransform.animation[VictoryAnimationName].length;
    }

    public float playDieAnimation()
    {
        // The IsPlaying check keeps repeated death calls from restarting the clip, and
        // WrapMode.Once plays it a single time.
        if (playerTransform == null || playerTransform.animation.IsPlaying(DieAnimationName))
        {
            return 0;
        }
        playerTransform.animation.Stop();
        playerTransform.animation[DieAnimationName].wrapMode = WrapMode.Once;
        playerTransform.animation.Play(DieAnimationName);
        return playerTransform.animation[DieAnimationName].length;
    }
}
