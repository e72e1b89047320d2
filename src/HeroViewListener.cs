/*
 * Shows the player's level and gold from Constrant.currentInfo through localized format keys, and
 * routes the load-data button to loadGameBaseData on this object. updateHeroInfo runs in Start and
 * can be called again to refresh.
 */
using UnityEngine;

public class HeroViewListener : MonoBehaviour {

    public SpriteText starText;
    public SpriteText levelText;
    public SpriteText goldText;
    public UIButton loadDataButton;
    // Use this for initialization
    private void Start() {
        updateHeroInfo();
    }

    // Update is called once per frame
    private void Update() {

    }

    public void updateHeroInfo() {
        loadDataButton.scriptWithMethodToInvoke = this;
        loadDataButton.methodToInvoke = "loadGameBaseData";
        levelText.setKeyAndParams("hero.text.level", new string[] { Constrant.currentInfo.hero.level.ToString() });
        goldText.setKeyAndParams("hero.text.gold", new string[] { Constrant.currentInfo.gold.ToString() });
    }
}
