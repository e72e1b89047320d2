/*
 * Creates and removes the game's UI panels, floating combat text, health bars and small effects,
 * parenting almost all of them under one camera tagged UICamera. Awake stores the component in a
 * static field returned by getMenuManager and looks up that camera, so the show methods can only
 * work after Awake has run. Each panel pairs a Resources path with an object name: show loads the
 * prefab, instantiates it, names it, parents it and often hands arguments to a component on its
 * root, and the matching hide finds it again by that name and destroys it. Health bars, floating
 * text and effects are created fresh on every call and are neither looked up nor destroyed here,
 * except the skill upgrade effect.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using SimpleRTS;

public class MenuManager : MonoBehaviour
{
    #region attributes
    /// <summary>
    /// Set in Awake and returned by getMenuManager; it holds whichever instance ran Awake last and
    /// stays null until one has.
    /// </summary>
    private static MenuManager manager;
    /// <summary>
    /// Parent for every panel, bar and text created here. The click and skill upgrade effects are
    /// the exceptions, since they take their parent as an argument. Resolved once in Awake.
    /// </summary>
    private Camera uiCamera;

    #region Views  Path and name
    //TestIDView
    private static string TestIDViewPath = "UI/Loading/TestIDView";
    /// <summary>
    /// Each Path here is a Resources.Load path, relative to a Resources folder and without
    /// extension. Each Name is assigned to the new object and is the only key the show guards and
    /// the hide methods use with GameObject.Find. An object renamed elsewhere is no longer seen as
    /// open by show and can't be removed by hide.
    /// </summary>
    private static string TestIDViewName = "TestIDView";
    
    //Download view 
    private static string DownloadViewPath = "UI/Loading/LoadingView";
    private static string DownloadViewName = "DownloadView";
    
    //Confirm Panel 
    private static string ConfirmMenuPath = "UI/Common/ConfirmMenu";
    /// <summary>
    /// Used by both confirm overloads and by hideConfirmMenu; all three must read the same field
    /// for the single-dialog check to hold.
    /// </summary>
    private static string ConfrimMenuName = "ConfirmMenu";
    
    //GoldView Panel
    private static string GoldViewPath = "UI/Common/GoldView";
    private static string GoldViewName = "GoldView";
    
    //WaittingView
    private static string WaitingViewPath = "UI/Common/WaitingView";
    private static string WaitingViewName = "WaitingView";

    //HeroView
    private static string HeroViewPath = "UI/Hero/HeroView";
    private static string HeroViewName = "HeroView";

    //SettingView
    private static string SettingViewPath = "UI/Setting/SettingView";
    private static string SettingViewName = "SettingView";

    //SkillPanel
    private static string SkillViewPath = "UI/Skill/SkillView";
    private static string SkillViewName = "SkillView";

    //MapView
    private static string MapViewPath = "UI/Map/MapView";
    private static string MapViewName = "MapView";
	
	//TroopsPanel
	private static string TroopsPanelPath="UI/MenuScene/TroopsView";
	private static string TroopsPanelName="TroopsView";
	
	//TalentPanel
	
	private static string TalentMenuPath="UI/Talent/TalentView";
	private static string TalentMenuName="TalentView";
	
	
    //PlayingMenu
    private static string PlayingMenuPath = "UI/PlayingScene/PlayingMenu";
    private static string PlayingMenuName = "PlayingMenu";
	
	//PauseView
    private static string PauseViewPath = "UI/PlayingScene/PauseView";
    private static string PauseViewName = "PauseView";

    //GameOverMenu
    private static string GameOverMenuPath = "UI/PlayingScene/GameOverMenu";
    private static string GameOverMenuName = "GameOverMenu";

    //Battle result view
    private static string BattleResultMenuPath = "UI/PlayingScene/BattleResultView";
    private static string BattleResultMenuName = "BattleResultView";

    //Pass cond view
    private static string PassCondViewPath = "UI/PlayingScene/PassCondView";
    private static string PassCondViewName = "PassCondView";
    
    //Text Panel Hurt
    private static string AttackTextPath = "UI/Common/AttackedText";
    private static string AttackTextName = "AttackText";
    
    //Text Panel crit
    private static string CritTextPath = "UI/Common/CritText";
    private static string CritTextName = "CritText";
    
    //Text Panel Add blood
    private static string AddBloodTextPath = "UI/Common/AddBloodText";
    private static string AddBloodTextName = "AddBloodText";

    //Text Panel miss
    private static string MissTextPath = "UI/Common/MissText";
    private static string MissTextName = "MissText";
        
    //UIClick effect
    private static string UIClickPath = "UI/Common/UIEffect";
    private static string UIClickName = "UIClic";
    
    //Skill upgrade effect
    private static string SkillUpgradeEffectPath = "UI/Common/SkillUpgradeEffect";
    private static string SkillUpgradeEffectName = "SkillUpgradeEffect";
    
    //Buffer Panel
    private static string BufferViewPath = "UI/Buffer/BufferView";
    private static string BufferViewName = "BufferView";
    
    //Talk Panel
    private static string TalkViewPath = "UI/PlayingScene/TalkView";
    private static string TalkViewName = "TalkView";
    
    //PreStart Panel

    private static string MapStartViewPath = "UI/Map/MapStartView";
    private static string MapStartViewName = "MapStartView";

    //Guide Panel
    private static string GuideViewPath = "UI/Guide/GuideView";
    private static string GuideViewName = "GuideView";

    //Story Panel
    private static string StoryViewPath = "UI/Story/StoryView";
    private static string StoryViewName = "StoryView";

    //Before Panel
    private static string BeforeViewPath = "UI/Story/BeforeView";
    private static string BeforeViewName = "BeforeView";

    //Daily Bonus
    private static string BonusViewPath = "UI/DailyBonus/DailyBonusView";
    private static string BonusViewName = "DailyBonusView";

    //BigAds Panel
    private static string BigAdsViewPath = "UI/Ads/BigAdsView";
    private static string BigAdsViewName = "BigAdsView";
    
    
    //ListAds Panel
    private static string ListAdsViewPath = "UI/Ads/ListAdsView";
    private static string ListAdsViewName = "ListAdsView";
    
    //AssetDown Datas
    private static string AssetDownViewPath = "UI/Loading/DownloadView";
    /// <summary>
    /// Same text as DownloadViewName, so the loading view and the asset download view share one
    /// lookup key. hideDownloadView and hideAssetDownView each destroy whichever object named
    /// DownloadView GameObject.Find returns, and neither can tell the two apart.
    /// </summary>
    private static string AssetDownViewName = "DownloadView";


    //About Panel
    private static string AboutViewPath = "UI/Setting/AboutView";
    private static string AboutViewName = "AboutView";
    
    
    //Assist Panel
    private static string AssistViewPath = "UI/Assist/AssistHand";
    private static string AssistViewName = "AssistHand";

    //GiftPack Panel
    private static string GiftPackViewPath = "UI/GiftPack/GiftPackView";
    private static string GiftPackViewName = "GiftPackView";

    //Rewards Panel
    private static string RewardsViewPath = "UI/Reward/RewardsView";
    private static string RewardsViewName = "RewardsView";

    //ExtraShop Panel
    private static string ExtraShopViewPath = "UI/Common/ExtraShopView";
    private static string ExtraShopViewName = "ExtraShopView";

    #endregion

    #endregion

    /// <summary>
    /// Static accessor used instead of a scene search. It returns null if called before any
    /// MenuManager has run Awake, for example from another object's Awake that Unity happens to run
    /// first, since Awake order between objects isn't fixed.
    /// </summary>
    public static MenuManager getMenuManager()
    {
        return manager;
    }

    // Use this for initialization
    void Awake()
    {
        // Registering before the camera lookup means getMenuManager already returns this instance
        // even when the lookup below logs an error.
        manager = this;
        // FindWithTag searches active objects only; the Camera component on the tagged object
        // becomes the parent transform for the UI created here.
        uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        // Catches a tagged object that has no Camera component; uiCamera then stays null and the
        // show methods below have nothing to parent to.
        if (uiCamera == null)
        {
            Debug.LogError("UICamera not found!");
        }
    }

    void Start ()
    {
       
    }

    // Update is called once per frame
    void Update ()
    {

    }

    #region TestIDView
    /// <summary>
    /// Unlike most panels here, nothing checks for an existing TestIDView, so each call adds
    /// another object with the same name and hideTestIDView removes one per call.
    /// </summary>
    public void showTestIDView()
    {
        GameObject TestIDViewPrefab = Resources.Load(TestIDViewPath) as GameObject;
        if (TestIDViewPrefab!=null)
        {
            GameObject TestIDView = Instantiate(TestIDViewPrefab) as GameObject;
            TestIDView.name = TestIDViewName;
            // Assigning transform.parent keeps the object's world position, rotation and scale,
            // adjusting its local values to match.
            TestIDView.transform.parent = uiCamera.transform;
            // After parenting, transform.position still holds the prefab's authored world
            // position; copying it into localPosition reuses that authored position as an offset
            // from the camera. Example: a prefab saved at (0, 0, 10) under a camera at (50, 0, 0)
            // first sits at world (0, 0, 10), then moves to camera-relative (0, 0, 10), which is
            // world (50, 0, 10) for an unrotated, unscaled camera.
            TestIDView.transform.localPosition = TestIDView.transform.position;
        }
        else
        {
            // A missing prefab only logs; nothing is created and the method carries on to the
            // unload below.
            Debug.LogError(TestIDViewPath + " not found!");
        }
        
        // Starts an asynchronous unload of assets nothing references any more; the returned
        // operation isn't waited on, so the release finishes later. It runs whether or not the
        // load succeeded.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so a view that was deactivated rather than hidden
    /// stays in the scene. When nothing matches, the method only starts the unload.
    /// </summary>
    public void hideTestIDView()
    {
        GameObject LoadView = GameObject.Find(TestIDViewName);
        if (LoadView != null)
        {
            // Destroy takes effect at the end of the current frame, so until then the object still
            // exists and Find can still return it.
            Destroy(LoadView);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region  DownloadView 
    /// <summary>
    /// Loads the Loading/LoadingView prefab but names the result DownloadView, the name the asset
    /// download view also receives. There is no existing-instance check, so repeated calls stack
    /// copies.
    /// </summary>
    public void showDownloadView()
    {
        GameObject DownloadViewPrefab = Resources.Load(DownloadViewPath) as GameObject;
        if (DownloadViewPrefab != null)
        {
            GameObject DownloadView = Instantiate(DownloadViewPrefab) as GameObject;
            DownloadView.name = DownloadViewName;
            DownloadView.transform.parent = uiCamera.transform;
            DownloadView.transform.localPosition = DownloadView.transform.position;
        }
        else
        {
            Debug.LogError(DownloadViewPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Removes one object named DownloadView per call, which may be the asset download view if that
    /// one is open instead.
    /// </summary>
    public void hideDownloadView()
    {
        GameObject LoadView = GameObject.Find(DownloadViewName);
        if (LoadView != null)
        {
            Destroy(LoadView);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region Confirm Menu
    /// <summary>
    /// Single-dialog rule: while a ConfirmMenu exists, a new request returns at once without
    /// creating anything or calling back, so callers can't queue confirmations. The listener, its
    /// method name, the key and the optional parms, which default to null, go unchanged to
    /// ConfimMenuListener.init.
    /// </summary>
    public void showConfirmMenu(MonoBehaviour confirmListener, string confirmMeth, string key, string[] parms = null)
    {
        if (GameObject.Find(MenuManager.ConfrimMenuName) != null)
        {
            return;
        }

        GameObject confirmMenuPrefab = Resources.Load(MenuManager.ConfirmMenuPath) as GameObject;
        if (confirmMenuPrefab != null)
        {
            GameObject confirmMenu = Instantiate(confirmMenuPrefab) as GameObject;
            confirmMenu.name = MenuManager.ConfrimMenuName;
            confirmMenu.transform.parent = uiCamera.transform;
            confirmMenu.transform.localPosition = confirmMenu.transform.position;
            // The prefab must carry ConfimMenuListener on its root object, since GetComponent
            // looks only there.
            ConfimMenuListener cml = confirmMenu.GetComponent<ConfimMenuListener>();
            cml.init(confirmListener, confirmMeth, key, parms);
        }
        else
        {
            Debug.LogError(MenuManager.ConfirmMenuPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// Same flow as the overload above, but it also passes a cancel listener and cancel method to
    /// init. The shared name means a dialog opened by either overload blocks both.
    /// </summary>
    public void showConfirmMenu(MonoBehaviour confirmListener, string confirmMeth, MonoBehaviour cancelListener, string cancelMeth, string key, string[] parms = null)
    {
        if (GameObject.Find(MenuManager.ConfrimMenuName) != null)
        {
            return;
        }
        GameObject confirmMenuPrefab = Resources.Load(MenuManager.ConfirmMenuPath) as GameObject;
        if (confirmMenuPrefab != null)
        {
            GameObject confirmMenu = Instantiate(confirmMenuPrefab) as GameObject;
            confirmMenu.name = MenuManager.ConfrimMenuName;
            confirmMenu.transform.parent = uiCamera.transform;
            confirmMenu.transform.localPosition = confirmMenu.transform.position;
            ConfimMenuListener cml = confirmMenu.GetComponent<ConfimMenuListener>();
            cml.init(confirmListener, confirmMeth, cancelListener, cancelMeth, key, parms);
        }
        else
        {
            Debug.LogError(MenuManager.ConfirmMenuPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Removes the dialog regardless of which overload created it.
    /// </summary>
    public void hideConfirmMenu()
    {
        GameObject confirmMenu = GameObject.Find(MenuManager.ConfrimMenuName);
        if (confirmMenu != null)
        {
            Destroy(confirmMenu);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region WaitingView
    /// <summary>
    /// Idempotent: an existing WaitingView is left as it is, so a single hideWaitingView clears it
    /// no matter how many times show was called.
    /// </summary>
    public void showWaitingView()
    {
        GameObject WaitingView = GameObject.Find(WaitingViewName);
        if (WaitingView != null)
        {
            return;
        }
        
        GameObject WaitingViewTemplate = Resources.Load(WaitingViewPath) as GameObject;
        if (WaitingViewTemplate != null)
        {
            WaitingView = Instantiate(WaitingViewTemplate) as GameObject;
            WaitingView.name = WaitingViewName;
            WaitingView.transform.parent = uiCamera.transform;
            WaitingView.transform.localPosition = WaitingView.transform.position;
        }
        else
        {
            Debug.LogError(WaitingViewPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Pairs with showWaitingView; because show never stacks copies, one call here is enough.
    /// </summary>
    public void hideWaitingView()
    {
        GameObject WaitingView = GameObject.Find(WaitingViewName);
        if (WaitingView != null)
        {
            Destroy(WaitingView);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region PlayingMenu
    /// <summary>
    /// Single instance like the waiting view. It also hands the UI camera to every
    /// EZScreenPlacement inside the menu.
    /// </summary>
    public void showPlayingMenu()
    {
        if (GameObject.Find(PlayingMenuName) != null)
        {
            return;
        }

        GameObject PlayingMenuPrefab = Resources.Load(PlayingMenuPath) as GameObject;
        if (PlayingMenuPrefab != null)
        {
            GameObject PlayingMenu = Instantiate(PlayingMenuPrefab) as GameObject;
            PlayingMenu.name = PlayingMenuName;
            PlayingMenu.transform.parent = uiCamera.transform;
            PlayingMenu.transform.localPosition = PlayingMenu.transform.position;

            // GetComponentsInChildren includes the root object's own components and, by default,
            // skips inactive children. Placements on children that are inactive at this moment
            // don't receive the camera here.
            EZScreenPlacement[] positions = PlayingMenu.GetComponentsInChildren<EZScreenPlacement >();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    // SetCamera tells each EZScreenPlacement which camera to place itself against,
                    // here the same camera the menu is parented to.
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(PlayingMenuPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }

    public void hidePlayingMenu()
    {
        GameObject PlayingMenu = GameObject.Find(PlayingMenuName);
        if (PlayingMenu != null)
        {
            Destroy(PlayingMenu);
        }
        Resources.UnloadUnusedAssets();
    }


    #endregion

    #region GameOverMenu
    /// <summary>
    /// canSave reaches GameOverMenuListener.init only when a new menu is built. If a game over menu
    /// already exists, the call returns early and that menu keeps the value it was created with.
    /// </summary>
    public void showGameOverMenu(bool canSave)
    {
        if (GameObject.Find(GameOverMenuName) != null)
        {
            return;
        }

        GameObject GameOverMenuPrefab = Resources.Load(GameOverMenuPath) as GameObject;
        if (GameOverMenuPrefab != null)
        {
            GameObject GameOverMenu = Instantiate(GameOverMenuPrefab) as GameObject;
            GameOverMenu.name = GameOverMenuName;
            GameOverMenu.transform.parent = uiCamera.transform;
            GameOverMenu.transform.localPosition = GameOverMenu.transform.position;
            // The listener must sit on the prefab's root; init runs after the menu is parented and
            // positioned.
            GameOverMenuListener gm = GameOverMenu.GetComponent<GameOverMenuListener>();
            gm.init(canSave);
        }
        else
        {
            Debug.LogError(GameOverMenuPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideGameOverMenu()
    {
        GameObject GameOverMenu = GameObject.Find(GameOverMenuName);
        if (GameOverMenu != null)
        {
            Destroy(GameOverMenu);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
	
	#region PauseView
	/// <summary>
	/// Single-instance pause panel; a second call while it is open changes nothing.
	/// </summary>
	public void showPauseView()
    {
        if (GameObject.Find(PauseViewName) != null)
        {
            return;
        }

        GameObject PauseViewPrefab = Resources.Load(PauseViewPath) as GameObject;
        if (PauseViewPrefab != null)
        {
            GameObject PauseView = Instantiate(PauseViewPrefab) as GameObject;
            PauseView.name = PauseViewName;
            PauseView.transform.parent = uiCamera.transform;
            PauseView.transform.localPosition = PauseView.transform.position;
        }
        else
        {
            Debug.LogError(PauseViewPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }

    public void hidePauseView()
    {
        GameObject PauseView = GameObject.Find(PauseViewName);
        if (PauseView != null)
        {
            Destroy(PauseView);
        }
        Resources.UnloadUnusedAssets();
    }
	#endregion
	
    #region Battle result view
    /// <summary>
    /// Single-instance result panel; it receives no data from this method.
    /// </summary>
    public void showBattleResultMenu()
    {
        if (GameObject.Find(BattleResultMenuName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(BattleResultMenuPath) as GameObject;
        if (template != null)
        {
            GameObject menu = Instantiate(template) as GameObject;
            menu.name = BattleResultMenuName;
            menu.transform.parent = uiCamera.transform;
            menu.transform.localPosition = menu.transform.position;
        }
        else
        {
            Debug.LogError(BattleResultMenuPath + " not found!");
        }
        Resources.UnloadUnusedAssets();
    }

    public void hideBattleResultMenu()
    {
        GameObject menu = GameObject.Find(BattleResultMenuName);
        if (menu != null)
        {
            Destroy(menu);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Battle pass cond view
    /// <summary>
    /// Single-instance panel with the same guard, create and unload steps as the battle result
    /// view.
    /// </summary>
    public void showPassCondView()
    {
        if (GameObject.Find(PassCondViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(PassCondViewPath) as GameObject;
        if (template != null)
        {
            GameObject menu = Instantiate(template) as GameObject;
            menu.name = PassCondViewName;
            menu.transform.parent = uiCamera.transform;
            menu.transform.localPosition = menu.transform.position;
        }
        else
        {
            Debug.LogError(PassCondViewPath + " not found!");
        }
        Resources.UnloadUnusedAssets();
    }

    public void hidePassCondView()
    {
        GameObject menu = GameObject.Find(PassCondViewName);
        if (menu != null)
        {
            Destroy(menu);
        }
        Resources.UnloadUnusedAssets();
    }

    #endregion

	#region MapView
	/// <summary>
	/// Find-or-create: returns the open MapView if one exists, otherwise builds and returns a new
	/// one, and returns null only when the prefab can't be loaded. Callers therefore get the same
	/// object on repeated calls and can configure it after showing.
	/// </summary>
	public GameObject showMapView()
    {
		// Find runs twice, once for the test and once for the result; .gameObject on a GameObject
		// returns that same object.
		if (GameObject.Find(MapViewName) != null) {
			return GameObject.Find(MapViewName).gameObject;
		}
		
		GameObject MapView = null;
        GameObject MapViewPrefab = Resources.Load(MapViewPath) as GameObject;
        if (MapViewPrefab != null)
        {
            MapView = Instantiate(MapViewPrefab) as GameObject;
            MapView.name = MapViewName;
            MapView.transform.parent = uiCamera.transform;
            MapView.transform.localPosition = MapView.transform.position;
            // The root's own placement gets the camera here and again in the loop below, because
            // GetComponentsInChildren also returns components on the root.
            EZScreenPlacement pos = MapView.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = MapView.GetComponentsInChildren<EZScreenPlacement >();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(MapViewPath + " not found!");
        }
        return MapView;
    }

    /// <summary>
    /// Unlike the hide methods higher up, a missing map view is reported with a warning instead of
    /// being ignored silently.
    /// </summary>
    public void hideMapView()
    {
        GameObject MapView = GameObject.Find(MapViewName);
        if (MapView != null)
        {
            Destroy(MapView);
        }
        else
        {
            Debug.LogWarning(MapViewName + "not found!");
        }

        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region TalentView
	/// <summary>
	/// Same find-or-create contract as showMapView, keyed by TalentMenuName and loaded from the
	/// Talent folder.
	/// </summary>
	public GameObject showTalentView()
    {
		if (GameObject.Find(TalentMenuName) != null) {
			return GameObject.Find(TalentMenuName).gameObject;
		}
		
		GameObject TalentViewPanel = null;
        GameObject TalentViewPrefab = Resources.Load(TalentMenuPath) as GameObject;
        if (TalentViewPrefab != null)
        {
            TalentViewPanel = Instantiate(TalentViewPrefab) as GameObject;
            TalentViewPanel.name = TalentMenuName;
            TalentViewPanel.transform.parent = uiCamera.transform;
            TalentViewPanel.transform.localPosition = TalentViewPanel.transform.position;
            EZScreenPlacement pos = TalentViewPanel.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = TalentViewPanel.GetComponentsInChildren<EZScreenPlacement >();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(TalentMenuPath + " not found!");
        }
        return TalentViewPanel;
    }

    /// <summary>
    /// Warns when no view named TalentView is active, including one that has been deactivated
    /// rather than destroyed.
    /// </summary>
    public void hideTalentView()
    {
        GameObject TalentView = GameObject.Find(TalentMenuName);
        if (TalentView != null)
        {
            Destroy(TalentView);
        }
        else
        {
            Debug.LogWarning(TalentMenuName + "not found!");
        }

        Resources.UnloadUnusedAssets();
    }
    #endregion
	
    #region HeroView
    /// <summary>
    /// Find-or-create hero panel: existing instance, new instance, or null if the prefab is
    /// missing; every placement under it is bound to the UI camera.
    /// </summary>
    public GameObject showHeroView()
    {
        if (GameObject.Find(HeroViewName) != null)
        {
            return GameObject.Find(HeroViewName).gameObject;
        }

        GameObject HeroView = null;
        GameObject HeroViewPrefab = Resources.Load(HeroViewPath) as GameObject;
        if (HeroViewPrefab != null)
        {
            HeroView = Instantiate(HeroViewPrefab) as GameObject;
            HeroView.name = HeroViewName;
            HeroView.transform.parent = uiCamera.transform;
            HeroView.transform.localPosition = HeroView.transform.position;
            EZScreenPlacement pos = HeroView.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = HeroView.GetComponentsInChildren<EZScreenPlacement>();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(HeroViewPath + " not found!");
        }

        return HeroView;
    }

    public void hideHeroView()
    {
        GameObject HeroView = GameObject.Find(HeroViewName);
        if (HeroView != null)
        {
            Destroy(HeroView);
        }
        else
        {
            Debug.LogWarning(HeroViewName + "not found!");
        }

        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region SettingView
    /// <summary>
    /// Find-or-create settings panel with the same placement binding; nothing here checks for an
    /// open about view.
    /// </summary>
    public GameObject showSettingView()
    {
        if (GameObject.Find(SettingViewName) != null)
        {
            return GameObject.Find(SettingViewName).gameObject;
        }

        GameObject SettingView = null;
        GameObject SettingViewPrefab = Resources.Load(SettingViewPath) as GameObject;
        if (SettingViewPrefab != null)
        {
            SettingView = Instantiate(SettingViewPrefab) as GameObject;
            SettingView.name = SettingViewName;
            SettingView.transform.parent = uiCamera.transform;
            SettingView.transform.localPosition = SettingView.transform.position;
            EZScreenPlacement pos = SettingView.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = SettingView.GetComponentsInChildren<EZScreenPlacement>();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(SettingViewPath + " not found!");
        }

        return SettingView;
    }

    public void hideSettingView()
    {
        GameObject SettingView = GameObject.Find(SettingViewName);
        if (SettingView != null)
        {
            Destroy(SettingView);
        }
        else
        {
            Debug.LogWarning(SettingViewName + "not found!");
        }

        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region SkillView
    /// <summary>
    /// Same find-or-create contract as the hero view. On the create path it also starts an asset
    /// unload before returning, which the other find-or-create views above don't do.
    /// </summary>
    public GameObject showSkillView()
    {
        if (GameObject.Find(SkillViewName) != null)
        {
            return GameObject.Find(SkillViewName).gameObject;
        }

        GameObject SkillView = null;
        GameObject SkillViewPrefab = Resources.Load(SkillViewPath) as GameObject;
        if (SkillViewPrefab != null)
        {
            SkillView = Instantiate(SkillViewPrefab) as GameObject;
            SkillView.name = SkillViewName;
            SkillView.transform.parent = uiCamera.transform;
            SkillView.transform.localPosition = SkillView.transform.position;
            EZScreenPlacement pos = SkillView.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = SkillView.GetComponentsInChildren<EZScreenPlacement>();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(SkillViewPath + " not found!");
        }
        // Runs on the create path and on a failed load; the early return above skips it.
        Resources.UnloadUnusedAssets();
        return SkillView;
    }

    /// <summary>
    /// Named for the panel but removes the object created by showSkillView, since both use
    /// SkillViewName.
    /// </summary>
    public void hideSkillPanel()
    {
        GameObject SkillView = GameObject.Find(SkillViewName);
        if (SkillView != null)
        {
            Destroy(SkillView);
        }
        else
        {
            Debug.LogWarning(SkillViewName + "not found!");
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
	
	#region TroopsPanel
    /// <summary>
    /// Returns from inside the success branch and null at the end. The result matches the other
    /// find-or-create views: existing, new, or null when the prefab is missing.
    /// </summary>
    public GameObject showTroopsPanel()
    {
        if (GameObject.Find(TroopsPanelName) != null)
        {
            return GameObject.Find(TroopsPanelName).gameObject;
        }

        GameObject TroopsPanelPrefab = Resources.Load(TroopsPanelPath) as GameObject;
        if (TroopsPanelPrefab != null)
        {
            GameObject TroopsPanel = Instantiate(TroopsPanelPrefab) as GameObject;
            TroopsPanel.name = TroopsPanelName;
            TroopsPanel.transform.parent = uiCamera.transform;
            TroopsPanel.transform.localPosition = TroopsPanel.transform.position;
            EZScreenPlacement pos = TroopsPanel.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = TroopsPanel.GetComponentsInChildren<EZScreenPlacement>();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
            return TroopsPanel;
        }
        else
        {
            Debug.LogError(TroopsPanelPath + " not found!");
        }
		return null;
    }

    public void hideTroopsPanel()
    {
        GameObject TroopsPanel = GameObject.Find(TroopsPanelName);
        if (TroopsPanel != null)
        {
            Destroy(TroopsPanel);
        }
        else
        {
            Debug.LogWarning(TroopsPanelName + "not found!");
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion


    #region GoldView
    /// <summary>
    /// Replaces instead of reusing: an existing GoldView is destroyed and a fresh one built from
    /// the prefab on every call. Since Destroy waits for the end of the frame, the old and new
    /// objects share the name until then.
    /// </summary>
    public GameObject showGoldView()
    {
        GameObject GoldView = GameObject.Find(GoldViewName);
        if (GoldView != null)
        {
            Destroy(GoldView);
        }

        GameObject GoldViewPrefab = Resources.Load(GoldViewPath) as GameObject;
        if (GoldViewPrefab != null)
        {
            GoldView = Instantiate(GoldViewPrefab) as GameObject;
            GoldView.name = GoldViewName;
            GoldView.transform.parent = uiCamera.transform;
            GoldView.transform.localPosition = GoldView.transform.position;
            EZScreenPlacement pos = GoldView.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = GoldView.GetComponentsInChildren<EZScreenPlacement>();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
        }
        else
        {
            Debug.LogError(GoldViewPath + " not found!");
        }
         
        return GoldView;
    }

    public void hideGoldView()
    {
        GameObject GoldView = GameObject.Find(GoldViewName);
        if (GoldView != null)
        {
            Destroy(GoldView);
        }
        else
        {
            Debug.LogWarning(GoldViewName + "not found!");
        }

        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    
    #region Talk view
    /// <summary>
    /// Rebuilds the TalkView on every call, so the talks list always goes to a fresh
    /// TalkViewComponent through init. The previous view, if any, is removed at the end of the
    /// frame.
    /// </summary>
    public GameObject showTalkView(List<MapTalkData> talks)
    {
        GameObject talkView = GameObject.Find(TalkViewName);
        if (talkView != null)
        {
            Destroy(talkView);
        }

        GameObject TalkPrefab = Resources.Load(TalkViewPath) as GameObject;
        if (TalkPrefab != null)
        {
            talkView = Instantiate(TalkPrefab) as GameObject;
            talkView.name = TalkViewName;
            talkView.transform.parent = uiCamera.transform;
            talkView.transform.localPosition = talkView.transform.position;
            EZScreenPlacement pos = talkView.GetComponent<EZScreenPlacement>();
            if (pos != null)
            {
                pos.SetCamera(uiCamera);
            }
            EZScreenPlacement[] positions = talkView.GetComponentsInChildren<EZScreenPlacement>();
            if (positions != null)
            {
                foreach (EZScreenPlacement p in positions)
                {
                    p.SetCamera(uiCamera);
                }
            }
            // The prefab must have TalkViewComponent on its root; the list is passed as given.
            TalkViewComponent tvc = talkView.GetComponent<TalkViewComponent>();
            tvc.init(talks);
        }
        else
        {
            Debug.LogError(TalkViewPath + " not found!");
        }

        return talkView;
    }

    public void hideTalkView()
    {
        GameObject talkView = GameObject.Find(TalkViewName);
        if (talkView != null)
        {
            Destroy(talkView);
        }
        else
        {
            Debug.LogWarning(TalkViewName + "not found!");
        }

        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Blood statii
    /// <summary>
    /// Creates a new bar on every call, with no name and no lookup, so the caller keeps the
    /// returned listener to manage it. The prefab depends on camp: a camp equal to
    /// Constrant.LocalCamp gets SoldierBlood, and every other camp gets EnemyBlood.
    /// </summary>
    public BloodBarListener showBlood(Transform ts, Vector3 offset, bool inscreen, Camp camp)
    {
        string BloodPath = string.Empty;
        if (camp == Constrant.LocalCamp)
        {
           BloodPath = "UI/PlayingScene/SoldierBlood";
        }
        else
        {
           BloodPath = "UI/PlayingScene/EnemyBlood";
        }
        GameObject _BloodBar = Instantiate(Resources.Load(BloodPath)) as GameObject;
        _BloodBar.transform.parent = uiCamera.transform;
        // The value Utility.switchWorldPointToScreenPoint returns for ts.position becomes the
        // bar's local position under the camera.
        Vector3 temp = Utility.switchWorldPointToScreenPoint(ts.position);
        // Only this bar forces z to 60; the hero and building bars keep whatever z the conversion
        // returned.
        temp.z = 60;
        _BloodBar.transform.localPosition = temp;
        BloodBarListener bf = _BloodBar.GetComponent<BloodBarListener>();
        // ts, offset and inscreen go unchanged to the listener, which is returned to the caller.
        bf.init(ts, offset, inscreen);
        return bf;
    }

    /// <summary>
    /// Single prefab for heroes whatever their camp. Otherwise it works like showBlood, but it
    /// keeps the converted z and writes a debug line on every call.
    /// </summary>
    public BloodBarListener showHeroBlood(Transform ts, Vector3 offset, bool inscreen)
    {
        string BloodPath = "UI/PlayingScene/HeroBlood";
        GameObject _HeroBlood = Instantiate(Resources.Load(BloodPath)) as GameObject;
        _HeroBlood.transform.parent = uiCamera.transform;
        Debug.Log("BloodBarListener showHeroBlood ::");
        Vector3 temp = Utility.switchWorldPointToScreenPoint(ts.position);
        _HeroBlood.transform.localPosition = temp;
        BloodBarListener bf = _HeroBlood.GetComponent<BloodBarListener>();
        bf.init(ts, offset, inscreen);
        return bf;
    }


    /// <summary>
    /// Building bar: init receives only the transform, with no offset or on-screen flag, and the
    /// returned component is a BuildBloodBarListener.
    /// </summary>
    public BuildBloodBarListener showBuildBloodBar(Transform ts)
    {
        string BloodPath = "UI/PlayingScene/BuildBlood";
        GameObject _BloodBar = Instantiate(Resources.Load(BloodPath)) as GameObject;
        _BloodBar.transform.parent = uiCamera.transform;
        Vector3 temp = Utility.switchWorldPointToScreenPoint(ts.position);
        _BloodBar.transform.localPosition = temp;
        BuildBloodBarListener bf = _BloodBar.GetComponent<BuildBloodBarListener>();
        bf.init(ts);
        return bf;
    }


    #endregion

    #region Text statii
    /// <summary>
    /// Spawns a floating damage number at world point p and tweens it away; nothing here destroys
    /// it. Every copy is named AttackText, so several can share the name at once.
    /// </summary>
    public void showAttackText( Vector3 p , int count)
    {
        GameObject attackText = Instantiate(Resources.Load(AttackTextPath)) as GameObject;
        Vector3 position = Utility.switchWorldPointToScreenPoint(p);
        attackText.transform.parent = uiCamera.transform;
        attackText.transform.localPosition = position;
        attackText.name = AttackTextName;
        AttackTextComponent temp = attackText.GetComponent<AttackTextComponent>();
        temp.init(count);
        // Random.Range with int bounds excludes the maximum, so it yields 0 or 1 and the text
        // drifts left or right with equal odds. MoveAdd adds the offset to the start: text placed
        // at local (200, 300) ends near (150, 400) or (250, 400) after one second.
        iTween.MoveAdd(attackText,
                       iTween.Hash("y", 100,
                                   "x", UnityEngine.Random.Range(0, 2) == 0 ? -50 : 50,
                                   "time", 1,
                                   "easetype", iTween.EaseType.easeInOutSine));
    }

    /// <summary>
    /// Shows the fixed string Miss through the same AttackTextComponent used for numbers. Besides
    /// the drift, a 0.1 second tween grows it to 1.5 on x and y.
    /// </summary>
    public void showDodgeText(Vector3 p)
    {
        GameObject missText = Instantiate(Resources.Load(MissTextPath)) as GameObject;
        Vector3 position = Utility.switchWorldPointToScreenPoint(p);
        missText.transform.parent = uiCamera.transform;
        missText.transform.localPosition = position;
        missText.name = MissTextName;
        AttackTextComponent temp = missText.GetComponent<AttackTextComponent>();
        temp.init("Miss");
        iTween.MoveAdd(missText,
                       iTween.Hash("y", 100,
                                   "x", UnityEngine.Random.Range(0, 2) == 0 ? -50 : 50,
                                   "time", 1,
                                   "easetype", iTween.EaseType.easeInOutSine));
        // The scale tween starts from whatever local scale parenting left, because this method
        // doesn't reset it first.
        iTween.ScaleTo(missText,
                       iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1f),
                                   "time", 0.1f,
                                   "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Same as showDodgeText, except localScale is reset to one before init, so the pop always runs
    /// from 1 to 1.5.
    /// </summary>
    public void showBossDodgeText(Vector3 p)
    {
        GameObject missText = Instantiate(Resources.Load(MissTextPath)) as GameObject;
        Vector3 position = Utility.switchWorldPointToScreenPoint(p);
        missText.transform.parent = uiCamera.transform;
        missText.transform.localPosition = position;
        missText.name = MissTextName;
        AttackTextComponent temp = missText.GetComponent<AttackTextComponent>();
        // Assigning transform.parent keeps world scale, which can leave a local scale other than
        // one under a scaled camera; this reset removes that.
        missText.transform.localScale = Vector3.one;
        temp.init("Miss");
        iTween.MoveAdd(missText,
                       iTween.Hash("y", 100,
                                   "x", UnityEngine.Random.Range(0, 2) == 0 ? -50 : 50,
                                   "time", 1,
                                   "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(missText,
                       iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1f),
                                   "time", 0.1f,
                                   "easetype", iTween.EaseType.linear));
    }


    /// <summary>
    /// Critical hits use the CritText prefab and pop from scale 1 to 3 in 0.1 seconds, twice the
    /// growth of the Miss text.
    /// </summary>
    public void showCirtText(Vector3 p, int num)
    {
        GameObject critText = Instantiate(Resources.Load(CritTextPath)) as GameObject;
        Vector3 position = Utility.switchWorldPointToScreenPoint(p);
        critText.transform.parent = uiCamera.transform;
        critText.transform.localPosition = position;
        critText.name = CritTextName;
        AttackTextComponent temp = critText.GetComponent<AttackTextComponent>();
        critText.transform.localScale = new Vector3(1f, 1f, 1f);
        temp.init(num);
        iTween.MoveAdd(critText,
                       iTween.Hash("y", 100,
                                   "x", UnityEngine.Random.Range(0, 2) == 0 ? -50 : 50,
                                   "time", 1,
                                   "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(critText,
                       iTween.Hash("scale", new Vector3(3f, 3f, 1f),
                                   "time", 0.1f,
                                   "easetype", iTween.EaseType.linear));
    }


    /// <summary>
    /// Reuses the crit prefab and name. The scale tween targets the scale just set, so the text
    /// stays at size 1 while it drifts, which sets it apart from a crit.
    /// </summary>
    public void showSkillDemageText(Vector3 p, int num)
    {
        GameObject critText = Instantiate(Resources.Load(CritTextPath)) as GameObject;
        Vector3 position = Utility.switchWorldPointToScreenPoint(p);
        critText.transform.parent = uiCamera.transform;
        critText.transform.localPosition = position;
        critText.name = CritTextName;
        AttackTextComponent temp = critText.GetComponent<AttackTextComponent>();
        critText.transform.localScale = new Vector3(1f, 1f, 1f);
        temp.init(num);
        iTween.MoveAdd(critText,
                       iTween.Hash("y", 100,
                                   "x", UnityEngine.Random.Range(0, 2) == 0 ? -50 : 50,
                                   "time", 1,
                                   "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(critText,
                       iTween.Hash("scale", new Vector3(1f, 1f, 1f),
                                   "time", 0.1f,
                                   "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Heal text: the number gets a leading plus, so 25 shows as +25, and it pops to scale 2.
    /// </summary>
    public void showAddBloodText( Vector3 p , int num)
    {
        GameObject addBloodText = Instantiate(Resources.Load(AddBloodTextPath)) as GameObject;
        Vector3 position = Utility.switchWorldPointToScreenPoint(p);
        addBloodText.transform.parent = uiCamera.transform;
        addBloodText.transform.localPosition = position;
        addBloodText.name = AddBloodTextName;
        AttackTextComponent temp = addBloodText.GetComponent<AttackTextComponent>();
        addBloodText.transform.localScale = new Vector3(1f, 1f, 1f);
        temp.init("+" + num);
        iTween.MoveAdd(addBloodText,
                       iTween.Hash("y", 100,
                                   "x", UnityEngine.Random.Range(0, 2) == 0 ? -50 : 50,
                                   "time", 1,
                                   "easetype", iTween.EaseType.easeInOutSine));

        iTween.ScaleTo(addBloodText,
                       iTween.Hash("scale", new Vector3(2f, 2f, 1f),
                                   "time", 0.1f,
                                   "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Parented to the caller's transform, not the UI camera, with p as its local position; nothing
    /// here removes it or tweens it.
    /// </summary>
    public void showUIClickEffect(Transform parent , Vector3 p)
    {
        GameObject clickText = Instantiate(Resources.Load(UIClickPath)) as GameObject;
        // p is a copy because Vector3 is a struct, so forcing z to -1 leaves the caller's vector
        // unchanged.
        p.z = -1;
        clickText.transform.parent = parent;
        clickText.transform.localPosition = p;
        clickText.name = UIClickName;
    }

    public void showUIHeroUpgradeEffect(Vector3 posOnScreen)
    {
    }
    
    /// <summary>
    /// Plays AudioManager.UIUpgrage through the AudioManager accessor and grows the effect to scale
    /// 2 over 0.3 seconds.
    /// </summary>
    public void showSkillUpgradeEffect(Transform parent, Vector3 p)
    {
        GameObject effect = Instantiate(Resources.Load(SkillUpgradeEffectPath)) as GameObject;
        
        // Forces the effect to local z -0.2 relative to the given parent, whatever z the caller
        // passed.
        p.z = -0.2f;
        effect.transform.parent = parent;
        effect.transform.localPosition = p;
        effect.name = SkillUpgradeEffectName;

        AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUpgrage);
        iTween.ScaleTo(effect,
                       iTween.Hash("scale", new Vector3(2f, 2f, 1f),
                                   "time", 0.3f,
                                   "easetype", iTween.EaseType.linear));
        // The destroy delay matches the tween time, so the effect disappears just as it reaches
        // full size; changing one time without the other cuts the tween short or leaves the effect
        // at full size.
        Destroy(effect, .3f);
    }
    #endregion

    #region Buffer
    /// <summary>
    /// Single-instance buffer panel with the usual guard, create and unload steps.
    /// </summary>
    public void showBufferView()
    {
        if (GameObject.Find(BufferViewName) != null)
        {
            return;
        }

        GameObject bufferViewPrefab = Resources.Load(BufferViewPath) as GameObject;
        if (bufferViewPrefab != null)
        {
            GameObject bufferView = Instantiate(bufferViewPrefab) as GameObject;
            bufferView.name = BufferViewName;
            bufferView.transform.parent = uiCamera.transform;
            bufferView.transform.localPosition = bufferView.transform.position;
        }
        else
        {
            Debug.LogError(BufferViewPath + " not found!");
        }
        
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Removes the one active BufferView, if there is one.
    /// </summary>
    public void hideBufferView()
    {
        GameObject bufferView = GameObject.Find(BufferViewName);
        if (bufferView != null)
        {
            Destroy(bufferView);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Map start view
    /// <summary>
    /// Single-instance panel loaded from the Map folder; a second call while it is open does
    /// nothing.
    /// </summary>
    public void showMapStartView()
    {
        if (GameObject.Find(MapStartViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(MapStartViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = MapStartViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(MapStartViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideMapStartView()
    {
        GameObject view = GameObject.Find(MapStartViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Guide view
    /// <summary>
    /// Single-instance guide panel; a repeated call doesn't restart or recreate it.
    /// </summary>
    public void showGuideView()
    {
        if (GameObject.Find(GuideViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(GuideViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = GuideViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(GuideViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideGuideView()
    {
        GameObject view = GameObject.Find(GuideViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region Story view
    /// <summary>
    /// Single-instance story panel, created only when none with StoryViewName is active.
    /// </summary>
    public void showStoryView()
    {
        if (GameObject.Find(StoryViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(StoryViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = StoryViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(StoryViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideStoryView()
    {
        GameObject view = GameObject.Find(StoryViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Before view
    /// <summary>
    /// Single-instance panel that shares the Story folder but has its own name, so it can be open
    /// alongside the story view.
    /// </summary>
    public void showBeforeView()
    {
        if (GameObject.Find(BeforeViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(BeforeViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = BeforeViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(BeforeViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideBeforeView()
    {
        GameObject view = GameObject.Find(BeforeViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region Daily Bonus
    /// <summary>
    /// id and num go to DailyBonusComponent.init only when a new view is created. While one is
    /// open, a second call is ignored even if it carries other values.
    /// </summary>
    public void showBonusView(string id, int num)
    {
        if (GameObject.Find(BonusViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(BonusViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = BonusViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
            DailyBonusComponent bonus = view.GetComponent<DailyBonusComponent>();
            bonus.init(id, num);
        }
        else
        {
            Debug.LogError(BonusViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideBonusView()
    {
        GameObject view = GameObject.Find(BonusViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region Ads View
    /// <summary>
    /// The data object reaches BigAdsViewComponent.init only on creation; while a BigAdsView is
    /// open, new data is dropped.
    /// </summary>
    public void showBigAdsView(AdsData data)
    {
        if (GameObject.Find(BigAdsViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(BigAdsViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = BigAdsViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
            BigAdsViewComponent bac = view.GetComponent<BigAdsViewComponent>();
            bac.init(data);
        }
        else
        {
            Debug.LogError(BigAdsViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideBigAdsView()
    {
        GameObject view = GameObject.Find(BigAdsViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }



    /// <summary>
    /// Single-instance list panel that receives no data from this method.
    /// </summary>
    public void showListAdsView()
    {
        if (GameObject.Find(ListAdsViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(ListAdsViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = ListAdsViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(ListAdsViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideListAdsView()
    {
        GameObject view = GameObject.Find(ListAdsViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    #region Asset download view
    /// <summary>
    /// No open-view check, so each call adds another view named DownloadView. The arguments go to
    /// AssetDownloadComponent.init in a different order from this signature: callback, method,
    /// cancel method, then title key, parameters and targets.
    /// </summary>
    public void showAssetDownView(string titlekey, string[] parameters, MonoBehaviour callBack, string methond , string cancelMethod , List<string> targets)
    {
        GameObject template = Resources.Load(AssetDownViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = AssetDownViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;

            AssetDownloadComponent adc = view.GetComponent<AssetDownloadComponent>();
            adc.init(callBack ,methond, cancelMethod, titlekey , parameters , targets);
        }
        else
        {
            Debug.LogError(AssetDownViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Looks up the shared DownloadView name, so it can remove the loading view instead when that
    /// one is open.
    /// </summary>
    public void hideAssetDownView()
    {
        GameObject view = GameObject.Find(AssetDownViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region About view
    /// <summary>
    /// No open-view check, so each call stacks another AboutView and hideAboutView removes one per
    /// call.
    /// </summary>
    public void showAboutView()
    {
        GameObject template = Resources.Load(AboutViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = AboutViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(AboutViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideAboutView()
    {
        GameObject view = GameObject.Find(AboutViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region Rewards view
    /// <summary>
    /// Like the about view, repeated calls create several RewardsView objects with one name.
    /// </summary>
    public void showRewardsView()
    {
        GameObject template = Resources.Load(RewardsViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = RewardsViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(RewardsViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideRewardsView()
    {
        GameObject view = GameObject.Find(RewardsViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region gift pack
    /// <summary>
    /// No guard against an open gift pack view; each call builds a new one.
    /// </summary>
    public void showGiftPacksView()
    {
        GameObject template = Resources.Load(GiftPackViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = GiftPackViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
        }
        else
        {
            Debug.LogError(GiftPackViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideGiftPacksView()
    {
        GameObject view = GameObject.Find(GiftPackViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Assist
    /// <summary>
    /// Single instance. Unlike the other panels it sets no local position, so after parenting the
    /// view keeps the world position Instantiate gave it; showDragAssist then receives the two
    /// transforms and the count.
    /// </summary>
    public void showAssistView(Transform fromTs, Transform endTs, int count)
    {
        if (GameObject.Find(AssistViewName) != null)
        {
            return;
        }

        GameObject template = Resources.Load(AssistViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = AssistViewName;
            view.transform.parent = uiCamera.transform;
            AssistComponent ac = view.GetComponent<AssistComponent>();
            ac.showDragAssist(fromTs, endTs, count);
        }
        else
        {
            Debug.LogError(AssistViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    public void hideAssistView()
    {
        GameObject AssistView = GameObject.Find(AssistViewName);
        if (AssistView != null)
        {
            Destroy(AssistView);
        }
        Resources.UnloadUnusedAssets();
    }
    #endregion
    
    #region extra shop 
    /// <summary>
    /// No open-view check, so each call builds another shop view; type and count go to
    /// ExtraShopViewComponent.init on the new root.
    /// </summary>
    public void showExtraShopView(PriceComponent.TYPE type, int count)
    {
        GameObject template = Resources.Load(ExtraShopViewPath) as GameObject;
        if (template != null)
        {
            GameObject view = Instantiate(template) as GameObject;
            view.name = ExtraShopViewName;
            view.transform.parent = uiCamera.transform;
            view.transform.localPosition = view.transform.position;
            ExtraShopViewComponent esvc = view.GetComponent<ExtraShopViewComponent>();
            esvc.init(type, count);
        }
        else
        {
            Debug.LogError(ExtraShopViewPath + " not found!");
        }

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Removes one ExtraShopView per call, so stacked views need one call each.
    /// </summary>
    public void hideExtraShopView()
    {
        GameObject view = GameObject.Find(ExtraShopViewName);
        if (view != null)
        {
            Destroy(view);
        }
        Resources.UnloadUnusedAssets();
    }


    #endregion


}
