/*
 * Runs the home menu scene: the map, hero, skill, talent and shop tabs, the hero stat panel, and
 * the gold and diamond counters. Start sends the player to the loading scene when no player data
 * is loaded. Otherwise it wires buttons to handlers by method name and fills the stats. It then
 * waits for the four sub-views to initialize, one after another, and shows either a bonus view or
 * an ad. Tab handlers swap the one active view in CurrentView, toggle the challenge and right
 * panels, and ask HeroShowManager to move or hide the hero camera. Preview methods combine one
 * candidate item with the equipped ones so the preview panel can compare stats.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HomeViewComponent : MonoBehaviour {
    //MenuView
    public MapViewComponent mapViewComponent;
    public TitleTextComponent mapTitle;
    public HeroViewComponent heroView;
    public TitleTextComponent heroTitle;
    public SkillViewComponent skillView;
    public TitleTextComponent skillTitle;
    public TalentViewComponent talentView;
    public TitleTextComponent talentTitle;
    public ShopViewComponent shopView;
    public TitleTextComponent shopTitle;
    public GameObject challengeView;
    public GameObject rightView;
    //HeroInfo
    public TitleTextComponent forceText;
    public TitleTextComponent defenseText;
    public TitleTextComponent bloodText;
    public TitleTextComponent magicText;
    public TitleTextComponent hitText;
    public TitleTextComponent critText;
    public UIProgressBar levelProgress;
    public TitleTextComponent levelText;

    public UIButton addGoldButton;
    public UIButton addDiamondButton;
    public UIButton giftPackButton;
    public UIButton rewardButton;
    //CameraPostion
    public PositionMarkComponent heroCameraPosition;
    public PositionMarkComponent skillCameraPosition;
    public PositionMarkComponent talentCameraPosition;

    public PreViewComponent previewComponent;

    //CoverView
    public TitleTextComponent goldText;
    public TitleTextComponent diamondText;
    public UIButton settingButton;
    public UIButton freeButton;
    public UIRadioBtn mapButton;
    public UIRadioBtn talentButton;
    public GameObject talentMarkObj;
    public TitleTextComponent talentMarkText;
    public UIRadioBtn skillButton;
    public GameObject skillMarkObj;
    public TitleTextComponent skillMarkText;
    public UIRadioBtn heroButton;
    public GameObject heroMarkObj;
    public TitleTextComponent heroMarkText;
    public UIRadioBtn shopButton;
    private GameObject CurrentView;
    private HeroShowManager showManager;
    private bool isExitConfirm;
    private HeroPropertyComponent currentProperty = new HeroPropertyComponent();
    private HeroPropertyComponent previewProperty = new HeroPropertyComponent();
    private PreviewData previewContent = new PreviewData();
    /// <summary>
    /// Sets the quality level in Awake, so it is in place before Start runs.
    /// </summary>
    void Awake()
    {
        QualitySettings.SetQualityLevel(2);
    }

    /// <summary>
    /// Start is a coroutine so it can wait for each sub-view's init in turn.
    /// </summary>
    IEnumerator Start() {
        if (Constrant.currentInfo == null) {
            Application.LoadLevel("LoadingScene");
            yield break;
        }
        showManager = FindObjectOfType(typeof(HeroShowManager)) as HeroShowManager;
        // Frees bundles and the scene manager object left from the previous scene before building
        // the menu.
        AssetsManager.getAssetsManager().unloadAssets();
        if (SceneManager.getSceneManager() != null) {
            Destroy(SceneManager.getSceneManager().gameObject);
            Resources.UnloadUnusedAssets();
        }
        AudioManager.getAudioManager().playMenuSceneBgMusic();
        Time.timeScale = 1;
        //Init Menu
        mapButton.scriptWithMethodToInvoke = this;
        mapButton.methodToInvoke = "mapButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(mapTitle, "main.text.map");
        heroButton.scriptWithMethodToInvoke = this;
        heroButton.methodToInvoke = "heroButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(heroTitle, "main.text.hero");
        skillButton.scriptWithMethodToInvoke = this;
        skillButton.methodToInvoke = "skillButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(skillTitle, "main.text.skill");
        talentButton.scriptWithMethodToInvoke = this;
        talentButton.methodToInvoke = "talentButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(talentTitle, "main.text.talent");
        giftPackButton.scriptWithMethodToInvoke = this;
        giftPackButton.methodToInvoke = "giftPackButtonOnClick";
        rewardButton.scriptWithMethodToInvoke = this;
        rewardButton.methodToInvoke = "rewardButtonOnClick";
        settingButton.scriptWithMethodToInvoke = this;
        settingButton.methodToInvoke = "settingButtonOnClick";
        if (!Constrant.showTapJoy) {
            freeButton.gameObject.SetActive(false);            
        }
        else {
            freeButton.gameObject.SetActive(true);  
        }
        shopButton.scriptWithMethodToInvoke = this;
        shopButton.methodToInvoke = "shopButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(shopTitle, "main.text.shop");
        // The gold and diamond add buttons both open the shop tab.
        addGoldButton.scriptWithMethodToInvoke = this;
        addGoldButton.methodToInvoke = "shopButtonOnClick";
        addDiamondButton.scriptWithMethodToInvoke = this;
        addDiamondButton.methodToInvoke = "shopButtonOnClick";
        //Update HeroInfo
        int level = Constrant.currentInfo.hero.getHeroLevel();
        LanguagePackageComponent.getLanguageComponent().setText(levelText, "LV:" + level);
        // Fraction of the current level completed, e.g. 30 extra exp with 120 needed gives 0.25;
        // the float casts avoid integer division, which would give 0.
        levelProgress.Value = (float)(Constrant.currentInfo.hero.getCurrentLevelExtraExp()) / (float)(Constrant.currentInfo.hero.getNextLevelNeedExp());
        
        updateHeroInfo();
        CurrentView = mapViewComponent.gameObject;
        mapViewComponent.gameObject.SetActive(true);  
        if (challengeView != null) {
            challengeView.gameObject.SetActive(true);
        }
        if (rightView != null) {
            rightView.SetActive(true);
        }
        // Each init coroutine finishes before the next one starts, in the order skill, talent,
        // hero, shop.
        yield return StartCoroutine(skillView.init());
        yield return StartCoroutine(talentView.init());
        yield return StartCoroutine(heroView.init());
        yield return StartCoroutine(shopView.init());
        // Only one of the two is shown: the bonus view when bonus data exists and conLoginPid is
        // empty, otherwise the ad check.
        if (Constrant.bonusInfo != null && Constrant.bonusInfo.Length > 0 && string.IsNullOrEmpty(Constrant.currentInfo.conLoginPid)) {
            MenuManager.getMenuManager().showBonusView(Constrant.currentInfo.conLoginPid, Constrant.currentInfo.conLogin);
        }
        else {
            showAds();
        }
        // Hides the non-map views only after their init coroutines have run, leaving the map as
        // the visible tab.
        finishInit();
        // The Escape prompt stays disabled until this point, so it cannot open during setup.
        isExitConfirm = false;
    }
	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held, so the flag stops a new prompt from
        // opening each frame until cancelExit clears it.
        if (Input.GetKey(KeyCode.Escape) && !isExitConfirm) {
            isExitConfirm = true;
            MenuManager.getMenuManager().showConfirmMenu(this, "exit", this, "cancelExit", "game.text.exit");
        }
	}

    /// <summary>
    /// Shows at most one ad: the first menuShow ad that has no stored time, or whose stored time is
    /// more than frequency seconds old. For example, frequency 3600 and a time two hours ago gives
    /// 7200 &gt; 3600, so that ad is shown. This method only reads stored times; it writes and
    /// saves the dictionary only when it is missing.
    /// </summary>
    private void showAds() {
        if (Constrant.localData.ads == null){
            Constrant.localData.ads = new Dictionary<string, DateTime>();
            Utility.saveLocalUserData();
        }
        if (Constrant.showAds && Constrant.adsInfo != null) {
            foreach (AdsData an in Constrant.adsInfo) {
                if (an.menuShow == true) {
                    if (Constrant.localData.ads.ContainsKey(an.id)) {
                        double periodSecond = DateTime.Now.Subtract(Constrant.localData.ads[an.id]).TotalSeconds;
                        if (periodSecond > an.frequency) {
                            MenuManager.getMenuManager().showBigAdsView(an);
                            break;
                        }
                    }
                    else {
                        MenuManager.getMenuManager().showBigAdsView(an);
                        break;
                    }
                }
            }
        }
    }

    private void finishInit() {
        mapViewComponent.gameObject.SetActive(true);
        heroView.gameObject.SetActive(false);
        skillView.gameObject.SetActive(false);
        talentView.gameObject.SetActive(false);
        shopView.gameObject.SetActive(false);
    }

    /// <summary>
    /// Recomputes the equipped stats through currentProperty.init() and rewrites every stat label,
    /// the currency labels and the three new-item badges; call it again after anything that changes
    /// equipment or currency.
    /// </summary>
    public void updateHeroInfo() {
        currentProperty.init();
        int force = currentProperty.getForce();
        LanguagePackageComponent.getLanguageComponent().setText(forceText, force.ToString());
        int blood = currentProperty.getBlood();
        LanguagePackageComponent.getLanguageComponent().setText(bloodText, blood.ToString());
        int defense = currentProperty.getDefense();
        LanguagePackageComponent.getLanguageComponent().setText(defenseText, defense.ToString());
        int magic = currentProperty.getMagic();
        LanguagePackageComponent.getLanguageComponent().setText(magicText, magic.ToString());
        int hit = currentProperty.getHit();
        LanguagePackageComponent.getLanguageComponent().setText(hitText, hit.ToString());
        int crit = currentProperty.getCrit();
        LanguagePackageComponent.getLanguageComponent().setText(critText, crit.ToString());
        LanguagePackageComponent.getLanguageComponent().setText(goldText, Constrant.currentInfo.gold.ToString());
        LanguagePackageComponent.getLanguageComponent().setText(diamondText, Constrant.currentInfo.diamond.ToString());
        
        int count = getNewHeroCount();
        // A badge is shown with its count only when at least one new item exists, and hidden at
        // zero.
        if (count > 0) {
            heroMarkObj.SetActive(true);
            LanguagePackageComponent.getLanguageComponent().setText(heroMarkText, count.ToString());
        }
        else {
            heroMarkObj.SetActive(false);
        }
        count = getNewSkillCount();
        if (count > 0) {
            skillMarkObj.SetActive(true);
            LanguagePackageComponent.getLanguageComponent().setText(skillMarkText, count.ToString());
        }
        else {
            skillMarkObj.SetActive(false);
        }
        count = getNewTalentCount();
        if (count > 0) {
            talentMarkObj.SetActive(true);
            LanguagePackageComponent.getLanguageComponent().setText(talentMarkText, count.ToString());
        }
        else {
            talentMarkObj.SetActive(false);
        }        
    }

        
    //CoverView
    public void settingButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        hideAssistView();
        Constrant.CanQuit = true;
        MenuManager.getMenuManager().showSettingView();
    }
    


    /// <summary>
    /// Every tab handler first hides the assist view, then does nothing more when its view is
    /// already current, so no sound plays and the camera does not move.
    /// </summary>
    public void skillButtonOnClick()
    {
        hideAssistView();
        if (CurrentView != skillView.gameObject)
        {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
            Constrant.CanQuit = true;
            if (challengeView != null) {
                challengeView.gameObject.SetActive(false);
            }
            if (rightView != null)
            {
                rightView.SetActive(false);
            }
            CurrentView.SetActive(false);
            skillView.gameObject.SetActive(true);
            CurrentView = skillView.gameObject;
            // The camera rectangle comes from a marker's local position and size, multiplied by
            // DeviceScale.
            showManager.showHeroSkillCamera(skillCameraPosition.transform.localPosition * Constrant.DeviceScale, 
                skillCameraPosition.width * Constrant.DeviceScale, skillCameraPosition.height * Constrant.DeviceScale);
        }
    }

    public void talentButtonOnClick()
    {
        hideAssistView();
        if (CurrentView != talentView.gameObject)
        {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
            Constrant.CanQuit = true;
            if (challengeView != null)
            {
                challengeView.gameObject.SetActive(false);
            }
            if (rightView != null)
            {
                rightView.SetActive(false);
            }
            CurrentView.SetActive(false);
            talentView.gameObject.SetActive(true);
            CurrentView = talentView.gameObject;
            showManager.showHeroTalentCamera(talentCameraPosition.transform.localPosition * Constrant.DeviceScale,
                talentCameraPosition.width * Constrant.DeviceScale, talentCameraPosition.height * Constrant.DeviceScale);
        }
    }

    public void mapButtonOnClick()
    {
        hideAssistView();
        if (CurrentView != mapViewComponent.gameObject)
        {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
            Constrant.CanQuit = true;
            // The map and shop tabs have no hero camera, so all cameras are hidden.
            showManager.hideAllCamera();
            CurrentView.SetActive(false);
            if (challengeView != null) {
                challengeView.gameObject.SetActive(true);
            }
            if (rightView != null)
            {
                rightView.SetActive(true);
            }
            mapViewComponent.gameObject.SetActive(true);
            CurrentView = mapViewComponent.gameObject;
        }
    }

    public void heroButtonOnClick()
    {
        hideAssistView();
        if (CurrentView != heroView.gameObject)
        {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
            Constrant.CanQuit = true;
            CurrentView.SetActive(false);
            if (challengeView != null)
            {
                challengeView.gameObject.SetActive(false);
            }
            if (rightView != null)
            {
                rightView.SetActive(false);
            }
            heroView.gameObject.SetActive(true);
            CurrentView = heroView.gameObject;
            showManager.showHeroEquipmentCamera(heroCameraPosition.transform.localPosition * Constrant.DeviceScale,
                heroCameraPosition.width * Constrant.DeviceScale, heroCameraPosition.height * Constrant.DeviceScale);
        }
    }



    public void shopButtonOnClick()
    {
        hideAssistView();
        if (CurrentView != shopView.gameObject)
        {
            AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
            // Only the shop sets CanQuit to false, which makes OnApplicationPause ignore pauses
            // while the shop is open; the other tabs set it back to true.
            Constrant.CanQuit = false;
            showManager.hideAllCamera();
            CurrentView.SetActive(false);
           if (challengeView != null)
           {
                challengeView.gameObject.SetActive(false);
            }
			if (rightView != null)
			{
				rightView.SetActive(false);
			}
            shopView.gameObject.SetActive(true);
            CurrentView = shopView.gameObject;
        }
    }

    private void giftPackButtonOnClick() {
        MenuManager.getMenuManager().showGiftPacksView();
	}

    public void rewardButtonOnClick() {
        MenuManager.getMenuManager().showRewardsView();
	}

    /// <summary>
    /// Switches to the shop without playing a sound or changing the challenge and right panels.
    /// </summary>
    private void showShop(string targetid) {
        if (CurrentView != shopView.gameObject)
        {
            Constrant.CanQuit = false;
            showManager.hideAllCamera();
            CurrentView.SetActive(false);
            shopView.gameObject.SetActive(true);
            CurrentView = shopView.gameObject;
        }
    }

    public void showAchievements() {
        Social.ShowAchievementsUI();
    }

    public void loadHero() {
        HeroShowManager showManager = FindObjectOfType(typeof(HeroShowManager)) as HeroShowManager;
        showManager.changeEquipment();
    }

    /// <summary>
    /// Stores the id for isPreviewing and shows the armor on the model at level 1. The stat preview
    /// uses the given level with the currently equipped weapon and decoration.
    /// </summary>
    public void previewArmor(string armorid, int level) {
        previewContent.armorid = armorid;
        HeroShowManager showManager = FindObjectOfType(typeof(HeroShowManager)) as HeroShowManager;
        showManager.previewArmor(armorid, 1);
        string weaponid = Constrant.currentInfo.hero.weapon_key;
        int weaponLevel = Constrant.currentInfo.hero.getCurrentWeaponLevel();
        string decorationid = Constrant.currentInfo.hero.decoration_key;
        int decorationLevel = Constrant.currentInfo.hero.getCurrentDecorationLevel();
        previewProperty.init(weaponid, weaponLevel, armorid, level, decorationid, decorationLevel);
        previewComponent.preview(currentProperty, previewProperty);
    }

    public void previewWeapon(string weaponid, int level) {
        previewContent.weaponid = weaponid;
        HeroShowManager showManager = FindObjectOfType(typeof(HeroShowManager)) as HeroShowManager;
        showManager.previewWeapon(weaponid, 1);
        string armorid = Constrant.currentInfo.hero.armor_key;
        int armorLevel = Constrant.currentInfo.hero.getCurrentArmorLevel();
        string decorationid = Constrant.currentInfo.hero.decoration_key;
        int decorationLevel = Constrant.currentInfo.hero.getCurrentDecorationLevel();
        previewProperty.init(weaponid, level, armorid, armorLevel, decorationid, decorationLevel);
        previewComponent.preview(currentProperty, previewProperty);
    }

    /// <summary>
    /// Decorations change only the stat preview; the model is not updated.
    /// </summary>
    public void previewDecoration(string decorationid, int level) {
        previewContent.decorationid = decorationid;
        string weaponid = Constrant.currentInfo.hero.weapon_key;
        int weaponLevel = Constrant.currentInfo.hero.getCurrentWeaponLevel();
        string armorid = Constrant.currentInfo.hero.armor_key;
        int armorLevel = Constrant.currentInfo.hero.getCurrentArmorLevel();
        previewProperty.init(weaponid, weaponLevel, armorid, armorLevel, decorationid, level);
        previewComponent.preview(currentProperty, previewProperty);
    }

    public void cancelPreview() {
        previewComponent.cancelPreview();
    }
    //For Confirm
    private void exit()
    {
        Application.Quit();        
    }

    private void cancelExit()
    {
        isExitConfirm = false;
    }

    private void OnApplicationFocus(bool focus) {
        
    }

    private void OnApplicationQuit()
    {
        AssetsManager.getAssetsManager().unloadAssets();
    }

    /// <summary>
    /// When CanQuit is false, both the pause and the resume are ignored. With it true, returning
    /// after 5 or more minutes reloads the loading scene; 6 minutes away gives TotalMinutes 6, so
    /// the level loads. Duration makes the gap positive.
    /// </summary>
    private void OnApplicationPause( bool pause ) {
        if (Constrant.CanQuit == false) {
            return;
        }
        if (pause) {
            Constrant.appPauseStartTime = new TimeSpan(DateTime.Now.Ticks);           
        } else {
            Constrant.appPauseEndTime = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan ts = Constrant.appPauseEndTime.Subtract(Constrant.appPauseStartTime).Duration();
            if (ts.TotalMinutes >= 5) {
                Application.LoadLevel(Constrant.LoadingSceneName);
            }
        }
    }

    /// <summary>
    /// Matches the id against the last previewed weapon, armor and decoration; cancelPreview here
    /// does not clear these fields.
    /// </summary>
    public bool isPreviewing(string id) {
        if (string.IsNullOrEmpty(id)) {
            return false;
        }
        if (id.Equals(previewContent.weaponid)) {
            return true;
        }
        if (id.Equals(previewContent.armorid)) {
            return true;
        }
        if (id.Equals(previewContent.decorationid)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts talents unlocked at or below the hero level that the hero does not have yet and that
    /// localData.isNewLock reports.
    /// </summary>
    private int getNewTalentCount() {
        int count = 0;
        int heroLevel = Constrant.currentInfo.hero.level;
        foreach (string talentid in Constrant.baseInfo.talents.Keys) {
            if (Constrant.baseInfo.talents[talentid].t_unlcok <= heroLevel && !Constrant.currentInfo.hero.talentsLevel.ContainsKey(talentid) && Constrant.localData.isNewLock(talentid)) {
                count ++;
            }
        }
        return count;
    }

    /// <summary>
    /// Same rule for skills, using each skill's first level entry and skipping the SkillRapidflash
    /// id.
    /// </summary>
    private int getNewSkillCount() {
        int count = 0;
        int heroLevel = Constrant.currentInfo.hero.level;
        foreach (string skillid in Constrant.baseInfo.skills.Keys) {
            if (Constrant.baseInfo.skills[skillid][0].s_unlock <= heroLevel && !Constrant.currentInfo.hero.skillsLevel.ContainsKey(skillid) && !Constrant.SkillRapidflash.Equals(skillid) && Constrant.localData.isNewLock(skillid)) {
                count ++;
            }
        }
        return count;
    }

    /// <summary>
    /// Sums the weapons, armors and decorations that are unlocked by level, not owned, and reported
    /// by isNewLock; the hero badge shows this total.
    /// </summary>
    private int getNewHeroCount() {
        int count = 0;
        int heroLevel = Constrant.currentInfo.hero.level;
        foreach (string weaponid in Constrant.baseInfo.weapons.Keys) {
            if (Constrant.baseInfo.weapons[weaponid][0].e_unlock <= heroLevel && !Constrant.currentInfo.hero.weaponsLevel.ContainsKey(weaponid) && Constrant.localData.isNewLock(weaponid)) {
            count ++;
            }            
        }
        foreach (string armorid in Constrant.baseInfo.armors.Keys) {
            if (Constrant.baseInfo.armors[armorid][0].e_unlock <= heroLevel && !Constrant.currentInfo.hero.armorsLevel.ContainsKey(armorid) && Constrant.localData.isNewLock(armorid)) {
            count ++;
            }    
        }
        foreach (string decorationid in Constrant.baseInfo.decorations.Keys) {
            if (Constrant.baseInfo.decorations[decorationid][0].e_unlock <= heroLevel && !Constrant.currentInfo.hero.decorationsLevel.ContainsKey(decorationid) && Constrant.localData.isNewLock(decorationid)) {
            count ++;
            }    
        }
        return count;
    }

    private void hideAssistView() {
        MenuManager.getMenuManager().hideAssistView();
    }
}

/// <summary>
/// Holds the ids last passed to each preview method, one per equipment slot.
/// </summary>
public class PreviewData {
    public string weaponid;
    public string armorid;
    public string decorationid;
}
