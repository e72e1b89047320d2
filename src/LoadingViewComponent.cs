/*
 * Drives the startup loading screen. `Start` sets up the audio and asset managers if absent,
 * stores the key text in `Constrant.SecKey`, reads the stored versions and runs a queue of named
 * coroutine steps. The one queued step, `downloadBasicData`, fetches server versions and compares
 * each field with the stored one. It then either downloads each data set or reloads it from local
 * storage, fills Constrant's shared data and saves the new versions. Missing basic and first-art
 * asset files are then handed to the asset download view before the menu scene or story view
 * opens. Failures show a confirm menu whose retry calls `loadDatas` and whose cancel quits.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingViewComponent : MonoBehaviour {

	public TitleTextComponent titleText;
	public TitleTextComponent downloadingText;
	public UIProgressBar progressBar;

	/// <summary>
	/// `Update` moves the progress bar only while this is DOWNLOADING; `OnApplicationFocus` sets it
	/// back to NONE unless it is COMFIRMING.
	/// </summary>
	private DownloadState state;
	/// <summary>
	/// Set true by a step coroutine on success; `load` advances the queue only when it is true
	/// after the step ends.
	/// </summary>
	private bool stepResult = false;
	/// <summary>
	/// Server versions from this run, compared field by field against `oldVersions` (read from
	/// local storage in `Start`) by the `needDownload` methods.
	/// </summary>
	private Versions newVersions;
	private Versions oldVersions;
	private WWW www;
	//加载基础数据服务类
	private GameAPIComponent apiComponent = new GameAPIComponent();
	//加载所需步骤
	private List<string> steps = new List<string>();
	/// <summary>
	/// Sum of the completed sub-steps' shares of the bar; `stepProgressValue` is the share of one
	/// sub-step, scaled by `apiComponent.progress` for the one running.
	/// </summary>
	private float basicProgressValue;
	private float stepProgressValue;

	private enum DownloadState{
		NONE = 0,
		DOWNLOADING = 1,
		COMFIRMING = 2,
		FINISHED = 3,
	}

	void Awake(){
		Utility.initDeviceInfo();
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		Utility.loadSettingInfo();

		if(AudioManager.getAudioManager() ==null){
			GameObject audioPrefab = Instantiate(Resources.Load ("UI/Common/AudioManager")) as GameObject;
			audioPrefab.name = "AudioManager";
			AudioManager.getAudioManager().playMenuSceneBgMusic();
		}

		//加载资源管理器
		if(AssetsManager.getAssetsManager() == null){
			GameObject assetsPrefab = Instantiate(Resources.Load ("UI/Common/AssetsManager")) as GameObject;
			assetsPrefab.name = "AssetsManager";
		}
		// The text asset must exist, or `keyTxt` is null and `.text` throws; the key is stored
		// before any API call is made.
		TextAsset keyTxt = (TextAsset)Resources.Load("Text/keys");
		Constrant.SecKey = keyTxt.text;

		//加载游戏版本信息
		oldVersions = Utility.loadVersions();

		downloadingText.Text = string.Empty;
		// Each entry must equal a coroutine method name, because `load` starts it with
		// `StartCoroutine(string)`.
		steps.Add("downloadBasicData");

		loadDatas();
	}

	// Update is called once per frame
	void Update () {
		if(state == DownloadState.DOWNLOADING){
			// Example: with allCount 3 each share is 1/3; after one finished sub-step and halfway
			// through the next, the bar reads 0.333 + 0.333 × 0.5 = 0.5.
			progressBar.Value = basicProgressValue + (stepProgressValue)*apiComponent.progress;
		}
	}

	private void loadDatas(){
		StartCoroutine(load());
	}

	private void downloadFinished(){
		steps.RemoveAt(0);
		stepResult = true;
	}

	/// <summary>
	/// Runs queued steps in order, waiting on each. It stops at the first step that leaves
	/// `stepResult` false, so that step stays at the head and a later `loadDatas` call from the
	/// retry button starts it again.
	/// </summary>
	private IEnumerator load(){
		while(steps.Count >0){
			stepResult = false;
			yield return StartCoroutine(steps[0]);
			if(stepResult){
				steps.RemoveAt(0);
			}else{
				break;
			}
		}
	}
	
	/// <summary>
	/// Any existing "LanguagePacakge" object is destroyed before a new one is created. The package
	/// for the system language is read from the data path as an asset bundle. "Fonts/English" from
	/// Resources is used instead when the file is absent, the bundle has no main asset, or
	/// instantiating it throws.
	/// </summary>
	private IEnumerator loadLanguage (){
		GameObject obj = GameObject.Find("LanguagePacakge");
		if(obj !=null){
			LanguagePackageComponent packageComponent = obj.GetComponent<LanguagePackageComponent>();
			packageComponent.destory();
		}
		string languageDat = getLanguageFileName();
		string filePath = Utility.getDataFilePath(languageDat);
		if(File.Exists(filePath)){
			AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory(File.ReadAllBytes(filePath));
			// The yield sits outside the try block because C# does not allow yield return inside a
			// try that has a catch.
			yield return bundleRequest;
			try{
			if(bundleRequest !=null  && bundleRequest.assetBundle != null&& bundleRequest.assetBundle.mainAsset != null){
				obj = Instantiate(bundleRequest.assetBundle.mainAsset) as GameObject;
				obj.name = "LanguagePacakge";
				// `Unload(false)` drops the bundle while keeping the instantiated package alive.
				bundleRequest.assetBundle.Unload(false);
			}else{
				UnityEngine.Object fallbackPackage = Resources.Load("Fonts/English");
				if(fallbackPackage != null){
					obj = Instantiate(fallbackPackage) as GameObject;
					obj.name = "LanguagePacakge";
				}
			}
			}catch(Exception e){
				Debug.LogError(e.ToString());
				UnityEngine.Object languagePackage = Resources.Load("Fonts/English");
				if(languagePackage!=null){
					obj = Instantiate(languagePackage) as GameObject;
					obj.name = "LanguagePacakge";
					yield break;
				}
			}
		}else{
			UnityEngine.Object languagePackage = Resources.Load("Fonts/English");
			if(languagePackage !=null){
				obj = Instantiate(languagePackage) as GameObject;
				obj.name = "LanguagePacakge";
				yield break;
			}
		}
	}

	private IEnumerator downloadBasicData()
	{
		Utility.loadLocalUserData();
		stepProgressValue = 0;
		basicProgressValue = 0;
		// allCount starts at 1 for the user data fetch, which runs on every successful version
		// check, and each needed optional download adds one. With language and map data needed,
		// allCount is 3 and each share is 1/3.
		int allCount = 1;
		yield return StartCoroutine( apiComponent.getVersionsData());
		if(apiComponent.isSuccess){
			newVersions = (Versions)apiComponent.result;

			if(newVersions != null){
				Constrant.showAds = newVersions.showAds;
				Constrant.showTapJoy = newVersions.showTapjoy;
			}

			// The language package is loaded first because the confirm menu shows its message from
			// a text key.
			if(newVersions ==null || newVersions.basic == null){
				yield return StartCoroutine(loadLanguage());
				MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.versionfaild");
				yield break;
			}
			// A forced upgrade needs a server version that differs from `Constrant.Version` and
			// has `forcUpgrade` set. Confirm opens `upgradeUrl` and cancel quits.
			if(newVersions.version !=null && !Constrant.Version.Equals(newVersions.version) && newVersions.forcUpgrade){
				yield return StartCoroutine(loadLanguage());
				MenuManager.getMenuManager().showConfirmMenu(this,"goToUpgrade",this,"cancelUpgrade","upgrade.text.must");
				yield break;
			}

			//语言包升级
			if(needDownloadLanguageData()){
				allCount++;
			}
			if(needDownloadBasicData()){
				allCount++;
			}
			if(needDownloadMapData()){
				allCount++;
			}
			if(needDownloadAdsData()){
				allCount++;
			}
			if(needDownloadBonusData()){
				allCount++;
			}
			stepProgressValue = 1.0f/allCount;
		}else{
			yield return StartCoroutine(loadLanguage());
			MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.versionfaild");
			yield break;
		}
		state = DownloadState.DOWNLOADING;
		// The language file is downloaded before `loadLanguage` runs, so the fresh file is the one
		// that gets loaded.
		if(needDownloadLanguageData()){
			string languageDat = getLanguageFileName();
			yield return StartCoroutine(apiComponent.downLoadMapPackage(languageDat));
			basicProgressValue += stepProgressValue;
		}
		yield return StartCoroutine(loadLanguage());

		LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText,"download.text.basicdata");
		//加载用户数据
		yield return StartCoroutine(apiComponent.getUserData());
		if(apiComponent.isSuccess){
			UserData userData = (UserData)apiComponent.result;

			if(userData == null || userData.hero == null){
				MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.userfaild");
				yield break;
			}
			// `ArtViewComponent` and `downloadArtAsset` read `hero.map_stars` from the shared user
			// data set here.
			Constrant.currentInfo = userData;
			Constrant.localData.uid = userData.uid;
			Utility.saveLocalUserData();
			basicProgressValue += stepProgressValue;
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.userfaild");
			yield break;
		}

		//加载每日登陆数据
		if(needDownloadBonusData()){
			yield return StartCoroutine(apiComponent.getDailyBonusList());
			Bonus[] bonusResult = apiComponent.result as Bonus[];
			if(apiComponent.isSuccess && bonusResult != null){
				Constrant.bonusInfo = bonusResult;
				Utility.saveBonusData(Constrant.bonusInfo);
			}else{
				Constrant.bonusInfo = Utility.loadBonusData();
				// On failure the cached bonus list is used, and the new version field is reset to
				// the old one. The saved versions then do not mark the bonus data as current, so
				// the next launch compares and fetches again.
				newVersions.conloginprize = oldVersions != null ? oldVersions.conloginprize : null;
			}
			basicProgressValue += stepProgressValue;
		}else{
			Constrant.bonusInfo = Utility.loadBonusData();
		}

		//加载广告数据
		if(needDownloadAdsData()){
			yield return StartCoroutine(apiComponent.getAds());
			AdsData[] adsResult = apiComponent.result as AdsData[];
			if(apiComponent.isSuccess && adsResult != null){
				Constrant.adsInfo = adsResult;
				Utility.saveAdsData(Constrant.adsInfo);
			}else{
				Constrant.adsInfo = Utility.loadAdsData();
				// Same fallback as the bonus data: cached ads are used and the ads version is held
				// at its old value.
				newVersions.ads = oldVersions != null ? oldVersions.ads : null;
			}
			basicProgressValue += stepProgressValue;
		}else{
			Constrant.adsInfo = Utility.loadAdsData();
		}

		//加载关卡数据
		if(needDownloadMapData()){
			yield return StartCoroutine(apiComponent.getMapData());
			if(apiComponent.isSuccess){

				Constrant.maps = (GameMaps)apiComponent.result;
				// A null or empty art list counts as a failure, since later steps read map and
				// guide data from `Constrant.maps`.
				if(Constrant.maps == null || Constrant.maps.arts == null || Constrant.maps.arts.Count ==0){
					MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.mapfaild");
					yield break;
				}
				basicProgressValue += stepProgressValue;
				Utility.saveMapBaseInfo();
			}else{
				MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.mapfaild");
				yield break;
			}
		}else{
			Constrant.maps = Utility.loadMapData();
		}
		//加载基础数据
		if(needDownloadBasicData()){
			yield return StartCoroutine(apiComponent.getGameBasicData());
			if(apiComponent.isSuccess){
				Constrant.baseInfo = (GameBaseInfo)apiComponent.result;
				// `armors` is the field checked for null; `getBasicResource` later walks
				// `weapons`, `armors`, `drops` and `enemies` from this object.
				if(Constrant.baseInfo ==null || Constrant.baseInfo.armors == null){
					MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.basicfaild");
					yield break;
				}
				basicProgressValue += stepProgressValue;
				Utility.saveGameBaseInfo();
			}else{
				MenuManager.getMenuManager().showConfirmMenu(this,"loadDatas",this,"cancel","download.text.basicfaild");
				yield break;
			}
		}else{
			Constrant.baseInfo = Utility.loadGameBasicData();
		}

		progressBar.Value=1;

		// Versions are saved only at this point. Any earlier yield break leaves the old stored
		// versions, so the next run still finds the same differences and downloads again.
		Utility.saveVersions(newVersions);

		state = DownloadState.NONE;
		// `stepResult` is set so `load` removes this step. The asset check is started as a
		// separate coroutine and is not awaited by `load`.
		stepResult = true;

		StartCoroutine(downloadBasicAsset());
	}

	/// <summary>
	/// With no missing files it goes straight on to the art assets; otherwise the download view is
	/// named `finishBasicAsset` for both of its callbacks.
	/// </summary>
	private IEnumerator downloadBasicAsset(){
		List<string> targets = getBasicResource();
		if(targets.Count == 0){
			finishBasicAsset();
			yield break;
		}
		MenuManager.getMenuManager().showAssetDownView("download.text.basicasset",null,this,"finishBasicAsset","finishBasicAsset", targets);
	}

	private void finishBasicAsset(){
		StartCoroutine(downloadArtAsset());
	}	

	/// <summary>
	/// Only the first art's resources are checked. The download view's callbacks name
	/// `finishBasicAsset`, which restarts this coroutine, so the missing list is recomputed each
	/// time. The scene changes only when nothing is left to fetch.
	/// </summary>
	private IEnumerator downloadArtAsset(){
		if(Constrant.maps.arts.Count >= 1){
			ArtData art = Constrant.maps.arts[0];
			List<string> targets = Utility.getArtResource(art);
			if(targets.Count >0){
				MenuManager.getMenuManager().showAssetDownView("download.text.artasset",new string[]{"1"},this,"finishBasicAsset","finishBasicAsset", targets);
				yield break;
			}
		}
		// Whether the user data has a record for "map00" decides between the menu scene and the
		// story view.
		if(Constrant.currentInfo.hero.map_stars.ContainsKey("map00")){
			Application.LoadLevel(Constrant.MenuSceneName);
		}else{
			MenuManager.getMenuManager().showStoryView();
		}
	}
	
	//判断加载游戏基础数据 中的资源是否需要下载。
	private List<string> getBasicResource(){
		// Collects asset names found in neither the data path nor the streaming assets path. The
		// Contains checks keep each name in the list once.
		List<string> targets = new List<string>();
		stepResult = false;
		//获取武器
		foreach(string key in Constrant.baseInfo.weapons.Keys){
			foreach(Equipment equip in Constrant.baseInfo.weapons[key]){
				if(!string.IsNullOrEmpty(equip.asset)){
					if(!isAssetFileExistInLocal(equip.asset) && !targets.Contains(equip.asset)){
						Debug.Log("Need Download :" + equip.asset);
						targets.Add(equip.asset);
					}
				}
			}
		}
		
		//获取防具
		foreach(string key in Constrant.baseInfo.armors.Keys)
		{
			foreach(Equipment equip in Constrant.baseInfo.armors[key]){
				if(!string.IsNullOrEmpty(equip.asset)){
					if(!isAssetFileExistInLocal(equip.asset) && !targets.Contains(equip.asset)){
						Debug.Log("Need Download :" + equip.asset);
						targets.Add(equip.asset);
					}
				}
			}
		}
		//获取英雄资源
		string heroAsset = "a100.Asset";
		if(!string.IsNullOrEmpty(heroAsset)){
			if(!isAssetFileExistInLocal(heroAsset) && !targets.Contains(heroAsset)){
				targets.Add(heroAsset);
			}
		}
		
		//获取掉落物
		if(Constrant.baseInfo.drops !=null)
		foreach(DropItemData drop in Constrant.baseInfo.drops){
			if(!string.IsNullOrEmpty(drop.asset)){
				if(!isAssetFileExistInLocal(drop.asset) && !targets.Contains(drop.asset)){
					Debug.Log("Need Download :" + drop.asset);
					targets.Add(drop.asset);
				}
			}
		}

		// The guide map must be non-null, and its `waves` non-null, for the loops below.
		MapData guide = Constrant.maps.guide;
		//获取关卡资源.主要是Enemy ，Talk
		if(!string.IsNullOrEmpty(guide.asset)){
			if(!isAssetFileExistInLocal(guide.asset) && !targets.Contains(guide.asset)){
				targets.Add(guide.asset);
			}
		}
		if(!string.IsNullOrEmpty(guide.base_asset)){
			if(!isAssetFileExistInLocal(guide.base_asset) && !targets.Contains(guide.base_asset)){
				Debug.LogError("Need Download :" + guide.base_asset);
				targets.Add(guide.base_asset);
			}
		}
		//获取敌人资源
		foreach(WaveData wave in guide.waves){
			// Entries are separated by '&', and each must split on '|' into exactly 3 parts, or it
			// is skipped. Part 0 is an enemy key and part 2 a 1-based index, so "e1|x|2" reads
			// `enemies["e1"][1]`. A non-numeric part 2 makes `int.Parse` throw.
			string[] compose1 = wave.compose1.Split('&');
			foreach(string compose in compose1){
				string[] composes = compose.Split('|');
				if(composes.Length == 3){
					if(string.IsNullOrEmpty(composes[0]) || string.IsNullOrEmpty(composes[2]) ){
						Debug.LogError( guide.mapid +"-" +wave.id+ "-" + compose);
					}else{
						EnemyData enemy = Constrant.baseInfo.enemies[composes[0]][int.Parse(composes[2])-1];
						if(!string.IsNullOrEmpty(enemy.asset)){
							if(!isAssetFileExistInLocal(enemy.asset) && !targets.Contains(enemy.asset)){
								Debug.Log(enemy.key + ":" +enemy.asset);
								targets.Add(enemy.asset);
							}
						}
					}
				}
			}

			// The same parsing is repeated for `compose2`, `compose3` and `compose4`.
			compose1 = wave.compose2.Split('&');
			foreach(string compose in compose1){
				string[] composes = compose.Split('|');
				if(composes.Length == 3){
					if(string.IsNullOrEmpty(composes[0]) || string.IsNullOrEmpty(composes[2]) ){
						Debug.LogError( guide.mapid +"-" +wave.id+ "-" + compose);
					}else{
						EnemyData enemy = Constrant.baseInfo.enemies[composes[0]][int.Parse(composes[2])-1];
						if(!string.IsNullOrEmpty(enemy.asset)){
							if(!isAssetFileExistInLocal(enemy.asset) && !targets.Contains(enemy.asset)){
								Debug.Log(enemy.key + ":" +enemy.asset);
								targets.Add(enemy.asset);
							}
						}
					}
				}
			}

			compose1 = wave.compose3.Split('&');
			foreach(string compose in compose1){
				string[] composes = compose.Split('|');
				if(composes.Length == 3){
					if(string.IsNullOrEmpty(composes[0]) || string.IsNullOrEmpty(composes[2]) ){
						Debug.LogError( guide.mapid +"-" +wave.id+ "-" + compose);
					}else{
						EnemyData enemy = Constrant.baseInfo.enemies[composes[0]][int.Parse(composes[2])-1];
						if(!string.IsNullOrEmpty(enemy.asset)){
							if(!isAssetFileExistInLocal(enemy.asset) && !targets.Contains(enemy.asset)){
								Debug.Log(enemy.key + ":" +enemy.asset);
								targets.Add(enemy.asset);
							}
						}
					}
				}
			}

			compose1 = wave.compose4.Split('&');
			foreach(string compose in compose1){
				string[] composes = compose.Split('|');
				if(composes.Length == 3){
					if(string.IsNullOrEmpty(composes[0]) || string.IsNullOrEmpty(composes[2]) ){
						Debug.LogError( guide.mapid +"-" +wave.id + "-" + compose);
					}else{
						EnemyData enemy = Constrant.baseInfo.enemies[composes[0]][int.Parse(composes[2])-1];
						if(!string.IsNullOrEmpty(enemy.asset)){
							if(!isAssetFileExistInLocal(enemy.asset) && !targets.Contains(enemy.asset)){
								Debug.Log(enemy.key + ":" +enemy.asset);
								targets.Add(enemy.asset);
							}
						}
					}
				}
			}
		}
		if(guide.talks !=null){
			foreach(MapTalkData data in guide.talks){
				if(string.IsNullOrEmpty(data.icon)){
					Debug.LogError("The Map talk data:" + data.index + "'s icon not found!" );
				}else{
					if(!isAssetFileExistInLocal(data.icon) && !targets.Contains(data.icon)){
						targets.Add(data.icon);
					}
				}
			}
		}
		if(guide.doors != null){
			foreach(DoorInfo door in guide.doors){
				if(string.IsNullOrEmpty(door.asset)){
					Debug.LogError("The Map:" + guide.mapid+ "'s door :" + door.name + " not found!");
				}else{
					if(!isAssetFileExistInLocal(door.asset) && !targets.Contains(door.asset)){
						targets.Add(door.asset);
					}
				}
			}
		}
		return targets;
	}
	
	private void cancel(){
		state = DownloadState.NONE;
		Application.Quit();
	}
	
	/// <summary>
	/// The data path is checked first, then the streaming assets path; a file in either counts as
	/// present.
	/// </summary>
	private bool isAssetFileExistInLocal(string filename){
		string dataFilePath = Utility.getDataFilePath(filename);
		if(File.Exists(dataFilePath)){
			return true;
		}
		string streamFilePath = Utility.getStreamAssetPath(filename);
		if(File.Exists(streamFilePath)){
			return true;
		}
		return false;
	}
	
	private IEnumerator copyFile(List<string> targets){
		foreach(string filename in targets){
			string dataFilePath = Utility.getDataFilePath(filename);
			string streamFilePath = Utility.getStreamAssetPath(filename);
			if(streamFilePath.Contains("jar:file://")){
				WWW www = new WWW(streamFilePath);
				if(www == null){
					Debug.LogError("ERROR");
				}else{
					yield return www;
					if(www.error == null && www.bytes != null){
					    Debug.LogError("Try to copy file from "  + streamFilePath + " -> "  + dataFilePath );
						File.WriteAllBytes(dataFilePath,www.bytes);
						www.Dispose();
						www = null;
					}else{
						Debug.LogError(www.error);
					}
				}
			}
		}
	}

	/// <summary>
	/// Regaining focus stops the progress bar updates unless a confirm menu is pending.
	/// </summary>
	void OnApplicationFocus(bool focus){
		if(focus && state != DownloadState.COMFIRMING){
			state = DownloadState.NONE;
		}
	}

	/// <summary>
	/// False when the server lists no entry for this file. True when there is no old entry, when
	/// the two entries differ, or when the local file is missing.
	/// </summary>
	private bool needDownloadLanguageData(){
		string languageFileName = getLanguageFileName();
		string languageFile = Utility.getDataFilePath(languageFileName);
		
		if(newVersions == null || newVersions.resource == null || !newVersions.resource.ContainsKey(languageFileName))
		{
			return false;
		}
		if(oldVersions == null || oldVersions.resource ==null || !oldVersions.resource.ContainsKey(languageFileName))
		{
			return true;
		}
		if(!oldVersions.resource[languageFileName].Equals(newVersions.resource[languageFileName])){
			return true;
		}
		if(!File.Exists(languageFile) && newVersions.resource.ContainsKey(languageFileName)){
			return true;
		}
		return false;
	}

	/// <summary>
	/// The basic, map, bonus and ads checks share one pattern: false without a new value, true
	/// without an old value or when the two differ.
	/// </summary>
	private bool needDownloadBasicData(){
		if(newVersions == null || newVersions.basic == null)
		{
			return false;
		}
		if(oldVersions == null || oldVersions.basic == null)
		{
			return true;
		}
		if(!oldVersions.basic.Equals(newVersions.basic)){
			return true;
		}
		return false;
	}

	private bool needDownloadMapData(){
		if(newVersions == null || newVersions.map == null)
		{
			return false;
		}
		if(oldVersions == null || oldVersions.map == null)
		{
			return true;
		}
		if(!oldVersions.map.Equals(newVersions.map)){
			return true;
		}
		return false;
	}
	
	private bool needDownloadBonusData(){
		if(newVersions == null || newVersions.conloginprize== null)
		{
			return false;
		}
		if(oldVersions == null || oldVersions.conloginprize == null)
		{
			return true;
		}
		if(!oldVersions.conloginprize.Equals(newVersions.conloginprize)){
			return true;
		}
		return false;
	}
	
	private bool needDownloadAdsData(){
		if(newVersions == null || newVersions.ads == null)
		{
			return false;
		}
		if(oldVersions == null || oldVersions.ads == null)
		{
			return true;
		}
		if(!oldVersions.ads.Equals(newVersions.ads)){
			return true;
		}
		return false;
	}

	private void goToUpgrade(){
		Application.OpenURL(newVersions.upgradeUrl);
		Application.Quit();
	}

	private void cancelUpgrade(){
		Application.Quit();
	}
	/// <summary>
	/// The system language name in lower case plus ".dat"; English gives "english.dat".
	/// </summary>
	private string getLanguageFileName(){
		return Application.systemLanguage.ToString().ToLower() + ".dat";
	}
}
