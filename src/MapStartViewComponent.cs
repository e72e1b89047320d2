/*
 * Shows the pre-battle panel for Constrant.CurrentMap: its id, a pass-condition text chosen from
 * the map data, a start button and a background button that closes the panel. Pressing start
 * searches the map list for the art group that contains the current map. If that group has pending
 * art resources, the player is asked to confirm a download, which opens the download view with
 * loadPlayingScene as its callback. Otherwise the battle scene loads directly. Handlers are wired
 * by method name strings, so renaming them requires updating those strings.
 */
using UnityEngine;

/// <summary> 
/// 地图出战界面
/// </summary>
public class MapStartViewComponent : MonoBehaviour {
    
    //==========================================================
    //UI元素
    //==========================================================
	public TitleTextComponent passText; //通过说明文本
	public UIButton startButton;//出战按钮
	public TitleTextComponent mapidText;//地图编号文本
    
    /// <summary>
    /// Taken from this same GameObject, so the whole panel acts as a close button behind the start
    /// button.
    /// </summary>
    private UIButton bgButton; //界面背景按钮，哪里都可以点击

	void Start () {
		
		bgButton = GetComponent<UIButton>();
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "bgButtonOnClick";

		LanguagePackageComponent.getLanguageComponent().setText(mapidText,Constrant.CurrentMap.mapid);
		startButton.scriptWithMethodToInvoke = this;
		startButton.methodToInvoke = "startButtonOnClick";
		
		//通过说明文本
		if(!string.IsNullOrEmpty(Constrant.CurrentMap.base_name)){ //防守地图
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(passText,"map.pass.defense");
		}else if(Constrant.CurrentMap.m_passtime >0 ){   //活下来地图
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(passText,"map.pass.time");
		}else if(Constrant.PassCond_KILLNUM.Equals(Constrant.CurrentMap.passid)){ //杀怪
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(passText,"map.pass.killnum");
		}else{ //杀boss
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(passText,"map.pass.killall");
		}
	} 
	
	void Update () {
		
	}

	//=====================================================
	//UI库调用
	//=====================================================

    private void bgButtonOnClick() {
        MenuManager.getMenuManager().hideMapStartView();
    }
	
    //=====================================================
    //内部调用
    //=====================================================

    private void startButtonOnClick() {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		int index_art = 1;
		// Only the group that contains the current map is checked; if its resource list is null or
		// empty, the search continues and the battle scene loads.
		foreach(ArtData art in Constrant.maps.arts){
			foreach(MapData map in art.maps){
				if(Constrant.CurrentMap.mapid.Equals(map.mapid)){
					var assets = Utility.getArtResource(art);
					if(assets != null && assets.Count >0 ){
						// The confirm menu calls downloadAsset by name on this component if the
						// player accepts.
						MenuManager.getMenuManager().showConfirmMenu(this,"downloadAsset","art.need.download",null);
						return;
					}
				}
			}
			index_art++;
		}

        loadPlayingScene();
    }
	
	/// <summary>
	/// Repeats the same search so the 1-based group number can be passed as the argument of the
	/// download message. For example, the second group gives "2".
	/// </summary>
	private void downloadAsset(){
		int index_art = 1;
		foreach (ArtData art in Constrant.maps.arts) {
			foreach (MapData map in art.maps) {
				if (Constrant.CurrentMap.mapid.Equals (map.mapid)) {
					var assets = Utility.getArtResource (art);
					if (assets != null && assets.Count > 0) {
						// loadPlayingScene is passed by name as the callback once the download
						// finishes.
						MenuManager.getMenuManager().showAssetDownView ("download.text.artasset", new string[]{ index_art.ToString () } , this, "loadPlayingScene",string.Empty, assets);
						return;
					}
				}
			}
			index_art++;
		}
	}

    /// <summary>
    /// 跳转至游戏场景载入
    /// </summary>
    private void loadPlayingScene()
    {
        Application.LoadLevel(Constrant.PlayingSceneName);
    }
}
