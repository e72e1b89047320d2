/*
 * Drives the skill screen: it lists skills as items, shows the chosen skill's level, effect,
 * next-level effect and price, upgrades it through the server, and lets an owned skill's icon be
 * dragged onto one of three equipped slots. init builds one SkillItem per skill point, sorted by
 * the index of each skill's first level entry, and draws the equipped icons. loadSelectedSkill
 * sets selectedSkill and nextSkill, which the study button and the drag handling then read.
 * studySkill and useSkill wait on GameAPIComponent coroutines and change Constrant.currentInfo
 * only after the call reports success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillViewComponent : MonoBehaviour
{
    /// <summary>
    /// List positions for skill items; points beyond the number of skills stay empty.
    /// </summary>
    public Transform[] skillPoints;
    public Transform skillPoint1Transform;
    public Transform skillPoint2Transform;
    public Transform skillPoint3Transform;
    public Transform skillIconTransform;
    /// <summary>
    /// Icon of the selected skill under skillIconTransform; rebuilt on each selection and on each
    /// drag start.
    /// </summary>
    private GameObject skillIcon;
    public TitleTextComponent skillName;
    public TitleTextComponent skillLevel;
    public TitleTextComponent effectText;
    public TitleTextComponent nextText;
    public TitleTextComponent nextEffectText;
    public TitleTextComponent priceText;
    public TitleTextComponent skillDescText;
    public UIButton studyButton;

    /// <summary>
    /// Icons shown in the three equipped slots, destroyed and rebuilt by loadCurrentSkills.
    /// </summary>
    private GameObject skillIconObj1, skillIconObj2, skillIconObj3, heroObj;
    /// <summary>
    /// nextSkill is the level entry the study button would buy; it stays null until
    /// loadSelectedSkill first runs for a skill below its max level.
    /// </summary>
    private Skill selectedSkill;
    private Skill nextSkill;

    /// <summary>
    /// The first loadSelectedSkill call skips the hero preview; later calls play it.
    /// </summary>
    private bool isFirstSelect = true;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    public IEnumerator init()
    {

        // The study button starts gray and disabled until a skill is selected.
        studyButton.SetState((int)AutoStateButton.State.Gray);
        studyButton.controlIsEnabled = false;

        List<string> keys = new List<string>(Constrant.baseInfo.skills.Keys);

        // That skill key is left out of the list entirely.
        keys.Remove(Constrant.SkillRapidflash);

        // In-place sort by the index of each skill's first level entry: for each position i, any
        // later key with a smaller index is swapped in and becomes the new value to compare
        // against, so keys[i] ends as the smallest remaining. E.g. indexes [3,1,2] become [1,3,2]
        // after i = 0 and [1,2,3] after i = 1.
        for (int i = 0; i < keys.Count; i++)
        {
            string tmp1 = keys[i];
            string tmp = keys[i];
            for (int j = i + 1; j < keys.Count; j++)
            {
                string tmp2 = keys[j];
                if (Constrant.baseInfo.skills[tmp1][0].index.CompareTo(Constrant.baseInfo.skills[tmp2][0].index) > 0)
                {
                    keys[i] = tmp2;
                    keys[j] = tmp;
                    tmp = tmp2;
                    tmp1 = tmp2;
                }
            }
        }

        GameObject skillResource = Resources.Load("UI/Skill/SkillItem") as GameObject;
        // Only as many items as there are skill points are made; skills past that count get none.
        for (int i = 0; i < skillPoints.Length; i++)
        {
            if (i < keys.Count)
            {
                GameObject itemObj = Instantiate(skillResource) as GameObject;
                itemObj.transform.parent = skillPoints[i];
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;

                itemObj.name = keys[i];
                SkillItemListener listener = itemObj.GetComponent<SkillItemListener>();
                // The second argument is true only for the first item.
                listener.init(keys[i],i == 0);
            }
        }

        loadCurrentSkills();

        yield return 1;
    }

    /// <summary>
    /// The study button is re-enabled for every selection; the unlock check and the max-level
    /// branch below may gray it again.
    /// </summary>
    public void loadSelectedSkill(Skill skill)
    {
        selectedSkill = skill;

        studyButton.scriptWithMethodToInvoke = this;
        studyButton.methodToInvoke = "studyButtonOnClick";

        //按钮状态
        studyButton.controlIsEnabled = true;

        LanguagePackageComponent.getLanguageComponent().setTextWithKey(skillName, selectedSkill.name);

        // level is the owned level plus one, or 0 when unowned. With owned level 2 and five
        // entries, level is 3 and nextSkill is entry index 2, the third; owning level 5 gives
        // level 6, above the length, which shows LV:MAX with nothing to buy.
        int level = 0, currentLevel = 0;
        // A hero below the skill's s_unlock level gets a gray, disabled button, but the panel is
        // still filled in.
        if (skill.s_unlock > Constrant.currentInfo.hero.level)
        {
            studyButton.SetState((int)AutoStateButton.State.Gray);
            studyButton.controlIsEnabled = false;
        }
        if (Constrant.currentInfo.hero.skillsLevel.ContainsKey(skill.key))
        {
            currentLevel = Constrant.currentInfo.hero.skillsLevel[skill.key];
            level = Constrant.currentInfo.hero.skillsLevel[skill.key] + 1;
        }

        // Unowned: the panel shows LV:0, no current effect, and the first entry's effect and gold
        // as the next step.
        if (level == 0)
        {
            nextSkill = Constrant.baseInfo.skills[skill.key][0];

            skillLevel.transform.parent.localScale = Vector3.one;
            LanguagePackageComponent.getLanguageComponent().setText(skillLevel, "LV:0");

            LanguagePackageComponent.getLanguageComponent().setText(effectText, string.Empty);
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextText, "skill.text.nextlevel");

            string currentEffect = "skill.effect." + nextSkill.key;
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextEffectText, currentEffect, nextSkill.effectvalue);

            //升级
            LanguagePackageComponent.getLanguageComponent().setText(priceText, nextSkill.gold);

        }
        else if (level > Constrant.baseInfo.skills[skill.key].Length)
        {
            studyButton.SetState((int)AutoStateButton.State.Gray);
            studyButton.controlIsEnabled = false;
            skillLevel.transform.parent.localScale = Vector3.one;
            LanguagePackageComponent.getLanguageComponent().setText(skillLevel, "LV:MAX");

            string currentEffect = "skill.effect." + skill.key;
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(effectText, currentEffect, skill.effectvalue);

            LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextText, "skill.text.nextlevel");
            LanguagePackageComponent.getLanguageComponent().setText(nextEffectText, string.Empty);
            LanguagePackageComponent.getLanguageComponent().setText(priceText, string.Empty);
        }
        else
        {
            nextSkill = Constrant.baseInfo.skills[skill.key][level - 1];

            skillLevel.transform.parent.localScale = Vector3.one;
            LanguagePackageComponent.getLanguageComponent().setText(skillLevel, "LV:" + currentLevel);

            string currentEffect = "skill.effect." + skill.key;
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(effectText, currentEffect, skill.effectvalue);

            LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextText, "skill.text.nextlevel");
            currentEffect = "skill.effect." + nextSkill.key;
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextEffectText, currentEffect, nextSkill.effectvalue);

            //升级
            LanguagePackageComponent.getLanguageComponent().setText(priceText, nextSkill.gold);
        }

        // The previous icon is destroyed before a new one is made, so only one selected icon stays
        // under skillIconTransform.
        if (skillIcon != null)
        {
            Destroy(skillIcon);
        }

        skillIcon = Instantiate(Resources.Load("UI/Icons/Skills/" + selectedSkill.icon)) as GameObject;
        skillIcon.transform.parent = skillIconTransform;
        skillIcon.transform.localPosition = Vector3.zero;
        skillIcon.transform.localScale = Vector3.one;
        skillIcon.transform.localRotation = Quaternion.identity;
        // Only owned skills, with a level above 0, get a draggable icon that reports to
        // OnEZDragDrop.
        if (currentLevel > 0)
        {
            UIButton iconButton = skillIcon.GetComponent<UIButton>();
            iconButton.SetDragDropDelegate(OnEZDragDrop);
            iconButton.isDraggable = true;
        }

        LanguagePackageComponent.getLanguageComponent().setTextWithKey(skillDescText, skill.desc);

        if (isFirstSelect)
        {
            isFirstSelect = false; 
        }
        else
        {
            HeroShowManager heroShowManager = FindObjectOfType(typeof(HeroShowManager)) as HeroShowManager;
            heroShowManager.showSkill(selectedSkill.key);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// For each of the three equipped slots, replaces the icon with the icon of that skill's first
    /// level entry; an empty slot or a key missing from baseInfo leaves the slot blank. hero.skills
    /// must have at least three entries.
    /// </summary>
    private void loadCurrentSkills()
    {
        if (skillIconObj1 != null)
        {
            Destroy(skillIconObj1);
        }
        string currentSkill = Constrant.currentInfo.hero.skills[0];
        if (currentSkill != null && Constrant.baseInfo.skills.ContainsKey(currentSkill))
        {
            Skill data = Constrant.baseInfo.skills[currentSkill][0];
            GameObject skillResource = Resources.Load("UI/Icons/Skills/" + data.icon) as GameObject;
            skillIconObj1 = Instantiate(skillResource) as GameObject;
            skillIconObj1.transform.parent = skillPoint1Transform;
            skillIconObj1.transform.localScale = Vector3.one;

            skillIconObj1.transform.localPosition = new Vector3(0, 0, -0.1f);
        }
        if (skillIconObj2 != null)
        {
            Destroy(skillIconObj2);
        }
        currentSkill = Constrant.currentInfo.hero.skills[1];
        if (currentSkill != null && Constrant.baseInfo.skills.ContainsKey(currentSkill))
        {
            Skill data = Constrant.baseInfo.skills[currentSkill][0];
            GameObject skillResource = Resources.Load("UI/Icons/Skills/" + data.icon) as GameObject;
            skillIconObj2 = Instantiate(skillResource) as GameObject;
            skillIconObj2.transform.parent = skillPoint2Transform;
            skillIconObj2.transform.localScale = Vector3.one;

            skillIconObj2.transform.localPosition = new Vector3(0, 0, -0.1f);
        }
        if (skillIconObj3 != null)
        {
            Destroy(skillIconObj3);
        }
        currentSkill = Constrant.currentInfo.hero.skills[2];
        if (currentSkill != null && Constrant.baseInfo.skills.ContainsKey(currentSkill))
        {
            Skill data = Constrant.baseInfo.skills[currentSkill][0];
            GameObject skillResource = Resources.Load("UI/Icons/Skills/" + data.icon) as GameObject;
            skillIconObj3 = Instantiate(skillResource) as GameObject;
            skillIconObj3.transform.parent = skillPoint3Transform;
            skillIconObj3.transform.localScale = Vector3.one;

            skillIconObj3.transform.localPosition = new Vector3(0, 0, -0.1f);
        }
    }

    /// <summary>
    /// World-space slot positions, used by the drop test in OnEZDragDrop.
    /// </summary>
    public Vector3 getSkillPosition1()
    {
        return skillPoint1Transform.position;
    }

    public Vector3 getSkillPosition2()
    {
        return skillPoint2Transform.position;
    }

    public Vector3 getSkillPosition3()
    {
        return skillPoint3Transform.position;
    }


    /// <summary>
    /// Does nothing before nextSkill is set; otherwise checks gold first, then diamond, against
    /// nextSkill's s_gold and s_diamond and shows a confirm message for the first shortfall.
    /// </summary>
    private void studyButtonOnClick()
    {
        if(nextSkill == null)
        {
            return;
        }

        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);


        //判断升级的钱够不够
        if (nextSkill.s_gold > Constrant.currentInfo.gold)
        {
            MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.gold", null);
            return;
        }
        else if (nextSkill.s_diamond > Constrant.currentInfo.diamond)
        {
            MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.diamond", null);
            return;
        }

        StartCoroutine(studySkill());
    }

    /// <summary>
    /// Shows the waiting view while the server call runs. On success the costs are subtracted
    /// locally and the level goes up by one, or starts at 1 for a first purchase, after which every
    /// SkillItemListener reloads and the panel reloads with nextSkill.
    /// </summary>
    private IEnumerator studySkill()
    {
        MenuManager.getMenuManager().showWaitingView();

        GameAPIComponent apiComponent = new GameAPIComponent();
        yield return StartCoroutine(apiComponent.studySkill(selectedSkill.key));

        MenuManager.getMenuManager().hideWaitingView();

        if (apiComponent.isSuccess)
        {
            Constrant.currentInfo.gold -= nextSkill.s_gold;
            Constrant.currentInfo.diamond -= nextSkill.s_diamond;

            if (Constrant.currentInfo.hero.skillsLevel.ContainsKey(nextSkill.key))
            {
                Constrant.currentInfo.hero.skillsLevel[nextSkill.key]++;
            }
            else
            {
                //显示操作提示
                showSkillAssist();
                // A first purchase starts the level at 1; the assist hint above runs only in this
                // case, before the key is added.
                Constrant.currentInfo.hero.skillsLevel.Add(nextSkill.key, 1);
            }

            SkillItemListener[] itemListeners = FindObjectsOfType(typeof(SkillItemListener)) as SkillItemListener[];
            foreach (SkillItemListener itemListener in itemListeners)
            {
                itemListener.reloadInit();
            }

            // Reloading with nextSkill makes the just-bought entry the current one, so the panel
            // then offers the following level.
            loadSelectedSkill(nextSkill);

            Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
            // skillIcon here is the icon just rebuilt by loadSelectedSkill.
            MenuManager.getMenuManager().showSkillUpgradeEffect(skillIcon.transform, Vector3.zero);
        }
        else
        {
            MenuManager.getMenuManager().showConfirmMenu(null, null, "skill.study.faild", null);
        }
    }

    /// <summary>
    /// index is 1-based (1 to 3). Local slots change only after the server reports success.
    /// </summary>
    public void addSkill(int index ,Skill data)
    {
        //将某个技能拖到某个栏位上
        StartCoroutine(useSkill(data, index));
    }

    /// <summary>
    /// The server gets the 1-based slot index; index - 1 addresses hero.skills.
    /// </summary>
    private IEnumerator useSkill(Skill data, int index)
    {
        MenuManager.getMenuManager().showWaitingView();

        GameAPIComponent apiComponent = new GameAPIComponent();

        yield return StartCoroutine(apiComponent.useSkill(data.key, index));

        MenuManager.getMenuManager().hideWaitingView();

        if (apiComponent.isSuccess)
        {
            bool isChange = false;
            // If the skill is already equipped in slot i, it moves to the target slot and the
            // target's old key moves to slot i. E.g. [A, B, empty] with B dropped on slot 1 gives
            // [B, A, empty]; dropping B on its own slot swaps it with itself and changes nothing.
            for (int i = 0; i < Constrant.currentInfo.hero.skills.Length; i++)
            {
                //找到装备中， 且是被拖到另一个位置
                if (data.key.Equals(Constrant.currentInfo.hero.skills[i]))
                {
                    string tmp = Constrant.currentInfo.hero.skills[index - 1];
                    Constrant.currentInfo.hero.skills[i] = tmp;
                    Constrant.currentInfo.hero.skills[index - 1] = data.key;
                    isChange = true;
                    break;
                }
            }

            //为空时 以及 已装备的拖到自己原先位置
            if (!isChange)
            {
                // An unequipped skill just overwrites the target slot, dropping whatever key was
                // there.
                Constrant.currentInfo.hero.skills[index - 1] = data.key;
            }

            loadCurrentSkills();
        }
     }

    /// <summary>
    /// Handles the selected skill's icon drag: Begin puts a new icon in the panel, and the dragged
    /// object is destroyed when the drag ends by cancel or drop.
    /// </summary>
    private void OnEZDragDrop(EZDragDropParams parms)
    {
        if (parms.evt == EZDragDropEvent.Begin)
        {
            addDragIcon();
        }
        //拖动取消后
        else if (parms.evt == EZDragDropEvent.CancelDone)
        {
            Destroy(parms.dragObj.transform.gameObject);
        }
        else if (parms.evt == EZDragDropEvent.Dropped)
        {
            // z is zeroed on both points so the distance is measured in the x-y plane only.
            Vector3 position = parms.dragObj.transform.position;
            position.z = 0;
            Vector3 skillPosition1 = getSkillPosition1();
            skillPosition1.z = 0;

            // A drop within 50 world units of a slot equips the selected skill there; the three
            // slots are tested separately, not as else-if.
            if (Vector3.Distance(position, skillPosition1) < 50 )
            {
                AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
                MenuManager.getMenuManager().showSkillUpgradeEffect(skillPoint1Transform, Vector3.zero);
                addSkill(1, selectedSkill);
            }

            Vector3 skillPosition2 = getSkillPosition2();
            skillPosition2.z = 0;
            if (Vector3.Distance(position, skillPosition2) < 50)
            {
                AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
                MenuManager.getMenuManager().showSkillUpgradeEffect(skillPoint2Transform, Vector3.zero);
                addSkill(2, selectedSkill);
            }

            Vector3 skillPosition3 = getSkillPosition3();
            skillPosition3.z = 0;
            if (Vector3.Distance(position, skillPosition3) < 50)
            {
                MenuManager.getMenuManager().showSkillUpgradeEffect(skillPoint3Transform, Vector3.zero);
                AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
                addSkill(3, selectedSkill);
            }

            parms.dragObj.transform.gameObject.GetComponent<UIButton>().IsDraggable = false;
            parms.dragObj.transform.gameObject.GetComponent<UIButton>().DropHandled = true;
            Destroy(parms.dragObj.transform.gameObject);
        }
    }

    private void addDragIcon()
    {
        // Rebuilds the panel icon for selectedSkill the same way loadSelectedSkill does, draggable
        // and wired to OnEZDragDrop.
        skillIcon = Instantiate(Resources.Load("UI/Icons/Skills/" + selectedSkill.icon)) as GameObject;
        skillIcon.transform.parent = skillIconTransform;
        skillIcon.transform.localPosition = Vector3.zero;
        skillIcon.transform.localScale = Vector3.one;
        skillIcon.transform.localRotation = Quaternion.identity;

        UIButton btn = skillIcon.GetComponent<UIButton>();
        btn.SetDragDropDelegate(OnEZDragDrop);
        btn.isDraggable = true;
    }

    /// <summary>
    /// Finds the first empty equipped slot and shows an assist view from the selected icon to that
    /// slot, with argument 3; if no slot is empty nothing is shown.
    /// </summary>
    private void showSkillAssist()
    {
        //显示操作提示
        for (int i = 0; i < Constrant.currentInfo.hero.skills.Length; i++)
        {
            string currentSkill = Constrant.currentInfo.hero.skills[i];
            Transform endPoint = null;
            switch (i)
            {
                case 0:
                    endPoint = skillPoint1Transform;
                    break;
                case 1:
                     endPoint = skillPoint2Transform;
                    break;
                case 2:
                     endPoint = skillPoint3Transform;
                    break;
            }
            if (currentSkill == null)
            {
                MenuManager.getMenuManager().showAssistView(skillIconTransform, endPoint, 3);
                break;
            }
        }
    }

}
