/*
 * Builds the daily bonus panel. For each Constrant.bonusInfo entry that has a slot transform, it
 * loads a prefab named after the bonus ptype, places it in the slot and initialises it with a
 * state taken from the player's consecutive login count. The close button destroys the whole
 * panel.
 */
using UnityEngine;

public class DailyBonusComponent : MonoBehaviour
{
    public Transform[] bonunsTransforms;
    public UIButton closeButton;

    void Start()
    {

    }

    void Update()
    {

    }

    public void init(string id,int num)
    {
        closeButton.scriptWithMethodToInvoke = this;
        closeButton.methodToInvoke = "closeButtonOnClick";

        // Entries beyond the number of slot transforms are skipped, so no tile is built for them.
        for (int i = 0; i < Constrant.bonusInfo.Length; i++)
        {
            if (bonunsTransforms.Length > i)
            {
                Bonus bonus = Constrant.bonusInfo[i];
                Object obj = Resources.Load("UI/DailyBonus/" + bonus.ptype);
                GameObject bonusObj = Instantiate(obj) as GameObject;
                // The local transform is reset after parenting so the tile sits at the slot
                // origin, unrotated and at unit scale.
                bonusObj.transform.parent = bonunsTransforms[i];
                bonusObj.transform.localPosition = Vector3.zero;
                bonusObj.transform.localRotation = Quaternion.identity;
                bonusObj.transform.localScale = Vector3.one;

                BonusItemComponent itemComponent = bonusObj.GetComponent<BonusItemComponent>();
                // Day number i+1 is compared with conLogin. With conLogin 3, days 1 and 2 get
                // state 0, day 3 gets state 1, and day 4 onward get state 2.
                if (i + 1 < Constrant.currentInfo.conLogin)
                {
                    itemComponent.init(0, bonus);
                }
                else if (i + 1 == Constrant.currentInfo.conLogin)
                {
                    itemComponent.init(1, bonus);
                }
                else
                {
                    itemComponent.init(2, bonus);
                }
            }
        }
    }

    public void closeButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        Destroy(this.gameObject);
    }
}
