/*
 * Drives the legacy Animation on playerTransform for a boss. Each play method starts one named
 * clip unless it is already playing and returns the clip's length in seconds, or 0 when nothing
 * started. Attacks and hit reactions coordinate through isBreakAnimation: playAttackedAnimation
 * stops any running attack and sets the flag. The next playAttackAnimation call then consumes the
 * flag and refuses to start, so an interrupted attack is not restarted straight away.
 */
using UnityEngine;

public class BossAnimationComponent : MonoBehaviour
{
    public Transform playerTransform;
    /// <summary>
    /// Set when a hit reaction cuts off an attack. It is cleared by the next playAttackAnimation
    /// call, which then returns false.
    /// </summary>
    private bool isBreakAnimation;


    string StayAnimationName = "Stay";
    string RunAnimationName = "Run";
    string[] AttackAnimationName = { "Attack1", "Attack2" };
    string DieAnimationName = "Die";
    string VictoryAnimationName = "Victory";
    string[] AttackedAnimationName = { "Attacked1" };
     
    void Start()
    {

    }
    /// <summary>
    /// Stay is set to play once, not loop. Calling again while it plays returns 0 without
    /// restarting it.
    /// </summary>
    public float playStayAnimation()
    {

        if ((playerTransform != null) && (!playerTransform.animation.IsPlaying(StayAnimationName)))
        {

            playerTransform.animation[StayAnimationName].wrapMode = WrapMode.Once;
            playerTransform.animation.Play(StayAnimationName);
            return playerTransform.animation[StayAnimationName].length;
        }
        return 0;
    }

    public float playRunAnimation()
    {
        if ((playerTransform != null) && (!playerTransform.animation.IsPlaying(RunAnimationName)))
        {

            playerTransform.animation[RunAnimationName].wrapMode = WrapMode.Loop;
            playerTransform.animation.Play(RunAnimationName);
            return playerTransform.animation[RunAnimationName].length;
        }
        return 0;
    }

    /// <summary>
    /// Unlike the play methods, this does not check playerTransform for null.
    /// </summary>
    public bool isAttackAnimationPlaying()
    {
        for (int i = 0; i < AttackAnimationName.Length; i++)
        {
            if (playerTransform.animation.IsPlaying(AttackAnimationName[i]))
            {
                return true;
            }
        }
        return false;
    }

    public bool playAttackAnimation(float period)
    {
        if (playerTransform == null)
        {
            return false;
        }
        // A pending break swallows exactly one attack request: the flag is reset and nothing is
        // started.
        if (isBreakAnimation)
        {
            isBreakAnimation = false;
            return false;
        }

        // An attack already in progress is not restarted; the call logs its progress and returns
        // false.
        for (int i = 0; i < AttackAnimationName.Length; i++)
        {
            if (playerTransform.animation.IsPlaying(AttackAnimationName[i]))
            {
                Debug.LogError(" playAttackedAnimation  ::AttackAnimationName :  " + AttackAnimationName[i] + "   normalizedTime   " + playerTransform.animation[AttackAnimationName[i]].normalizedTime);
                return false;
            }
        }
        // Random.Range with int arguments excludes the maximum, so this picks index 0 or 1 of the
        // two attack clips.
        string name = AttackAnimationName[Random.Range(0, AttackAnimationName.Length)];
        playerTransform.animation[name].wrapMode = WrapMode.Once;
        // Speed is length divided by period, so the clip lasts exactly period seconds. For
        // example, a 1.5 s clip with period 0.75 plays at speed 2. period must be positive.
        playerTransform.animation[name].speed = playerTransform.animation[name].length / period;
        playerTransform.animation.CrossFade(name, 0.2f);
        return true;
    }

    public float playAttackedAnimation()
    {
        if (playerTransform == null)
        {
            return 0;
        }

        // Stops and flags any running attack so that the next playAttackAnimation call is skipped.
        for (int i = 0; i < AttackAnimationName.Length; i++)
        {
            if (playerTransform.animation.IsPlaying(AttackAnimationName[i]))
            {

                playerTransform.animation.Stop(AttackAnimationName[i]);
                isBreakAnimation = true;
                Debug.LogError(" playAttackedAnimation  ::Stop animation :  " + playerTransform.animation[AttackAnimationName[i]].time);
            }
        }


        // If a hit reaction is already running, this returns 0, but the attack stop above has
        // still happened.
        for (int i = 0; i < AttackedAnimationName.Length; i++)
        {
            if (playerTransform.animation.IsPlaying(AttackedAnimationName[i]))
            {
                return 0;
            }
        }
        string name = AttackedAnimationName[Random.Range(0, AttackedAnimationName.Length)];
        playerTransform.animation[name].wrapMode = WrapMode.Once;

        playerTransform.animation.Play(name);


        return playerTransform.animation[name].length;

    }


    /// <summary>
    /// Victory loops, so the returned length is one cycle, not how long the clip will play.
    /// </summary>
    public float playVictoryAnimation()
    {

        if ((playerTransform != null) && (!playerTransform.animation.IsPlaying(VictoryAnimationName)))
        {

            playerTransform.animation[VictoryAnimationName].wrapMode = WrapMode.Loop;
            playerTransform.animation.Play(VictoryAnimationName);
            return playerTransform.animation[VictoryAnimationName].length;
        }
        return 0;
    }

    public float playDieAnimation()
    {

        if ((playerTransform != null) && (!playerTransform.animation.IsPlaying(DieAnimationName)))
        {

            playerTransform.animation[DieAnimationName].wrapMode = WrapMode.Once;
            playerTransform.animation.Play(DieAnimationName);
            return playerTransform.animation[DieAnimationName].length;
        }
        return 0;
    }
}
