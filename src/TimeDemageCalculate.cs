/*
 * Drains blood from the hero over time. init deals one tick at once, then Update deals another
 * each time a full second builds up, until fireLeftTime runs out and the component removes itself.
 * The hero is found with FindObjectOfType, not taken from the GameObject this component is
 * attached to.
 */
using UnityEngine;

/// <summary>
/// 具体计算持续伤害
/// </summary>
public class TimeDemageCalculate : MonoBehaviour {

    /// <summary>
    /// 法球的效果持续时间
    /// </summary>
    private float fireLeftTime;

    /// <summary>
    /// 法球计时器
    /// </summary>
    private float loadTime;

    /// <summary>
    /// 持续伤害的周期
    /// </summary>
    private int minusBloodPeriod;

    /// <summary>
    /// 实体
    /// </summary>
    private HeroComponent herocomponent;

    private void Start()
    {
    }


    private void Update()
    {
        loadTime += Time.deltaTime;
        if (loadTime >= 1.0f)
        {
            // Resetting to 0 drops any time past one second, so ticks drift slightly later when
            // frames are long.
            loadTime = 0;
            if (herocomponent != null)
            {
                herocomponent.reduceObjectBlood(minusBloodPeriod);
            }
        }

        if (fireLeftTime <= 0) {
            Destroy(this);
        }
        fireLeftTime -= Time.deltaTime;
    }


    public void init(float leftTime,int bloodpersec)
    {
        fireLeftTime = leftTime;
        minusBloodPeriod = bloodpersec;
        herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        if (herocomponent != null)
        {
            herocomponent.reduceObjectBlood(minusBloodPeriod);
        }
    }
}
