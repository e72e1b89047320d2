/*
 * Runs one battle scene from loading to result. Awake and Start check that a map was chosen, then
 * init reports the battle start to the game API, preloads every asset bundle the map, hero gear,
 * doors, base and drops need, builds the map, triggers, doors and defense buildings, and spawns
 * the waves that wait for nothing. While the state is PLAYING, Update advances the battle clock,
 * asks getNextWave once a second which wave to spawn, and checks the map's pass condition every
 * frame. Waves are tracked by a WaveProgress list parallel to the map's wave list, whose state
 * moves from waiting (0) to spawned (1) to cleared (2). Victory leads to an after-battle talk view
 * or straight to sending time and lost blood to the server; hero death, base loss or timeout end
 * in result or game-over menus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SceneManager : MonoBehaviour
{

	#region Instance Varibles

	//目标模型
	public GameObject EnemyObject;
	/// <summary>
	/// Template instantiated by loadHero for the local hero; EnemyObject above is the template
	/// cloned for each enemy, with the enemy's model bundle attached under it as a child named
	/// body.
	/// </summary>
	public GameObject HeroObject;
	
	public GameObject BossObject;
	
	//新手引导地图
	public bool isGuide;
	
	//引导任务标记（敌人死亡标记）
	public GameObject guideMarkObj;

	//天神模式
	public bool isGod;

	//保存BattleResult
	public BattleResult battleResult;

	//英雄基础点
	private Transform heroPointsTransform;

	//地图通过条件
	private PASSCOND passCondition;
	/// <summary>
	/// Time limit in seconds taken from the map's m_passtime; a value below 0.01 means no limit,
	/// and then passConditionCountTime stays 0 because checkMapProgress only advances it in the
	/// timed branch.
	/// </summary>
	private float passConditionTime;
	private float passConditionCountTime;

	/// <summary>
	/// Set by loadHero to the freshly spawned hero each time the hero is created, including after
	/// resurrect.
	/// </summary>
	[NonSerialized]
	public Transform localHero;
	/// <summary>
	/// Pre-incremented for each spawned enemy, so names run Enemy1, Enemy2, ... across all waves
	/// and post soldiers of the battle.
	/// </summary>
	private int enemyIndex;
	/// <summary>
	/// Stored by heroDied; resurrect moves the hero spawn point here so the new hero appears where
	/// the old one fell.
	/// </summary>
	private Vector3 heroDiePostion;
	/// <summary>
	/// Number of spawned soldiers tagged with MapPassTargetComponent by addPassKey;
	/// checkMapProgress subtracts the tags still alive to get the kill count.
	/// </summary>
	private int targetCount;

	private GameObject SoldiersObj;
	private GameObject EnemiesObj;

	/// <summary>
	/// Seconds of PLAYING time since the scene started; wave countdowns compare against it and
	/// commitBattleResult sends it rounded up.
	/// </summary>
	private float battlePeriod;
	private int deadCount;
	/// <summary>
	/// Running total from addLostBlood, sent unchanged to the server with the battle result.
	/// </summary>
	private int lostblood;

	private SimpleRTSComponent rtsComponent;


	/// <summary>
	/// One entry per map wave, in the same order as Constrant.CurrentMap.waves, so TriggerOn can
	/// pair entry i with waves[i].
	/// </summary>
	private List<WaveProgress> progresses = new List<WaveProgress>();

	/// <summary>
	/// Update only advances the clock, waves and pass checks while this is PLAYING; PREPARE covers
	/// loading and hero spawning, OVER and VICTORY end the battle.
	/// </summary>
	[NonSerialized]
	public GameState state = GameState.PLAYING;
	/// <summary>
	/// Seconds since getNextWave was last consulted; Update resets it after each check, so the scan
	/// runs about once per second.
	/// </summary>
	float loadTime;

	#endregion

	#region property

	private GameObject mapObj;
	/// <summary>
	/// The single scene instance, assigned in Awake and returned by getSceneManager; other scripts
	/// reach the battle through it.
	/// </summary>
	private static SceneManager manager;


	/// <summary>
	/// Battle phases stored in state; PAUSE is set by pause, DIE by heriDieing, OVER by hero death,
	/// base loss or timeout, VICTORY by checkMapProgress.
	/// </summary>
	public enum GameState
	{
		PREPARE,
		PLAYING,
		PAUSE,
		OVER,
		VICTORY,
		DIE
	}

	/// <summary>
	/// Map pass rule: id is compared with Constrant.PassCond_KILLALL or PassCond_KILLNUM, cond1 is
	/// the key soldiers must carry to count as targets, and cond2 is how many of them must die.
	/// </summary>
	private struct PASSCOND
	{
		public string id;
		public string cond1;
		public int cond2;
	}

	public float getBattlePeriod ()
	{
		return battlePeriod;
	}

	public float getPassConditionCountTime ()
	{
		return passConditionCountTime;
	}
	
	public void addLostBlood (int lost)
	{
		lostblood += lost;
	}
	
	public int getLostBlood ()
	{
		return lostblood;
	}

	/// <summary>
	/// Returns the instance registered in Awake; before any SceneManager has awoken it is null.
	/// </summary>
	public static SceneManager getSceneManager ()
	{
		return manager;
	}

	public GameState getGameState ()
	{
		return state;
	}

	public int getHeroDeadCount ()
	{
		return deadCount;
	}

	#endregion

	#region mono method

	/// <summary>
	/// Registers the singleton first so it exists even when the scene is left at once; with no map
	/// and no daily task there is nothing to fight, so the menu scene is loaded and the rest is
	/// skipped.
	/// </summary>
	void Awake ()
	{
		manager = this;
		isGuide = false;
		
		if (Constrant.CurrentMap == null && !Constrant.isDailyTask) {
			Application.LoadLevel (Constrant.MenuSceneName);
			Resources.UnloadUnusedAssets ();
			return;
		}

		AudioManager.getAudioManager ().playPlayingSceneBgMusic ();

		
	}
	/// <summary>
	/// Set to true only by checkMapProgress when the pass condition is met.
	/// </summary>
	public bool isVictory;
	// Use this for initialization
	void Start ()
	{
		
		// Same guard as Awake: the menu scene is already being loaded, so the battle must not
		// start.
		if (Constrant.CurrentMap == null && !Constrant.isDailyTask) {
			return;
		}
		
		// A hero with no star record for the guide map has never finished it, so this battle runs
		// in guide mode, which swaps in fixed gear assets and reveals the guide mark.
		if (!Constrant.currentInfo.hero.map_stars.ContainsKey (Constrant.GUIDMAP)) {
			isGuide = true;
		}
		
		
		// Loading runs as a coroutine so progress values can be shown while bundles load over
		// several frames.
		StartCoroutine (init ());
		
	}

	// Update is called once per frame
	void Update ()
	{

		// Paused, dying or finished battles skip this block, so the clock, wave spawning and pass
		// checks freeze outside PLAYING.
		if (Constrant.CurrentMap != null && state == GameState.PLAYING) {
			
			loadTime += Time.deltaTime;
			battlePeriod += Time.deltaTime;

			// getNextWave is checked about once per second instead of every frame, since it
			// searches the scene for WaveComponent objects.
			if (loadTime > 1) {
	
				//判断是否有下一波怪
				WaveData nextWave = getNextWave ();
	
				// Waves with no predecessor and no trigger were already spawned by init;
				// getNextWave still marks them as started when it reaches them, so they are
				// filtered out here to avoid spawning them twice.
				if (nextWave != null && (nextWave.m_beforewave != 0 || !string.IsNullOrEmpty (nextWave.trigger))) {
					StartCoroutine (loadWave (nextWave));
				}
				loadTime = 0;
			}

			// Runs every frame so the time limit counts down smoothly and victory is noticed at
			// once.
			checkMapProgress ();

		}
	}

	#endregion

	#region UI service
	public void showStoryView ()
	{
		MenuManager.getMenuManager ().showStoryView ();
	}

	public void showGuideView ()
	{
		MenuManager.getMenuManager ().showGuideView ();
	}

	/// <summary>
	/// In guide mode the guide view is shown instead of the buffer view.
	/// </summary>
	public void showBufferView ()
	{
		if(!isGuide){
			MenuManager.getMenuManager ().showBufferView ();
		}else{
			showGuideView();
		}
	}

	/// <summary>
	/// Talks whose time is "0" are shown before the fight, but only if this map's id is not yet in
	/// talkDataBefore; otherwise the hero is spawned straight away.
	/// </summary>
	public void showTalks ()
	{
		List<MapTalkData> talks=new List<MapTalkData>();
		if(Constrant.CurrentMap.talks!=null){
			foreach(MapTalkData data in Constrant.CurrentMap.talks){
				if("0".Equals(data.time)){
					talks.Add(data);
				}
			}
		}
		if(talks.Count>0 && !Constrant.localData.talkDataBefore.Contains(Constrant.CurrentMap.mapid)){
				MenuManager.getMenuManager ().showTalkView (talks);
		}else{
			showHero();
		}
	}
	
	/// <summary>
	/// Used as both confirm and cancel callback when the daily battle start fails: clears daily
	/// mode and returns to the menu scene.
	/// </summary>
	public void netErroCallBack ()
	{
		Constrant.isDailyTask = false;
		Application.LoadLevel (Constrant.MenuSceneName);
		Resources.UnloadUnusedAssets ();
	}

	#endregion

	#region  init  battle
	
	/// <summary>
	/// Loads the whole battle in a fixed order, each step as a nested coroutine, and raises
	/// LoadingProgressValue from 0 to 1.0 as it goes. In daily mode a failed start call shows a
	/// confirm menu and ends loading, so the battle never reaches PLAYING. The map has to exist
	/// before triggers, doors and bases are attached to its children, and progresses has to be
	/// filled before any wave spawns.
	/// </summary>
	private IEnumerator init ()
	{
		state = GameState.PREPARE;
		Constrant.LoadingProgressValue = 0;
		GameAPIComponent apiComponent=new GameAPIComponent();

		if (Constrant.isDailyTask) {
			yield return StartCoroutine (apiComponent.battleDailyStart (Constrant.CurrentMap.mapid, Constrant.dailyDifficultyFactor));
			if (apiComponent.isSuccess) {
					Constrant.dailyTaskFactor=(dailyTaskArgument)apiComponent.result;
			} else {
				MenuManager.getMenuManager().showConfirmMenu(this,"netErroCallBack",this,"netErroCallBack", "network.connect.faild", null);
				yield break;
			}
		} else {
			yield return StartCoroutine (apiComponent.battleStart (Constrant.CurrentMap.mapid));
		}

		// The pass rule is copied from the current map here, before any soldier spawns, because
		// addPassKey reads it to tag targets.
		passCondition.id=Constrant.CurrentMap.passid;
		passCondition.cond1=Constrant.CurrentMap.passvalue1;
		passCondition.cond2=Constrant.CurrentMap.m_passvalue2;
		passConditionTime=Constrant.CurrentMap.m_passtime;
		passConditionCountTime=0;

		// Every bundle is loaded first, since loadMap, initDoors, initDefenseBuilds and addEnemy
		// only look up bundles that are already loaded.
		yield return StartCoroutine (preloadSceneAsset ());

		yield return StartCoroutine (loadMap ());


		Constrant.LoadingProgressValue = 0.8f;

		yield return StartCoroutine (initTriggers ());

		Constrant.LoadingProgressValue = 0.85f;

		yield return StartCoroutine (initDoors ());
		
		Constrant.LoadingProgressValue = 0.9f;

		// Builds one WaveProgress per wave. Its countdown is m_beforewave times the map's
		// m_enemyperiod: with m_beforewave 2 and a period of 30 the wave becomes due at 60 seconds
		// of battlePeriod. A wave with before > 0 also adds its 1-based position to the next list
		// of the wave it follows; that entry must already exist, so before has to name an earlier
		// wave.
		int index = 1;
		foreach (WaveData wave in Constrant.CurrentMap.waves) {
			WaveProgress progress = new WaveProgress ();
			progress.before = wave.m_beforewave;
			progress.index = wave.m_wave;
			progress.countdown = wave.m_beforewave * Constrant.CurrentMap.m_enemyperiod;
			progress.trigger=wave.trigger;
			
			if (progress.before > 0) {
				progresses [progress.before - 1].next.Add (index);
			}
			progresses.Add (progress);

			index++;
		}

		// Defense buildings come after the progress list and before any soldier, so bases exist
		// when the first wave appears.
		yield return StartCoroutine (initDefenseBuilds ());

		//加载新兵
		foreach (WaveData wave in Constrant.CurrentMap.waves) {
			// Only waves with no predecessor and no trigger spawn during loading; timed, chained
			// and triggered waves are left to Update and TriggerOn.
			if (wave.m_beforewave <= 0 && string.IsNullOrEmpty(wave.trigger)) {
				yield return StartCoroutine (loadWave (wave));
			}
		}
		Constrant.LoadingProgressValue = 1.0f;
	}

	/// <summary>
	/// Loads bundles in order: map, every enemy used by the waves, armour, the god-mode asset when
	/// needed, weapon, doors, base and every drop item. A bundle that is still missing after
	/// loading is only logged, so loading goes on and the later lookup of that bundle finds
	/// nothing.
	/// </summary>
	private IEnumerator preloadSceneAsset ()
	{
		AssetsManager assetsManager = AssetsManager.getAssetsManager ();
		
		string assetKey = Constrant.CurrentMap.asset;
		yield return StartCoroutine(assetsManager.loadAsset (assetKey));
		if (assetsManager.getAsset (assetKey) == null) {
			Debug.LogError ("The Asset :" + assetKey + " not found!");
		}

		Constrant.LoadingProgressValue = 0.1f;

		yield return StartCoroutine (loadSoliderResource ());

		Constrant.LoadingProgressValue = 0.2f;

		// The armour bundle comes from the hero's current armour level; levels are 1-based, so
		// level 1 reads entry 0.
		assetKey = Constrant.baseInfo.armors [Constrant.currentInfo.hero.armor_key] [Constrant.currentInfo.hero.getCurrentArmorLevel() - 1].asset;

		//引导新手
		if (getSceneManager ().isGuide) {
			// Guide mode loads this extra bundle and then replaces the armour key, so the
			// level-based armour is not loaded here.
			assetKey = "a100.Asset";
			yield return StartCoroutine (assetsManager.loadAsset (assetKey));
			if (assetsManager.getAsset (assetKey) == null) {
				Debug.LogError ("The Asset :" + assetKey + " not found!");
			}

			assetKey = "a09.Asset";
		}
		yield return StartCoroutine (assetsManager.loadAsset (assetKey));
		if (assetsManager.getAsset (assetKey) == null) {
			Debug.LogError ("The Asset :" + assetKey + " not found!");
		}

		// Only the first three skill slots are checked; the hero's skills list must hold at least
		// three entries.
		if(Constrant.SkillGodMode.Equals(Constrant.currentInfo.hero.skills[0])||
		   Constrant.SkillGodMode.Equals(Constrant.currentInfo.hero.skills[1])||
		   Constrant.SkillGodMode.Equals(Constrant.currentInfo.hero.skills[2])){
			assetKey = "a100.Asset";
			yield return StartCoroutine (assetsManager.loadAsset (assetKey));
			if (assetsManager.getAsset (assetKey) == null) {
				Debug.LogError ("The Asset :" + assetKey + " not found!");
			}
		}
		Constrant.LoadingProgressValue = 0.3f;

		// Weapon bundle from the hero's current weapon level, again 1-based; guide mode overrides
		// it with a fixed key.
		assetKey = Constrant.baseInfo.weapons [Constrant.currentInfo.hero.weapon_key] [Constrant.currentInfo.hero.getCurrentWeaponLevel() - 1].asset;
		
		if (getSceneManager ().isGuide) {
			assetKey = "w09.Asset";
		}

		yield return StartCoroutine (assetsManager.loadAsset (assetKey));
		if (assetsManager.getAsset (assetKey) == null) {
			Debug.LogError ("The Asset :" + assetKey + " not found!");
		}

		Constrant.LoadingProgressValue = 0.4f;

		// Door bundles are loaded here so initDoors can instantiate them without waiting.
		if (Constrant.CurrentMap.doors != null) {
			foreach (DoorInfo doorinfo in Constrant.CurrentMap.doors) {
				assetKey = doorinfo.asset;
				yield return StartCoroutine (assetsManager.loadAsset (assetKey));
				if (assetsManager.getAsset (assetKey) == null) {
					Debug.LogError ("The Asset :" + assetKey + " not found!");
				}
			}
		}
		Constrant.LoadingProgressValue = 0.5f;

		if (!string.IsNullOrEmpty (Constrant.CurrentMap.base_asset)) {
			assetKey = Constrant.CurrentMap.base_asset;
			yield return StartCoroutine (assetsManager.loadAsset (assetKey));
			if (assetsManager.getAsset (assetKey) == null) {
				Debug.LogError ("The Asset :" + assetKey + " not found!");
			}
		}
		Constrant.LoadingProgressValue = 0.6f;

		// Every drop item in the base data is loaded, not just the drops of this map; entries with
		// no asset are skipped.
		foreach (DropItemData drop in Constrant.baseInfo.drops) {
			if (!string.IsNullOrEmpty (drop.asset)) {
				assetKey = drop.asset;
				yield return StartCoroutine (assetsManager.loadAsset (assetKey));
				if (assetsManager.getAsset (assetKey) == null) {
					Debug.LogError ("The Asset :" + assetKey + " not found!");
				}
			}
		}
		Constrant.LoadingProgressValue = 0.7f;
	}

	/// <summary>
	/// Preloads the bundle of each enemy type named in the four compose strings of every wave. A
	/// compose string lists entries split by '&amp;', each written as id|count|level, so
	/// "A|3|2&amp;B|1|1" loads id A at level 2 and id B at level 1. Each entry needs at least three
	/// '|'-separated parts and a numeric level, or parsing throws. The count is read but not needed
	/// for preloading.
	/// </summary>
	public IEnumerator loadSoliderResource ()
	{
		if (Constrant.CurrentMap.waves == null) {
			Debug.LogError ("The map " + Constrant.CurrentMap.mapid + "'s waves is null");
			yield break;
		}
		foreach (WaveData nextWave in Constrant.CurrentMap.waves) {
			if (!string.IsNullOrEmpty (nextWave.compose1)) {
				string[] enemiesStrs = nextWave.compose1.Split ('&');
				string[] enemyName = new string[enemiesStrs.Length];
				string[] enemyNum = new string[enemiesStrs.Length];
				string[] enemyLevel = new string[enemiesStrs.Length];
				
				for (int i = 0; i < enemiesStrs.Length; i++) {
					string enemyStr = enemiesStrs [i];
					string[] enemyInfo = enemyStr.Split ('|');
					enemyName [i] = enemyInfo [0];
					enemyNum [i] = enemyInfo [1];
					enemyLevel [i] = enemyInfo [2];
				}
				
				if (enemyName.Length == enemyLevel.Length && enemyName.Length == enemyNum.Length) {
					for (int i = 0; i < enemyName.Length; i++) {
						// The same id may appear in several waves; it is requested once per
						// appearance.
						yield return StartCoroutine (DownloadSoliderResoure (enemyName [i], int.Parse (enemyLevel [i])));
					}
				}
			}

			if (!string.IsNullOrEmpty (nextWave.compose2)) {
				string[] enemiesStrs = nextWave.compose2.Split ('&');
				string[] enemyName = new string[enemiesStrs.Length];
				string[] enemyNum = new string[enemiesStrs.Length];
				string[] enemyLevel = new string[enemiesStrs.Length];
				
				for (int i = 0; i < enemiesStrs.Length; i++) {
					string enemyStr = enemiesStrs [i];
					string[] enemyInfo = enemyStr.Split ('|');
					enemyName [i] = enemyInfo [0];
					enemyNum [i] = enemyInfo [1];
					enemyLevel [i] = enemyInfo [2];
				}
				
				if (enemyName.Length == enemyLevel.Length && enemyName.Length == enemyNum.Length) {
					for (int i = 0; i < enemyName.Length; i++) {
						yield return StartCoroutine (DownloadSoliderResoure (enemyName [i], int.Parse (enemyLevel [i])));
					}
				}
			}
			if (!string.IsNullOrEmpty (nextWave.compose3)) {
				string[] enemiesStrs = nextWave.compose3.Split ('&');
				string[] enemyName = new string[enemiesStrs.Length];
				string[] enemyNum = new string[enemiesStrs.Length];
				string[] enemyLevel = new string[enemiesStrs.Length];
				
				for (int i = 0; i < enemiesStrs.Length; i++) {
					string enemyStr = enemiesStrs [i];
					string[] enemyInfo = enemyStr.Split ('|');
					enemyName [i] = enemyInfo [0];
					enemyNum [i] = enemyInfo [1];
					enemyLevel [i] = enemyInfo [2];
				}
				
				if (enemyName.Length == enemyLevel.Length && enemyName.Length == enemyNum.Length) {
					for (int i = 0; i < enemyName.Length; i++) {
						yield return StartCoroutine (DownloadSoliderResoure (enemyName [i], int.Parse (enemyLevel [i])));
					}
				}
			}
			if (!string.IsNullOrEmpty (nextWave.compose4)) {
				string[] enemiesStrs = nextWave.compose4.Split ('&');
				string[] enemyName = new string[enemiesStrs.Length];
				string[] enemyNum = new string[enemiesStrs.Length];
				string[] enemyLevel = new string[enemiesStrs.Length];
				
				for (int i = 0; i < enemiesStrs.Length; i++) {
					string enemyStr = enemiesStrs [i];
					string[] enemyInfo = enemyStr.Split ('|');
					enemyName [i] = enemyInfo [0];
					enemyNum [i] = enemyInfo [1];
					enemyLevel [i] = enemyInfo [2];
				}
				
				if (enemyName.Length == enemyLevel.Length && enemyName.Length == enemyNum.Length) {
					for (int i = 0; i < enemyName.Length; i++) {
						yield return StartCoroutine (DownloadSoliderResoure (enemyName [i], int.Parse (enemyLevel [i])));
					}
				}
			}
		}
	}

	/// <summary>
	/// Looks up the enemy's data in the daily table in daily mode and in the base table otherwise,
	/// checks that the 1-based level exists, then loads that level's bundle. An unknown id or a
	/// level outside 1..length is logged and ends the coroutine without loading anything.
	/// </summary>
	public IEnumerator DownloadSoliderResoure (string id, int level)
	{
		EnemyData[] datas = null;

		//如果是活动关卡，
		if (Constrant.isDailyTask) {
			if (!Constrant.dailyTaskData.enemies.ContainsKey (id)) {
				Debug.LogError ("The daily enemy with id:" + id + " not found!");
				yield break;
			}
			datas = Constrant.dailyTaskData.enemies [id];
			if (datas == null || level <= 0 || level > datas.Length) {
				Debug.LogError ("The  daily enemy with id:" + id + " not doesn't has the level:" + level);
				yield break;
			}
		} else {
			if (!Constrant.baseInfo.enemies.ContainsKey (id)) {
				Debug.LogError ("The enemy with id:" + id + " not found!");
				yield break;
			}
			datas = Constrant.baseInfo.enemies [id];
			if (datas == null || level <= 0 || level > datas.Length) {
				Debug.LogError ("The enemy with id:" + id + " not doesn't has the level:" + level);
				yield break;
			}
		}

		// Levels are 1-based: level 3 reads datas[2].
		EnemyData data = datas [level - 1];

		yield return StartCoroutine (AssetsManager.getAssetsManager ().loadAsset (data.asset));
		if (AssetsManager.getAssetsManager ().getAsset (data.asset) == null) {
			Debug.LogError ("The Asset :" + data.asset + " not found");
		}
		//加载后续兵种
		if (Constrant.baseInfo.enemies.ContainsKey (data.postsolider)) {
			// A post soldier is always looked up in the base table, even in daily mode, and its
			// e_postlevel must lie inside that enemy's level array.
			EnemyData enemyData = Constrant.baseInfo.enemies [data.postsolider] [data.e_postlevel - 1];
			yield return StartCoroutine (AssetsManager.getAssetsManager ().loadAsset (enemyData.asset));
			if (AssetsManager.getAssetsManager ().getAsset (enemyData.asset) == null) {
				Debug.LogError ("The Asset :" + enemyData.asset + " not found");
			}
		}
		
	}

	/// <summary>
	/// Instantiates the map bundle at the world origin, prepares its terrain, lightmap, guide mark
	/// and hero spawn point, and points the camera at that spawn point. If the bundle did not load,
	/// only an error is logged and mapObj stays unset.
	/// </summary>
	public IEnumerator loadMap ()
	{
		// Waits one frame before touching the loaded bundle.
		yield return 1;
		AssetBundle assetBundle = AssetsManager.getAssetsManager ().getAsset (Constrant.CurrentMap.asset);

		if (assetBundle != null && assetBundle.mainAsset != null) {

			mapObj = Instantiate (assetBundle.mainAsset) as GameObject;
			mapObj.transform.position = Vector3.zero;
			mapObj.transform.localRotation = Quaternion.identity;
			mapObj.name = "Map";

			// The T4M terrain gets its mobile shader, and its mesh collider, if any, is disabled.
			T4MObjSC sc = mapObj.GetComponentInChildren<T4MObjSC> ();
			if (sc != null) {
				sc.transform.GetComponent<MeshRenderer> ().sharedMaterial.shader = Shader.Find ("T4MShaders/ShaderModel2/MobileLM/T4M 3 Textures for Mobile");

				MeshCollider collider = sc.transform.GetComponent<MeshCollider> ();
				if (collider != null) {
					collider.enabled = false;
				}
			} else {
				Debug.LogError ("T4MObjSC is null");
			}
			
			// Each renderer whose shader is named Custom/Texture gets the shader Shader.Find
			// returns for that name.
			MeshRenderer[] renderers = mapObj.GetComponentsInChildren<MeshRenderer> ();
			foreach (MeshRenderer renderer in renderers) {
				if (renderer.sharedMaterial != null && renderer.sharedMaterial.shader.name.Equals ("Custom/Texture")) {
					renderer.sharedMaterial.shader = Shader.Find ("Custom/Texture");
				}
			}

			MapBaseComponent mapComponent = mapObj.GetComponent<MapBaseComponent> ();
	
				// The map's lightmap becomes the only lightmap slot, used as the far map in
				// NonDirectional mode.
				Texture2D scene2D = mapComponent.lightMap;

				if (scene2D != null) {
					LightmapData sceneData = new LightmapData ();
					sceneData.lightmapFar = scene2D;
		
					LightmapData[] lmDataSet = new LightmapData[1];
					lmDataSet [0] = sceneData;

					LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
					LightmapSettings.lightmaps = lmDataSet;
				} else {
					Debug.LogError ("No lightmap found!");
				}

			//新手引导
			if (isGuide) {
				// The guide map must have a child named Mark; it stays hidden until getNextWave
				// sees guide wave 3 cleared.
				guideMarkObj = mapObj.transform.FindChild ("Mark").gameObject;
				guideMarkObj.SetActive (false);
			}

			// The hero spawn point is a child of the map named by the map data; loadHero,
			// resurrect and the camera all read it.
			heroPointsTransform = mapObj.transform.FindChild (Constrant.CurrentMap.heropoint);
			if (heroPointsTransform == null) {
				Debug.LogError ("Hero Point :'" + Constrant.CurrentMap.heropoint + "' not found!");
			}

			// The scene must contain a HeroCameraComponent.
			HeroCameraComponent cameraComponent = FindObjectOfType (typeof(HeroCameraComponent)) as HeroCameraComponent;
			cameraComponent.init (heroPointsTransform.position);

		} else {
			Debug.LogError ("The Map :" + Constrant.CurrentMap.asset + " load faild!");
		}

	}

	/// <summary>
	/// Adds an EnemyTriggerComponent to each map child named by a trigger entry and hands it the
	/// entry; entries with an empty name are skipped, and names not found are logged.
	/// </summary>
	private IEnumerator initTriggers ()
	{
		
		yield return 1;
		if (Constrant.CurrentMap.triggers != null) {
			foreach (TriggerInfo triggerinfo in Constrant.CurrentMap.triggers) {
				
				if(!string.IsNullOrEmpty(triggerinfo.name)){
					Transform ts = mapObj.transform.FindChild (triggerinfo.name);
					if (ts != null) {
						EnemyTriggerComponent trigger = ts.gameObject.AddComponent<EnemyTriggerComponent> ();
						trigger.init (triggerinfo);
					} else {
						Debug.LogError ("The Trigger :" + triggerinfo.name + " not found!");
					}
				}
			}
		}
	}

	/// <summary>
	/// base_name holds spawn point names split by '|', and one instance of the base bundle is
	/// placed under each. Every instance gets a kinematic body with no gravity, so it stays where
	/// it was placed, and a BuildComponent whose maximum blood comes from the map.
	/// </summary>
	private IEnumerator initDefenseBuilds ()
	{
		yield return 1;
		if (!string.IsNullOrEmpty (Constrant.CurrentMap.base_name)) {
			string[] baseNames = Constrant.CurrentMap.base_name.Split ('|');
			foreach (string basename in baseNames) {
				Transform basePoint = mapObj.transform.FindChild (basename);
				if (basePoint != null) {
					AssetBundle assetBundle = AssetsManager.getAssetsManager ().getAsset (Constrant.CurrentMap.base_asset);
					//instantiate
					if (assetBundle != null && assetBundle.mainAsset != null) {
						GameObject baseObj = Instantiate (assetBundle.mainAsset) as GameObject;
						if (baseObj != null) {
							//如果是规定了旗子的父节点
							baseObj.transform.parent = basePoint.transform;
							baseObj.transform.localPosition = Vector3.zero;
							baseObj.transform.localRotation = Quaternion.identity;
							baseObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

							// A kinematic, gravity-free body stays fixed at its point instead of
							// falling or being pushed by soldiers.
							Rigidbody body = baseObj.GetComponent<Rigidbody> ();
							if (body != null) {
								body.useGravity = false;
								body.isKinematic = true;
							}

							//约定有节点的话，都为本方
							if (Constrant.EnemyCamp == SimpleRTS.Camp.CampA) {
								// Bases belong to the player, so they take the build layer of the
								// camp that is not the enemy's.
								baseObj.layer = Constrant.CampBBuildLayer;
							} else {
								baseObj.layer = Constrant.CampABuildLayer;
							}

							baseObj.name = "body";

							// b_attackcount is set to 100 twice; only b_maxblood depends on the
							// map.
							BuildInfo buildinfo = new BuildInfo ();
							buildinfo.b_attackcount = 100;
							buildinfo.b_maxblood = Constrant.CurrentMap.m_base_blood;
							buildinfo.b_attackcount = 100;

							BuildComponent buildcomponent = baseObj.AddComponent<BuildComponent> ();
							if (buildcomponent != null) {
								buildcomponent.init (buildinfo, Constrant.LocalCamp);
							}
						} 
					}

				} else {
					Debug.LogError ("No base point :" + Constrant.CurrentMap.base_name + " in map!");
				}
			}
		}
	}

	/// <summary>
	/// Puts each door's model under the map child of the same name, on the land layer.
	/// </summary>
	private IEnumerator initDoors ()
	{
		yield return 1;
		if (Constrant.CurrentMap.doors != null) {
			foreach (DoorInfo doorinfo in Constrant.CurrentMap.doors) {
				if (doorinfo != null && mapObj.transform.FindChild (doorinfo.name) != null) {
					Transform doorPoint = mapObj.transform.FindChild (doorinfo.name);

					AssetBundle assetBundle = AssetsManager.getAssetsManager ().getAsset (doorinfo.asset);
					//instantiate
					if (assetBundle != null && assetBundle.mainAsset != null) {
						GameObject doorObj = Instantiate (assetBundle.mainAsset) as GameObject;
						doorObj.transform.parent = doorPoint;
						doorObj.transform.localPosition = Vector3.zero;
						doorObj.transform.localRotation = Quaternion.identity;
						doorObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						doorObj.layer = Constrant.LandLayer;
						doorObj.name = "child";

						//init

						if (Constrant.TRUE.Equals (doorinfo.init)) {
							// A door whose init equals Constrant.TRUE starts hidden, which opens
							// the way; any other value leaves the door active. TriggerOn toggles
							// doors later.
							doorPoint.gameObject.SetActive (false);
						} else {
							doorPoint.gameObject.SetActive (true);
						}
						


					} else {
						Debug.LogError ("The door resource :" + doorinfo.asset + " not found!");
					}
				}
			}
		}

		
	}

	#endregion

	#region manager soliders

	/// <summary>
	/// Spawns one enemy of the given id and 1-based level at the named map child, tags it with the
	/// wave index, attaches its model, gives it its AI component and registers it as a pass target
	/// if its key matches. A missing spawn point, id, level or bundle is logged and ends the
	/// coroutine without spawning.
	/// </summary>
	private IEnumerator addEnemy (int index, string bornpoint, string id, int level)
	{
	
		Transform triggerTransform = mapObj.transform.FindChild (bornpoint);
		if (triggerTransform == null) {
			Debug.LogError ("The bornpoint:" + bornpoint + " for enemy:" + id + " not found!");
			yield break;
		}

		EnemyData[] datas = null;

		//如果是活动关卡，
		if (Constrant.isDailyTask) {
			if (!Constrant.dailyTaskData.enemies.ContainsKey (id)) {
				Debug.LogError ("The enemy with id:" + id + " not found!");
				yield break;
			}
			datas = Constrant.dailyTaskData.enemies [id];
			if (datas == null || level <= 0 || level > datas.Length) {
				Debug.LogError ("The enemy with id:" + id + " not doesn't has the level:" + level);
				yield break;
			}
		} else {
			if (!Constrant.baseInfo.enemies.ContainsKey (id)) {
				Debug.LogError ("The enemy with id:" + id + " not found!");
				yield break;
			}
			datas = Constrant.baseInfo.enemies [id];
			if (datas == null || level <= 0 || level > datas.Length) {
				Debug.LogError ("The enemy with id:" + id + " not doesn't has the level:" + level);
				yield break;
			}
		}

		EnemyData data = datas [level - 1];

		AssetBundle assetBundle = AssetsManager.getAssetsManager ().getAsset (data.asset);

		if (assetBundle != null && assetBundle.mainAsset != null) {
			//加载
			GameObject soldier = Instantiate (EnemyObject) as GameObject;
			soldier.SetActive (true);

			// With int arguments Random.Range excludes the maximum, so each offset is -1 or 0,
			// spreading enemies over a small square at the spawn point.
			soldier.transform.position = triggerTransform.position + new Vector3 (Random.Range (-1, 1), 0, Random.Range (-1, 1));
			soldier.name = "Enemy" + ++enemyIndex;
			soldier.layer = Utility.getSoldierLayer (Constrant.EnemyCamp);

			WaveComponent waveComponent = soldier.AddComponent<WaveComponent> ();
			waveComponent.index = index;

			// The enemy's model is a child named body; the EnemyObject clone carries the wave tag,
			// layer and AI.
			GameObject body = Instantiate (assetBundle.mainAsset) as GameObject;

			body.transform.parent = soldier.transform;
			body.transform.localPosition = Vector3.zero;
			body.transform.localRotation = Quaternion.identity;
			body.name = "body";

			if (body.animation != null) {
				body.animation.playAutomatically = false;
			}

			body.SetActive (true);

			SkinnedMeshRenderer[] renders = body.GetComponentsInChildren<SkinnedMeshRenderer> ();
			
			// One material is copied from the first skinned renderer and given the soldier paint
			// shader, then shared by every renderer of this soldier, so the bundle's own material
			// is left untouched.
			Material m=null;
			foreach (SkinnedMeshRenderer render in renders) {
				if(m==null){
					m=new Material(render.sharedMaterial);
					m.shader=Shader.Find(Constrant.SoldierPaintShaderName);
				}
				render.sharedMaterial=m;
			}

			// data.ai names a component type added by name; if the added component is not a
			// NewSoldierComponent it is only logged and the soldier has no AI.
			if (!string.IsNullOrEmpty (data.ai)) {
				NewSoldierComponent listener = soldier.AddComponent (data.ai) as NewSoldierComponent;
				if (listener != null) {
					listener.init (data, Constrant.EnemyCamp, index);
				} else {
					Debug.LogError (" AI :" + data.ai + " not found!");
				}
			}

			// Tags the soldier as a kill target when the pass rule counts kills of this key.
			addPassKey (data.key, soldier);
		} else {
			Debug.LogError ("The asset :" + data.asset + " not found!");
		}
	}



	/// <summary>
	/// Spawns an enemy like addEnemy, but at a given transform instead of a named map child. The id
	/// is checked against the base table before the mode branch, so in daily mode it must exist in
	/// both the base and the daily tables.
	/// </summary>
	public IEnumerator loadPostSolider(int index,string id,int level,Transform thetranform){

		Transform triggerTransform = thetranform;
		if (triggerTransform == null) {
			Debug.LogError ("The bornpoint for enemy:" + id + " not found!");
			yield break;
		}


		if (!Constrant.baseInfo.enemies.ContainsKey(id)) {
			Debug.LogError ("The enemy with id:" + id + " not found!");
			yield break;
		}

		EnemyData[] datas = null ;
		
		//如果是活动关卡，
		if (Constrant.isDailyTask) {
			if (!Constrant.dailyTaskData.enemies.ContainsKey (id)) {
				Debug.LogError ("The enemy with id:" + id + " not found!");
				yield break;
			}
			datas = Constrant.dailyTaskData.enemies [id];
			if (datas == null || level <= 0 || level > datas.Length) {
				Debug.LogError ("The enemy with id:" + id + " not doesn't has the level:" + level);
				yield break;
			}
		} else {
			datas = Constrant.baseInfo.enemies [id];
			if (datas == null || level <= 0 || level > datas.Length ) {
				Debug.LogError ("The enemy with id:" + id + " not doesn't has the level:" + level);
				yield break;
			}
		}

		EnemyData data = datas [level-1];

		AssetBundle assetBundle = AssetsManager.getAssetsManager ().getAsset (data.asset);
		

		if (assetBundle != null && assetBundle.mainAsset != null) {
			//加载
			GameObject soldier = Instantiate (EnemyObject) as GameObject;
			soldier.SetActive (true);
			
			soldier.transform.position = triggerTransform.position + new Vector3 (Random.Range (-1, 1), 0, Random.Range (-1, 1));
			soldier.name = "Enemy" + ++enemyIndex;
			soldier.layer = Utility.getSoldierLayer (Constrant.EnemyCamp);
			
			WaveComponent waveComponent = soldier.AddComponent<WaveComponent> ();
			waveComponent.index = index;
			
			GameObject body = Instantiate (assetBundle.mainAsset) as GameObject;
			
			body.transform.parent = soldier.transform;
			body.transform.localPosition = Vector3.zero;
			body.transform.localRotation = Quaternion.identity;
			body.name = "body";
			
			if (body.animation != null) {
				body.animation.playAutomatically = false;
			}
			
			body.SetActive (true);
			
			SkinnedMeshRenderer[] renders = body.GetComponentsInChildren<SkinnedMeshRenderer> ();
			
			Material m=null;
			foreach (SkinnedMeshRenderer render in renders) {
				if(m==null){
					m=new Material(render.sharedMaterial);
					m.shader=Shader.Find(Constrant.SoldierPaintShaderName);
				}
				render.sharedMaterial=m;
			}
			
			if (!string.IsNullOrEmpty (data.ai)) {
				NewSoldierComponent listener = soldier.AddComponent (data.ai) as NewSoldierComponent;
				if (listener != null) {
					listener.init (data, Constrant.EnemyCamp, index);
				} else {
					Debug.LogError (" AI :" + data.ai + " not found!");
				}
			}
			
			addPassKey (data.key, soldier);
		} else {
			Debug.LogError ("The asset :" + data.asset + " not found!");
		}
	}

	/// <summary>
	/// Only for kill-count maps: soldiers whose key equals cond1 get a MapPassTargetComponent and
	/// raise targetCount. That component's presence is how checkMapProgress knows a target is still
	/// alive.
	/// </summary>
	private void addPassKey (string key, GameObject soldierObj)
	{
		if (Constrant.PassCond_KILLNUM.Equals(passCondition.id) && passCondition.cond1.Equals(key)) {
			soldierObj.AddComponent<MapPassTargetComponent> ();
			targetCount++;
		}
	}

	#endregion

	#region battle action entry

	/// <summary>
	/// Time.timeScale 0 halts scaled time, and the PAUSE state stops Update from advancing the
	/// battle.
	/// </summary>
	public void pause ()
	{
		Time.timeScale = 0;
		state=GameState.PAUSE;
	}

	public void resume ()
	{
		Time.timeScale = 1;
		state=GameState.PLAYING;
	}

	/// <summary>
	/// Brings the hero back where he fell: every role is reset to normal, the hero spawn point is
	/// moved to the death position, a new hero is spawned, and a strong push hits every attackable
	/// enemy within 6 units of it.
	/// </summary>
	public void resurrect ()
	{
		//init
		RoleFootPrintComponent[] roleComponents = FindObjectsOfType(typeof(RoleFootPrintComponent)) as RoleFootPrintComponent[];
		foreach(RoleFootPrintComponent component in roleComponents){
			component.gameObject.GetComponent<MilitaryObject>().normal();
		}

		// The spawn point itself is moved, so later spawns also happen at the death position.
		heroPointsTransform.position = heroDiePostion;

		showHero ();

		AttackInfo damageInfo=new AttackInfo();
		damageInfo.force=0;
		damageInfo.level=0;
		damageInfo.maxBlood=0;
		damageInfo.backRate=100;
		damageInfo.backRange=6;
		damageInfo.critRate=0;
		damageInfo.waitRate=0;
		// The damage values are zero and the hit value is very large, so the blow knocks enemies
		// back (back rate 100, range 6).
		damageInfo.hit=1000000;
		damageInfo.emenyType=string.Empty;
		damageInfo.decoration=null;
		damageInfo.weapon=null;
		damageInfo.Armor=null;
		damageInfo.objectTranform=heroPointsTransform;

		//消灭周围敌兵
		List<GameObject> objects=Utility.foundAttackEnemies(heroPointsTransform.position,6,Constrant.EnemyCamp);
		// Objects carrying a FireHellClientComponent and those not attackable are left alone.
		foreach(GameObject obj in objects){
			if(obj!=null && obj.GetComponent<FireHellClientComponent>()==null){
				MilitaryObject component=obj.GetComponent<MilitaryObject>();
				if(component.isAttackAble){
					component.physicalAttacked(damageInfo);
				}
			}
		}
	}

	/// <summary>
	/// Hero is in his death sequence; leaving PLAYING freezes waves and pass checks.
	/// </summary>
	public void heriDieing ()
	{
		state = GameState.DIE;
	}

	/// <summary>
	/// camp is the side whose hero died: its roles play their fail state and all others their
	/// victory state. When the enemy side's hero died the battle result menu opens; otherwise the
	/// player lost and the game-over menu opens. Every call counts one death in deadCount.
	/// </summary>
	public void heroDied (Vector3 heroDiePos, SimpleRTS.Camp camp)
	{
		heroDiePostion = heroDiePos;
		
		state = GameState.OVER;

		PlayingViewComponent playingCponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
		playingCponent.hideMenu ();

		deadCount++;

			// The scene must contain a PlayingViewComponent, and every RoleFootPrintComponent
			// object must also carry a MilitaryObject.
			RoleFootPrintComponent[] roleComponents = FindObjectsOfType(typeof(RoleFootPrintComponent)) as RoleFootPrintComponent[];
			foreach(RoleFootPrintComponent component in roleComponents){
				if(component.camp==camp){
					component.gameObject.GetComponent<MilitaryObject>().faild();
				}else{
					component.gameObject.GetComponent<MilitaryObject>().victory();
				}
			}

		// State is already OVER above; both branches only choose the menu.
		if (camp == Constrant.EnemyCamp) {

			state = GameState.OVER;
			
			MenuManager.getMenuManager().showBattleResultMenu();
			
		} else {
			
			state = GameState.OVER;
			
			MenuManager.getMenuManager().showGameOverMenu(true);
		}
	}

	/// <summary>
	/// Any player base destroyed ends the battle with the result menu.
	/// </summary>
	public void BuildDead(){
		state = GameState.OVER;

		MenuManager.getMenuManager().showBattleResultMenu();

	}


	public void replay ()
	{
		state = GameState.PLAYING;
	}

	/// <summary>
	/// Scans progresses in list order and returns at most one wave to spawn per call, marking it
	/// started. A waiting wave starts when its countdown has passed, when it has no predecessor, or
	/// when its predecessor is cleared. A started wave counts as cleared once no WaveComponent with
	/// its index is left in the scene.
	/// </summary>
	private WaveData getNextWave ()
	{
		for (int i=0; i<progresses.Count; i++) {
			WaveProgress progress = progresses [i];
			// Wave data is found through progress.index, so each wave's m_wave must equal its
			// 1-based position in the list.
			WaveData data = Constrant.CurrentMap.waves [progress.index - 1];

			if (progress.state == 0) {
				//判断下一波怪出现的状态
				//如果是陷阱触发的
				if(!string.IsNullOrEmpty(data.trigger)){
					// A waiting triggered wave ends the scan with null, so waves after it in the
					// list are not looked at in this call; TriggerOn starts triggered waves.
					return null;
				}
				//到达倒计时的时间	
				if (progress.countdown <= battlePeriod) {
					// Example: countdown 60 and battlePeriod 61.2 starts the wave now, even if its
					// predecessor is still alive.
					progress.state = 1;
					return data;
				}
				//判断这波怪是否直接出现
				if (progress.before <= 0) {
					// Waves with no predecessor were spawned by init; this only marks them
					// started, and Update skips loading them again.
					progress.state = 1;
					return data;
				} 
				//判断下一波怪是否为上一波怪的的下一个怪
				else if (progresses [progress.before - 1].state == 2) {
					// Chained wave: its predecessor was cleared, so it follows at once.
					progress.state = 1;
					return data;
				}
			} else if (progress.state == 1) {
				//判断此波怪是否全被杀死 消灭了。
				WaveComponent[] waveComponents = FindObjectsOfType(typeof(WaveComponent)) as WaveComponent[];
				// True while any soldier of this wave, found by its WaveComponent index, is still
				// in the scene.
				bool finished=false;
				foreach(WaveComponent component in waveComponents){
					if(component.index==progress.index){
						finished=true;
					}
				}
				if(!finished){
					progress.state=2;
					//如果是引导任务，打开交互
					if(isGuide && progress.index==3){
						// On the guide map, clearing wave 3 shows the guide mark.
						guideMarkObj.SetActive(true);
					}
				}
			} else if (progress.state == 2) {

			}
		}

		return null;
	}

	/// <summary>
	/// Reports whether the wave with this index is cleared (state 2); unknown indexes give false.
	/// </summary>
	public bool isWaveFinished (int index)
	{
		foreach (WaveProgress pressData in progresses) {
			if (pressData.index == index) {
				return pressData.state == 2;
			}
		}
		return false;
	}


	/// <summary>
	/// Announces the wave on the playing view, then spawns its up to four compose groups one after
	/// another, each at its own spawn point born1 to born4. Compose strings use the id|count|level
	/// format split by '&amp;'.
	/// </summary>
	private IEnumerator loadWave (WaveData nextWave)
	{

		//信息提示
		PlayingViewComponent playingComponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
		// The scene must contain a PlayingViewComponent.
		playingComponent.waveShow (nextWave.wave);

		if (!string.IsNullOrEmpty (nextWave.compose1)) {
			string[] enemiesStrs = nextWave.compose1.Split ('&');
			string[] enemyName = new string[enemiesStrs.Length];
			string[] enemyNum = new string[enemiesStrs.Length];
			string[] enemyLevel = new string[enemiesStrs.Length];
			
			for (int i = 0; i < enemiesStrs.Length; i++) {
				string enemyStr = enemiesStrs [i];
				string[] enemyInfo = enemyStr.Split ('|');
				enemyName [i] = enemyInfo [0];
				enemyNum [i] = enemyInfo [1];
				enemyLevel [i] = enemyInfo [2];
			}

			// Soldiers are tagged with m_wave so getNextWave can tell when this wave is cleared.
			yield return StartCoroutine (loadCompose (nextWave.m_wave, nextWave.born1, enemyName, enemyLevel, enemyNum));
		}
		
		if (!string.IsNullOrEmpty (nextWave.compose2)) {
			string[] enemiesStrs = nextWave.compose2.Split ('&');
			string[] enemyName = new string[enemiesStrs.Length];
			string[] enemyNum = new string[enemiesStrs.Length];
			string[] enemyLevel = new string[enemiesStrs.Length];
			
			for (int i = 0; i < enemiesStrs.Length; i++) {
				string enemyStr = enemiesStrs [i];
				string[] enemyInfo = enemyStr.Split ('|');
				enemyName [i] = enemyInfo [0];
				enemyNum [i] = enemyInfo [1];
				enemyLevel [i] = enemyInfo [2];
			}
			
			yield return StartCoroutine (loadCompose (nextWave.m_wave, nextWave.born2, enemyName, enemyLevel, enemyNum));
		}

		if (!string.IsNullOrEmpty (nextWave.compose3)) {
			string[] enemiesStrs = nextWave.compose3.Split ('&');
			string[] enemyName = new string[enemiesStrs.Length];
			string[] enemyNum = new string[enemiesStrs.Length];
			string[] enemyLevel = new string[enemiesStrs.Length];
			
			for (int i = 0; i < enemiesStrs.Length; i++) {
				string enemyStr = enemiesStrs [i];
				string[] enemyInfo = enemyStr.Split ('|');
				enemyName [i] = enemyInfo [0];
				enemyNum [i] = enemyInfo [1];
				enemyLevel [i] = enemyInfo [2];
			}
			
			yield return StartCoroutine (loadCompose (nextWave.m_wave, nextWave.born3, enemyName, enemyLevel, enemyNum));
		}
		
		if (!string.IsNullOrEmpty (nextWave.compose4)) {
			string[] enemiesStrs = nextWave.compose4.Split ('&');
			string[] enemyName = new string[enemiesStrs.Length];
			string[] enemyNum = new string[enemiesStrs.Length];
			string[] enemyLevel = new string[enemiesStrs.Length];
			
			for (int i = 0; i < enemiesStrs.Length; i++) {
				string enemyStr = enemiesStrs [i];
				string[] enemyInfo = enemyStr.Split ('|');
				enemyName [i] = enemyInfo [0];
				enemyNum [i] = enemyInfo [1];
				enemyLevel [i] = enemyInfo [2];
			}
			
			yield return StartCoroutine (loadCompose (nextWave.m_wave, nextWave.born4, enemyName, enemyLevel, enemyNum));
		}
	}

	/// <summary>
	/// Spawns each listed enemy count times at one spawn point, one after another. Example: "A|3|2"
	/// spawns three level-2 enemies of id A, 0.1 s apart. The lengths always match when called from
	/// loadWave, since all three arrays are sized from one split.
	/// </summary>
	private IEnumerator loadCompose (int wave, string bornpoint, string[] enemies, string[] levels, string[] nums)
	{
		if (enemies.Length == levels.Length && enemies.Length == nums.Length) {
			for (int i=0; i<enemies.Length; i++) {
				// Counts and levels must be numeric, or int.Parse throws and stops the coroutine.
				int count = int.Parse (nums [i]);
				
				for (int j=0; j<count; j++) {
					yield return StartCoroutine (addEnemy (wave, bornpoint, enemies [i], int.Parse (levels [i])));
					// WaitForSeconds uses scaled time, so spawning stops while the game is paused.
					yield return new WaitForSeconds(0.1f);
				}
			}
		} else {
			Debug.LogError ("The Componse :" + bornpoint + " data error");
		}

		yield return 1;
	}

	/// <summary>
	/// Checks every frame whether the pass rule is met and, if so, ends the battle as a victory.
	/// Without a time limit the check simply returns until the rule is met. With a limit it adds
	/// the frame time, and once that passes the limit the battle is lost. Any rule id other than
	/// the two kinds known here falls through to victory at once.
	/// </summary>
	public void checkMapProgress ()
	{
		//如果passCondition.time=0，表示一瞬间全部收拾利索,直接检测是否通关达成
		if (passConditionTime < 0.01f) {
			// Kill-all: every wave must be cleared (state 2).
			if (Constrant.PassCond_KILLALL.Equals(passCondition.id)) {
				foreach(WaveProgress progress in progresses){
					if(progress.state!=2){
						return;
					}
				}
			} else if (Constrant.PassCond_KILLNUM.Equals(passCondition.id)) {
				
				MapPassTargetComponent[] targets = FindObjectsOfType (typeof(MapPassTargetComponent)) as MapPassTargetComponent[];
				// Kills are spawned targets minus tagged targets still alive: targetCount 5 with 2
				// left alive is 3 kills, which meets cond2 3 and falls through to victory.
				if ((targetCount - targets.Length) < passCondition.cond2) {
					return;
				}
			}
		} else {
			// Example: with a limit of 120, the rule must be met before the count passes 120
			// seconds of frame time.
			passConditionCountTime += Time.deltaTime;
			if (passConditionCountTime <= passConditionTime) {
				if (Constrant.PassCond_KILLALL.Equals(passCondition.id)) {
					foreach(WaveProgress progress in progresses){
						if(progress.state!=2){
							return;
						}
					}
				} else if (Constrant.PassCond_KILLNUM.Equals(passCondition.id)) {
					MapPassTargetComponent[] targets = FindObjectsOfType (typeof(MapPassTargetComponent)) as MapPassTargetComponent[];
					if ((targetCount - targets.Length) < passCondition.cond2) {
						return;
					}
				}
			} else {
				// The limit ran out before the rule was met: the game-over menu opens with false.
				state = GameState.OVER;
			
				MenuManager.getMenuManager ().showGameOverMenu (false);
				return;
			}
		}
		
		// VICTORY stops Update, so this code runs once.
		state=GameState.VICTORY;
		isVictory=true;

		HeroComponent hero = FindObjectOfType (typeof(HeroComponent)) as HeroComponent;
		hero.GameOverSetHeroState ();

		PlayingViewComponent playingCponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
		playingCponent.hideMenu ();
		// Talks whose time is "1" play after the fight, unless this map's id is already in
		// talkDataAfter; without them the result is sent to the server at once.
		List<MapTalkData> talks=new List<MapTalkData>();
		if(Constrant.CurrentMap.talks!=null){
			foreach(MapTalkData data in Constrant.CurrentMap.talks){
				if("1".Equals(data.time)){
					talks.Add(data);
				}
			}
		}
		if(talks.Count>0 && !Constrant.localData.talkDataAfter.Contains(Constrant.CurrentMap.mapid)){
			MenuManager.getMenuManager ().showTalkView (talks);
		}else{
			finishBattle();
		}
	}
	
	/// <summary>
	/// Called with the trigger that fired. Doors whose open name matches are hidden and those whose
	/// close name matches are shown, and each triggered wave whose conditions hold starts at once.
	/// A null door entry logs an error and ends the method before any wave is checked.
	/// </summary>
	public void TriggerOn(TriggerInfo tmpTriggerinfo){
		if (Constrant.CurrentMap.doors != null) {
			foreach (DoorInfo doorinfo in Constrant.CurrentMap.doors) {
				// Every door entry needs open and close names, and its door point must exist in
				// the map.
				if (doorinfo == null){
					Debug.LogError ("TriggerOn :: doorinfo is null");
					return;
				}
				if(doorinfo.open.Equals(tmpTriggerinfo.name)){
					GameObject doorObj=mapObj.transform.FindChild(doorinfo.name).gameObject;
					doorObj.SetActive(false);
				}
				if(doorinfo.close.Equals(tmpTriggerinfo.name)){
					GameObject doorObj=mapObj.transform.FindChild(doorinfo.name).gameObject;
					doorObj.SetActive(true);
				}
			}
		}
		
		if (Constrant.CurrentMap.waves != null) {
			for (int i=0; i<progresses.Count; i++) {
				// Entry i of progresses belongs to waves[i], as built in init; each progress needs
				// a trigger name.
				WaveData wave = Constrant.CurrentMap.waves [i];
				WaveProgress progress = progresses [i];

				if(progress.trigger.Equals(tmpTriggerinfo.name)){
					// A triggered wave with no predecessor starts as soon as its trigger fires;
					// otherwise it also needs its countdown to have passed or its predecessor to
					// be cleared. If neither holds, this firing does not start it.
					if(progress.before==0){
						progress.state = 1;
						StartCoroutine (loadWave (wave));
					}else{
						//到达倒计时的时间	
						if (progress.countdown <= battlePeriod) {
							progress.state = 1;
							StartCoroutine (loadWave (wave));
						} else if (progresses [progress.before - 1].state == 2) {
							progress.state = 1;
							StartCoroutine (loadWave (wave));
						}
					}
				}
			}
		}
		return;
	}

	void OnApplicationFocus (bool focus)
	{
		Debug.LogError ("OnApplicationFocus:" + state + ":" + focus);
	}

	void OnApplicationQuit ()
	{
	}

	/// <summary>
	/// When the app goes to the background during play, the battle is paused and the pause view
	/// shown.
	/// </summary>
	void OnApplicationPause (bool pause)
	{
		if (pause) {
			if (state == GameState.PLAYING) {
				this.pause ();
				MenuManager.getMenuManager ().showPauseView ();
			}
		}
	}

	public void showHero(){
		loadHero();
	}

	/// <summary>
	/// Spawns the local hero at the spawn point with data for his level, shows a birth effect, and
	/// returns to PLAYING with the camera following and the menu shown. State is PREPARE during
	/// setup.
	/// </summary>
	public void loadHero(){
		state = GameState.PREPARE;
		GameObject heroObj = Instantiate (HeroObject)as GameObject;
		heroObj.SetActive (true);
		localHero = heroObj.transform;
		heroObj.name = "HeroObj";

		// Hero levels are 1-based: level 1 reads heroinfo[0]. The player's hero record is attached
		// to that entry before init.
		HeroData data = Constrant.baseInfo.heroinfo [Constrant.currentInfo.hero.level - 1];
		data.herobase = Constrant.currentInfo.hero;

		heroObj.transform.position = heroPointsTransform.position;

		HeroComponent hero = heroObj.GetComponent<HeroComponent> ();
		hero.init (Constrant.LocalCamp, HeroComponent.ControlType.LOCAL, data);
		
		//加载出生效果
		GameObject birth = Instantiate (Resources.Load ("Effects/Prefabs/Birth"))as GameObject;
		birth.transform.position=heroObj.transform.position;
		// The birth effect is destroyed after 3 seconds.
		Destroy (birth, 3.0f);
		
		state = GameState.PLAYING;

		HeroCameraComponent cameraComponetn = FindObjectOfType (typeof(HeroCameraComponent)) as HeroCameraComponent;
		cameraComponetn.followHero ();

		PlayingViewComponent playingCponent = FindObjectOfType (typeof(PlayingViewComponent)) as PlayingViewComponent;
		playingCponent.showMenu ();
	}

	public void finishBattle ()
	{
		StartCoroutine (commitBattleResult ());
	}

	private IEnumerator commitBattleResult(){
			
		MenuManager.getMenuManager ().showWaitingView ();

		// Sends battle time, rounded up to whole seconds (83.2 becomes 84), and total lost blood
		// to the daily or normal result endpoint while a waiting view is shown.
		GameAPIComponent apiComponent = new GameAPIComponent ();

		//战斗时间
		//lostblood 丢失的血量
		int time = Mathf.CeilToInt (getBattlePeriod ());
		int lost = getLostBlood ();
		
		if (Constrant.isDailyTask) {
			string mapid=Constrant.CurrentMap.mapid;
			yield return StartCoroutine (apiComponent.commitDailyBattleResult (mapid, time, lost));
		} else {
			string mapid=Constrant.CurrentMap.mapid;
			yield return StartCoroutine (apiComponent.commitBattleResult (mapid, time, lost));
		}
		
		MenuManager.getMenuManager ().hideWaitingView ();

		// On success the server's BattleResult is stored for the result menu, and in daily mode
		// the current difficulty is recorded as completed. On failure a confirm menu offers a
		// retry through finishBattle or quitting through cancel.
		if (apiComponent.isSuccess) {
			
			battleResult = apiComponent.result as BattleResult;
			
			MenuManager.getMenuManager().showBattleResultMenu();

			if(Constrant.isDailyTask){
				Constrant.currentInfo.hero.dailyMap.difficultyCompleted.Add(Constrant.dailyDifficultyFactor);
			}
			
		} else {
			//one more time
			MenuManager.getMenuManager().showConfirmMenu(this,"finishBattle",this,"cancel", "network.connect.faild", null);
		}
	}

	/// <summary>
	/// Cancel callback of the failed-commit dialog: the application quits.
	/// </summary>
	void cancel(){
		Application.Quit();
	}

	#endregion
}
