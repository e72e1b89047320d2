/*
 * One row in the other-rewards list of the rewards view. init stores the reward record, sets the
 * get button's label from the language package and creates a price icon once at iconTransform's
 * position. It then shows the record's icon using a texture taken from the RewardsViewComponent in
 * the scene. Pressing get shows a waiting view while the reward is claimed from the server by its
 * id. On success the amounts are added to the current player info, the home view updates, a
 * success prompt appears and the row leaves the other list; on failure a failure prompt appears.
 */
using UnityEngine;
using System.Collections;

public class OtherItemComponent : MonoBehaviour
{
    public UnityEngine.Transform iconTransform;
    /// <summary>
    /// Made lazily on the first init and then reused, so a later init updates this icon instead of
    /// creating a new one.
    /// </summary>
    private PriceComponent priceComponent;
    public UIButton getButton;
    public TitleTextComponent getText;
    public SimpleSprite imageSprite;
    private RewardData data;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void init(RewardData t_data)
    {
        data = t_data;
        getButton.scriptWithMethodToInvoke = this;
        getButton.methodToInvoke = "getButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(this.getText, "task.text.get");
        if (this.priceComponent == null)
        {
            GameObject obj = Instantiate(Resources.Load("UI/Common/PriceIcon")) as GameObject;
            this.priceComponent = obj.GetComponent<PriceComponent>();
            obj.transform.parent = this.iconTransform.parent;
            obj.transform.localPosition = this.iconTransform.localPosition;
            obj.transform.localScale = UnityEngine.Vector3.one;
        }

        // Only the first positive amount in the order gold, diamond, stone1, stone2, stone3 is
        // shown: 0 gold and 20 stone1 displays stone1 20, and all zeros leave the icon unchanged.
        if (data.gold > 0)
        {
            this.priceComponent.updateValue(PriceComponent.TYPE.Gold, data.gold.ToString());
        }
        else if (data.diamond > 0)
        {
            this.priceComponent.updateValue(PriceComponent.TYPE.Diamond, data.diamond.ToString());
        }
        else if (data.stone1 > 0)
        {
            this.priceComponent.updateValue(PriceComponent.TYPE.Stone1, data.stone1.ToString());
        }
        else if (data.stone2 > 0)
        {
            this.priceComponent.updateValue(PriceComponent.TYPE.Stone2, data.stone2.ToString());
        }
        else if (data.stone3 > 0)
        {
            this.priceComponent.updateValue(PriceComponent.TYPE.Stone3, data.stone3.ToString());
        }

        RewardsViewComponent reward = FindObjectOfType(typeof(RewardsViewComponent)) as RewardsViewComponent;
        Texture2D icon = reward.getTexture(data.icon);
        // When the rewards view returns no texture for data.icon, the sprite keeps its earlier
        // image.
        if (icon != null)
        {
            imageSprite.Setup(icon.width, icon.height, new Vector2(0, 0), new Vector2(icon.width, icon.height));
            imageSprite.SetTexture(icon);
            this.imageSprite.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    private void getButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        StartCoroutine(startGetReward());

    }

    private IEnumerator startGetReward()
    {
        MenuManager.getMenuManager().showWaitingView();

        GameAPIComponent apiComponent = new GameAPIComponent();
        yield return StartCoroutine(apiComponent.getUserRewards(data.id));
        // Hidden before the result is checked, so both the success path and the failure path clear
        // it.
        MenuManager.getMenuManager().hideWaitingView();
        if (apiComponent.isSuccess)
        {
            // All five amounts are added, even those the price icon did not show.
            Constrant.currentInfo.gold += data.gold;
            Constrant.currentInfo.diamond += data.diamond;
            Constrant.currentInfo.stone1 += data.stone1;
            Constrant.currentInfo.stone2 += data.stone2;
            Constrant.currentInfo.stone3 += data.stone3;

            Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
            AudioManager.getAudioManager().playSoundEffect(AudioManager.UIBuyAudio);
            MenuManager.getMenuManager().showConfirmMenu(null,
                string.Empty, "reward.text.success");

            RewardsViewComponent rewardsComponent = FindObjectOfType(typeof(RewardsViewComponent)) as RewardsViewComponent;
            rewardsComponent.removeItemFromOtherList(GetComponent<UIListItemContainer>());
        }
        else
        {
            MenuManager.getMenuManager().showConfirmMenu(null,
              string.Empty, "reward.text.faild");
        }
    }
}
