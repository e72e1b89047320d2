/*
 * Runs the daily challenge entry: it counts how many of the three daily difficulties are left,
 * shows a tip at most once per day, and opens a panel of easy, normal and hard buttons. Picking a
 * difficulty stores it in Constrant.dailyDifficultyFactor and starts getServiceMapData, which
 * fetches the daily map and sets Constrant.CurrentMap and isDailyTask. getDownLoadDailyDataInfo
 * then collects every referenced asset not yet on disk. With nothing missing, the playing scene
 * loads at once; otherwise the asset download view opens with startApplacation as a callback.
 * Fetch failures show a confirm dialog whose callbacks clear isDailyTask.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChallengeViewComponent :MonoBehaviour
{
	
	public UIButton bgButton;
	
	public UIButton dailyButton;
	
	/// <summary>
	/// Tracks whether the difficulty panel is open; dailyButtonOnClick flips it.
	/// </summary>
	private bool dailyShow=false;
	
	public GameObject countObj;
	
	public TitleTextComponent countText;
	
	public UIButton easyButton;
	
	public TitleTextComponent easyText;
	
	public UIButton middleButton;
	
	public TitleTextComponent middleText;
	
	public UIButton hardButton;
	
	public TitleTextComponent hardText;
	
	public UIButton tipButton;
	
	public TitleTextComponent tipText;
	
	private GameAPIComponent apiComponent=new GameAPIComponent();
	
	void Start(){
		if(Constrant.currentInfo!=null){
			// Heroes below level 3 never see this entry, because its object is destroyed. If
			// currentInfo is null, nothing is initialised and no button is wired.
			if(Constrant.currentInfo.hero.level<3){
				Destroy(this.gameObject);
			}else{
				init();
			}
		}
	}
	
	void Update(){
		
	}
	
	private void init(){
		dailyShow=false;
		// Starts at 3 and drops by one for each difficulty found in difficultyCompleted; for
		// example, easy and hard done leaves 1. A missing dailyMap or list counts as none
		// completed.
		int remain=3;
		
		if(Constrant.currentInfo.hero.dailyMap==null||Constrant.currentInfo.hero.dailyMap.difficultyCompleted==null){
			remain=3;
		}else{
			if(Constrant.currentInfo.hero.dailyMap.difficultyCompleted.Contains(Constrant.DifficultyEasy))				
				remain--;
			if(Constrant.currentInfo.hero.dailyMap.difficultyCompleted.Contains(Constrant.DifficultyNormal))
					remain--;
			if(Constrant.currentInfo.hero.dailyMap.difficultyCompleted.Contains(Constrant.DifficultyHard))
						remain--;
		}
		// The counter badge is hidden once all three difficulties are done.
		if(remain>0){
			countObj.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setText(countText,remain+"");
		}else{
			countObj.SetActive(false);
		}
		
		dailyButton.scriptWithMethodToInvoke=this;
		dailyButton.methodToInvoke="dailyButtonOnClick";
		
		tipButton.scriptWithMethodToInvoke=this;
		tipButton.methodToInvoke="tipButtonOnClick";
		
		showTip();
	}
	
	/// <summary>
	/// Completed difficulties get state 3 and are disabled; the rest get click handlers. It runs on
	/// every panel open, so it reflects dailyMap as it stands at that moment.
	/// </summary>
	private void initItems(){
		List<string> dailyCompleted=(Constrant.currentInfo.hero.dailyMap==null||Constrant.currentInfo.hero.dailyMap.difficultyCompleted==null)
			?new List<string>()
			:new List<string>(Constrant.currentInfo.hero.dailyMap.difficultyCompleted);
		if(dailyCompleted.Contains(Constrant.DifficultyEasy)){
			easyButton.SetState(3);
			easyButton.controlIsEnabled=false;
		}else{
			easyButton.scriptWithMethodToInvoke=this;
			easyButton.methodToInvoke="easyButtonOnClick";
		}
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(easyText,"challenge.text.easy");
		
		if(dailyCompleted.Contains(Constrant.DifficultyNormal)){
			middleButton.SetState(3);
			middleButton.controlIsEnabled=false;
		}else{
			middleButton.scriptWithMethodToInvoke=this;
			middleButton.methodToInvoke="middleButtonOnClick";
		}
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(middleText,"challenge.text.middle");
		
		if(dailyCompleted.Contains(Constrant.DifficultyHard)){
			hardButton.SetState(3);
			hardButton.controlIsEnabled=false;
		}else{
			hardButton.scriptWithMethodToInvoke=this;
			hardButton.methodToInvoke="hardButtonOnClick";
		}
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(hardText,"challenge.text.hard");
		
	}
	
	/// <summary>
	/// Opening the panel activates bgButton and rebuilds the items; closing only hides bgButton.
	/// </summary>
	private void dailyButtonOnClick(){
		if(dailyShow){
			bgButton.gameObject.SetActive(false);
		}else{
			bgButton.gameObject.SetActive(true);
			initItems();
		}
		dailyShow=!dailyShow;
	}
	
	/// <summary>
	/// Dismissing the tip stamps the current time, which restarts the 24-hour wait checked in
	/// showTip.
	/// </summary>
	private void tipButtonOnClick(){
		DateTime now=DateTime.Now;
		DateTime reference=new DateTime(1970,1,1);
		// Milliseconds from 1970-01-01 to the local clock time, on the same scale that showTip
		// compares against.
		double currentTime=now.Subtract(reference).TotalMilliseconds;
		Constrant.localData.lastdailytip=currentTime;
		Utility.saveLocalUserData();
		
		tipButton.gameObject.SetActive(false);
	}
	
	private void showTip(){
		DateTime now=DateTime.Now;
		DateTime reference=new DateTime(1970,1,1);
		double currentTime=now.Subtract(reference).TotalMilliseconds;
		
		// A stored value below 1 means no tip time was ever recorded, so the tip shows at once and
		// a stamp is saved.
		if(Constrant.localData.lastdailytip<1){
			tipButton.gameObject.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(tipText,"challenge.enter.text");
			Constrant.localData.lastdailytip=currentTime;
			Utility.saveLocalUserData();
		}else{
			// 24*3600000 ms is 24 hours. A stamp 25 hours old (90,000,000 ms) shows the tip again
			// and resets the stamp; a stamp 23 hours old keeps it hidden. Showing also stamps, so
			// the tip appears at most once per 24 hours even if it isn't dismissed.
			if((currentTime-Constrant.localData.lastdailytip)>24*3600000){
				tipButton.gameObject.SetActive(true);
				LanguagePackageComponent.getLanguageComponent().setTextWithKey(tipText,"challenge.enter.text");
				Constrant.localData.lastdailytip=currentTime;
				Utility.saveLocalUserData();
			}else{
				tipButton.gameObject.SetActive(false);
			}
		}
	}
	
	private void easyButtonOnClick(){
		// The waiting view stays up until getServiceMapData hides it on failure or
		// getDownLoadDailyDataInfo hides it after the asset check.
		Constrant.dailyDifficultyFactor="easy";
		StartCoroutine(getServiceMapData());
		MenuManager.getMenuManager().showWaitingView();
	}
	
	private void middleButtonOnClick(){
		Constrant.dailyDifficultyFactor="normal";
		StartCoroutine(getServiceMapData());
		MenuManager.getMenuManager().showWaitingView();
	}
	
	private void hardButtonOnClick(){
		Constrant.dailyDifficultyFactor="hard";
		StartCoroutine(getServiceMapData());
		MenuManager.getMenuManager().showWaitingView();
	}
	
	private void showChallengeItems(){
		StartCoroutine(getServiceMapData());
	}
	//地图解析错误回调
	public void netErroCallBack(){
		Constrant.isDailyTask = false;
	}
	public IEnumerator getServiceMapData() {
		// A failed request and a successful one with a null result end in the same confirm dialog,
		// with both callbacks set to netErroCallBack.
		yield return StartCoroutine(apiComponent.getDailyTaskMap());
		if (apiComponent.isSuccess == true) {
			
			// This is an explicit cast, so a null result passes on to the null check below, while
			// a result of another type throws.
			Constrant.dailyTaskData=(dailyTaskData)apiComponent.result;
			if(Constrant.dailyTaskData==null){
				MenuManager.getMenuManager().showConfirmMenu(this,"netErroCallBack",this,"netErroCallBack","network.connect.faild");
				MenuManager.getMenuManager().hideWaitingView();
			}else{
				
				Constrant.CurrentMap=Constrant.dailyTaskData.mapdata;
				// isDailyTask is set before the asset check, so the flag is already on whichever
				// way the scene gets loaded.
				Constrant.isDailyTask=true;
				getDownLoadDailyDataInfo(Constrant.CurrentMap);
				
			}
			
		}else{
			
			MenuManager.getMenuManager().showConfirmMenu(this,"netErroCallBack",this,"netErroCallBack","network.connect.faild");
			MenuManager.getMenuManager().hideWaitingView();
		}

	}
	/// <summary>
	/// Called directly when no asset is missing, and handed to the download view by name otherwise.
	/// </summary>
	public void startApplacation() {
		Application.LoadLevel(Constrant.PlayingSceneName);
	}
	
	public void endApplacation() {
		
	}
	/// <summary>
	/// Gathers, with no duplicates, every asset the map names that isAssetFileExistInLocal reports
	/// as missing: the map asset, the base asset, each door asset and the enemy assets of every
	/// wave. It then loads the scene or passes the list to the download view.
	/// </summary>
	public void getDownLoadDailyDataInfo(MapData themapData) {
		List<string> assets = new List<string>();
		if (string.IsNullOrEmpty(themapData.asset) == false) {
			if (Utility.isAssetFileExistInLocal(themapData.asset) == false) {
				if (assets.Contains(themapData.asset) == false) {
					Debug.LogError("Need Download :" + themapData.asset);
					assets.Add(themapData.asset);
				}
				
			}
		}
		if (string.IsNullOrEmpty(themapData.base_asset) == false) {
			if (Utility.isAssetFileExistInLocal(themapData.base_asset) == false) {
				if (assets.Contains(themapData.base_asset) == false) {
					Debug.LogError("Need Download :" + themapData.base_asset);
					assets.Add(themapData.base_asset);
				}
			}
		}
		if (themapData.doors != null) {
			foreach (DoorInfo dInfo in themapData.doors) {
				// A door with no asset name is logged and skipped rather than queued.
				if (string.IsNullOrEmpty(dInfo.asset)) {
					Debug.LogError("The Map:" + themapData.mapid + "doors :" + dInfo.name + " not found!");
					continue;
				}
				if (Utility.isAssetFileExistInLocal(dInfo.asset)) {
					continue;
				}
				if (assets.Contains(dInfo.asset)) {
					continue;
				}
				assets.Add(dInfo.asset);
			}
		}
		
		// Each wave has four compose strings, all parsed the same way, but only compose1 also
		// follows an enemy's postsolider to its follow-up enemy.
		foreach (WaveData eveWaveData in themapData.waves) {
			// A compose string holds '&'-separated entries. Each entry must split on '|' into
			// exactly three parts or it is skipped silently; for example, an empty compose string
			// yields one empty entry, which is ignored.
			string[] enemies = eveWaveData.compose1.Split('&');
			foreach (string key in enemies) {
				string[] keyInfo = key.Split('|');
				if (keyInfo.Length != 3) {
					continue;
				}
				// An entry with an empty first or third part is logged with the map id, the wave
				// id and the raw entry, then skipped.
				if (string.IsNullOrEmpty(keyInfo[0]) == true || string.IsNullOrEmpty(keyInfo[2]) == true) {
					Debug.LogError(themapData.mapid + "-" + eveWaveData.id + "-" + key);
				} else {
					// The first part keys Constrant.baseInfo.enemies and the third is a 1-based
					// level, so "k|x|2" reads enemies["k"][1]. An unknown key, a non-numeric level
					// or an out-of-range level throws.
					EnemyData enemy = Constrant.baseInfo.enemies[keyInfo[0]][int.Parse(keyInfo[2]) - 1];
					if (string.IsNullOrEmpty(enemy.asset) == false) {
						if (Utility.isAssetFileExistInLocal(enemy.asset) == false) {
							if (assets.Contains(enemy.asset) == false) {
								Debug.Log(enemy.key +":"+ enemy.asset);
								assets.Add(enemy.asset);
							}
						}
					}
					// The follow-up enemy is enemies[postsolider][e_postlevel - 1], also 1-based.
					// Only this one step is followed; the follow-up's own postsolider is not.
					if (string.IsNullOrEmpty(enemy.postsolider) == false) {
						enemy = Constrant.baseInfo.enemies[enemy.postsolider][enemy.e_postlevel - 1];
						if (string.IsNullOrEmpty(enemy.asset) == false) {
							if (Utility.isAssetFileExistInLocal(enemy.asset) == false) {
								if (assets.Contains(enemy.asset) == false) {
									Debug.Log(enemy.key +":"+ enemy.asset);
									assets.Add(enemy.asset);
								}
							}
						}
					}
				}
			}
			enemies = eveWaveData.compose2.Split('&');
			foreach (string key in enemies) {
				string[] keyInfo = key.Split('|');
				if (keyInfo.Length != 3) {
					continue;
				}
				if (string.IsNullOrEmpty(keyInfo[0]) == true || string.IsNullOrEmpty(keyInfo[2]) == true) {
					Debug.LogError(themapData.mapid + "-" + eveWaveData.id + "-" + key);
				} else {
					EnemyData enemy = Constrant.baseInfo.enemies[keyInfo[0]][int.Parse(keyInfo[2]) - 1];
					if (string.IsNullOrEmpty(enemy.asset) == false) {
						if (Utility.isAssetFileExistInLocal(enemy.asset) == false) {
							if (assets.Contains(enemy.asset) == false) {
								Debug.Log(enemy.key+":" + enemy.asset);
								assets.Add(enemy.asset);
							}
						}
					}
				}
			}
			enemies = eveWaveData.compose3.Split('&');
			foreach (string key in enemies) {
				string[] keyInfo = key.Split('|');
				if (keyInfo.Length != 3) {
					continue;
				}
				if (string.IsNullOrEmpty(keyInfo[0]) == true || string.IsNullOrEmpty(keyInfo[2]) == true) {
					Debug.LogError(themapData.mapid + "-" + eveWaveData.id + "-" + key);
				} else {
					EnemyData enemy = Constrant.baseInfo.enemies[keyInfo[0]][int.Parse(keyInfo[2]) - 1];
					if (string.IsNullOrEmpty(enemy.asset) == false) {
						if (Utility.isAssetFileExistInLocal(enemy.asset) == false) {
							if (assets.Contains(enemy.asset) == false) {
								Debug.Log(enemy.key+":" + enemy.asset);
								assets.Add(enemy.asset);
							}
						}
					}
				}
			}
			enemies = eveWaveData.compose4.Split('&');
			foreach (string key in enemies) {
				string[] keyInfo = key.Split('|');
				if (keyInfo.Length != 3) {
					continue;
				}
				if (string.IsNullOrEmpty(keyInfo[0]) == true || string.IsNullOrEmpty(keyInfo[2]) == true) {
					Debug.LogError(themapData.mapid + "-" + eveWaveData.id + "-" + key);
				} else {
					EnemyData enemy = Constrant.baseInfo.enemies[keyInfo[0]][int.Parse(keyInfo[2]) - 1];
					if (string.IsNullOrEmpty(enemy.asset) == false) {
						if (Utility.isAssetFileExistInLocal(enemy.asset) == false) {
							if (assets.Contains(enemy.asset) == false) {
								Debug.Log(enemy.key+":" + enemy.asset);
								assets.Add(enemy.asset);
							}
						}
					}
				}
			}
		}
		
		// The waiting view is hidden on both branches; with an empty list the scene loads straight
		// away.
		if (assets.Count == 0) {
			MenuManager.getMenuManager().hideWaitingView();
			startApplacation();
			return;
		} else {
			// startApplacation and endApplacation are passed by name as the download view's
			// callbacks; endApplacation does nothing.
			MenuManager.getMenuManager().showAssetDownView("download.text.artasset", new string[]{""}, this, "startApplacation", "endApplacation", assets);
			MenuManager.getMenuManager().hideWaitingView();
		}
	}
	
	
}
