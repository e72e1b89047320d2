/*
 * Guide hint for skill use. assistSkillUse finds the PlayingViewComponent in the scene, reads its
 * skill buttons and starts randomSkills, which waits five seconds and then draws six random
 * indexes.
 */
using System;
using UnityEngine;
using System.Collections;

public class GuideAssistComponent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    void assistSkillUse()
    {
        PlayingViewComponent playView = FindObjectOfType(typeof(PlayingViewComponent)) as PlayingViewComponent;
        var list = playView.getSkillButtons();

        // 延时5秒后开始随机选择技能
        StartCoroutine(randomSkills(list));
    }

    IEnumerator randomSkills(System.Collections.Generic.List<UIButton> skillButtons)
    {
        yield return new WaitForSeconds(5);

        int runTimes = 0;
        while (runTimes < 6)
        {
            // Integer Range excludes the upper bound, so each value is 0 to 3.
            int ramdomValue = UnityEngine.Random.Range(0, 4);
            runTimes++;

        }
      
    }
}
