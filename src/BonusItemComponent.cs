/*
 * Shows one daily bonus tile in one of three states chosen by the caller. When the tappable tile
 * is clicked, it asks the server for the day's bonus in a coroutine while a waiting view is shown.
 * On success it adds the returned amount to the matching currency on Constrant.currentInfo,
 * records the bonus id, tells HomeViewComponent to refresh and plays an effect. On failure it
 * shows a confirm menu. init must run before any click, because it wires the click handler and
 * stores the bonus used after the request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusItemComponent : MonoBehaviour
{
    public TitleTextComponent dayText;
    public TitleTextComponent numText;
    public UIStateToggleBtn bgBtn;
    public GameObject checkObj;
    /// <summary>
    /// Set by init; its _id is written to conLoginPid after a successful claim.
    /// </summary>
    Bonus bonus = null;
    /// <summary>
    /// Value passed to bgBtn.SetState: 0 for tiles given state 0 or 1, and 1 for any other state.
    /// </summary>
    int state = 0;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// thestate 0 disables the button and leaves checkObj as it is. 1 routes clicks to bgBtnOnClick
    /// and hides the check. Any other value hides the check, disables the button and uses button
    /// state 1. DailyBonusComponent passes 0, 1 or 2 by comparing the day with the login count.
    /// </summary>
    public void init(int thestate, Bonus thebonus)
    {
        bonus = thebonus;
        if (thestate == 0)
        {
            bgBtn.controlIsEnabled = false;
            state = 0;
        }
        else if (thestate == 1)
        {
            // The handler is looked up by this name string, so renaming bgBtnOnClick breaks the
            // wiring without a compile error.
            bgBtn.scriptWithMethodToInvoke = this;
            bgBtn.methodToInvoke = "bgBtnOnClick";
            checkObj.SetActive(false);
            state = 0;
        }
        else
        {
            checkObj.SetActive(false);
            bgBtn.controlIsEnabled = false;
            state = 1;
        }

        // The amount is shown with an "X" prefix, so num 50 is shown as "X50".
        LanguagePackageComponent.getLanguageComponent().setText(numText, "X" + bonus.num);
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(dayText, "bonus.text.day", new string[]{bonus.day});

        bgBtn.SetState(state);
    }

    void bgBtnOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        StartCoroutine(getBonus());
    }

    IEnumerator getBonus()
    {
        MenuManager.getMenuManager().showWaitingView();
        GameAPIComponent apiComponent = new GameAPIComponent();
        // Waits for the request coroutine to finish before isSuccess and result are read.
        yield return StartCoroutine(apiComponent.getDailyBonus());
        MenuManager.getMenuManager().hideWaitingView();
        if (apiComponent.isSuccess)
        {
            checkObj.SetActive(true);
            bgBtn.SetState(state);
            bgBtn.scriptWithMethodToInvoke = null;
            // The credited reward comes from the server's returned Bonus, not from the stored one.
            // Each ptype check is a separate if, so a ptype that matches none of the shop
            // constants credits nothing.
            Bonus theBonus = apiComponent.result as Bonus;
            if (Constrant.Shop_Gold.Equals(theBonus.ptype))
            {
                Constrant.currentInfo.gold += theBonus.num;
            }
            if (Constrant.Shop_Diamond.Equals(theBonus.ptype))
            {
                Constrant.currentInfo.diamond += theBonus.num;
            }
            if (Constrant.Shop_Stone1.Equals(theBonus.ptype))
            {
                Constrant.currentInfo.stone1 += theBonus.num;
            }
            if (Constrant.Shop_Stone2.Equals(theBonus.ptype))
            {
                Constrant.currentInfo.stone2 += theBonus.num;
            }
            if (Constrant.Shop_Stone3.Equals(theBonus.ptype))
            {
                Constrant.currentInfo.stone3 += theBonus.num;
            }

            // The id recorded here comes from the bonus given to init, not from the server result.
            Constrant.currentInfo.conLoginPid = bonus._id;
            Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
            MenuManager.getMenuManager().showSkillUpgradeEffect(transform, Vector3.zero);
        }
        else
        {
            bgBtn.SetState(state);
            MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "bonus.text.faild");
        }
    }
}
