/*
 * Shows one talent in a radio-style list: its icon and level progress once the hero's level
 * reaches the talent's t_unlcok, or the unlock level as text before that, plus a marker for
 * unlocked talents not yet learned. Selecting it, by init with isSelected or by a tap, highlights
 * this button within its radio group and sends the talent to TalentViewComponent.loadSelectedItem.
 */
using UnityEngine;

public class TalentItemComponent : MonoBehaviour {
    public UIRadioBtn bgButton;
    public Transform iconPoint;
    public GameObject newMarkObj;
    public TitleTextComponent unlockText;
    public UIProgressBar progressBar;

    private Talent talent;
    private GameObject iconObj;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //可能升级之后需要重新显示
    public void reloadInit()
    {
        // Passes false so a reload refreshes the display without reselecting the item.
        init(talent, false);
    }

    public void init(Talent t, bool isSelected)
    {
        talent = t;

        //<= 当前等级才会显示level， 否则为未解锁
        if (Constrant.currentInfo.hero.level >= talent.t_unlcok)
        {
            if (iconObj != null)
            {
                Destroy(iconObj);
            }

            // The old icon is destroyed first so re-initializing keeps a single icon; the new one
            // is placed at iconPoint's local position under this object.
            iconObj = Instantiate(Resources.Load("UI/Icons/Talents/" + talent.icon)) as GameObject;
            iconObj.transform.parent = transform;
            iconObj.transform.localPosition = iconPoint.localPosition;
            iconObj.transform.localScale = Vector3.one;
            UIButton btnControl = iconObj.GetComponent<UIButton>();
            btnControl.scriptWithMethodToInvoke = this;
            btnControl.methodToInvoke = "bgButtonOnClick";

            if(Constrant.currentInfo.hero.talentsLevel.ContainsKey(t.key))
            {
                // 1f forces float division: learned level 2 of 5 entries in levels gives 0.4.
                progressBar.Value = 1f * Constrant.currentInfo.hero.talentsLevel[t.key] / talent.levels.Count;
            }
            else
            {
                progressBar.Value = 0f;
            }

            LanguagePackageComponent.getLanguageComponent().setText(unlockText, string.Empty);
        }
        else
        { 
            // Locked talents get no new icon, zero progress and the required level as text.
            progressBar.Value = 0f;
            LanguagePackageComponent.getLanguageComponent().setText(unlockText, talent.t_unlcok.ToString());
        }


        bgButton.scriptWithMethodToInvoke = this;
        bgButton.methodToInvoke = "bgButtonOnClick";

        if (isSelected)
        {
            // Every radio button in the same group is reset to Normal before this one is set to
            // HoverOn, so only one looks selected.
            UIRadioBtn[] radioBtns = FindObjectsOfType(typeof(UIRadioBtn)) as UIRadioBtn[];
            foreach (UIRadioBtn radioBtn in radioBtns)
            {
                if (radioBtn.radioGroup == bgButton.radioGroup)
                {
                    radioBtn.SetState((int)AutoStateButton.State.Normal);
                }
            }
            bgButton.SetState((int)AutoStateButton.State.HoverOn);

            TalentViewComponent talentView = FindObjectOfType(typeof(TalentViewComponent)) as TalentViewComponent;
            talentView.loadSelectedItem(talent);
        }

        showNewMark();
    }


    private void bgButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        UIRadioBtn[] radioBtns = FindObjectsOfType(typeof(UIRadioBtn)) as UIRadioBtn[];
        foreach (UIRadioBtn radioBtn in radioBtns)
        {
            if (radioBtn.radioGroup == bgButton.radioGroup)
            {
                radioBtn.SetState((int)AutoStateButton.State.Normal);
            }
        }
        bgButton.SetState((int)AutoStateButton.State.HoverOn);

        // The key is recorded in local data before the home view is told to refresh its hero info.
        Constrant.localData.addNewLock(talent.key);

        //点击之后才会更新消息， 下次红点就会消失
        Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
        showNewMark();

        TalentViewComponent talentView = FindObjectOfType(typeof(TalentViewComponent)) as TalentViewComponent;
        talentView.loadSelectedItem(talent);
    }


    private void showNewMark()
    {
        int level = Constrant.currentInfo.hero.level;
        //已解锁并且没有升级
        if (Constrant.baseInfo.talents[talent.key].t_unlcok <= level && !Constrant.currentInfo.hero.talentsLevel.ContainsKey(talent.key))
        {
            newMarkObj.SetActive(true);
        }
        else
        {
            newMarkObj.SetActive(false);
        }
    }

}
