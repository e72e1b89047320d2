/*
 * Pause overlay whose three buttons are wired by method name in Start. Resume hides the overlay.
 * Retry and quit first show a confirm menu, which calls back replay or quit by name. Replay
 * resumes the game before reloading the playing scene. Quit clears the daily-task flag, loads the
 * menu scene, then unloads unused assets.
 */
using UnityEngine;

public class PauseViewComponent : MonoBehaviour {

	public UIButton playButton;
	public UIButton retryButton;
	public UIButton menuButton;

	// Use this for initialization
	void Start () {
		playButton.scriptWithMethodToInvoke = this;
		playButton.methodToInvoke = "playButtonOnClick";
		retryButton.scriptWithMethodToInvoke = this;
		retryButton.methodToInvoke = "retryButtonOnClick";
		menuButton.scriptWithMethodToInvoke = this;
		menuButton.methodToInvoke = "menuButtonOnClick";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void playButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		SceneManager.getSceneManager().resume();
		MenuManager.getMenuManager().hidePauseView();
	}
	
	private void retryButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// The confirm menu invokes replay on this object by its name, so renaming replay breaks
		// retry.
		MenuManager.getMenuManager().showConfirmMenu(this,"replay","message.replay.confirm");
	}
	private void replay(){
		MenuManager.getMenuManager().hideConfirmMenu();
		SceneManager.getSceneManager().resume();
		Application.LoadLevel(Constrant.PlayingSceneName);
	}
	
	private void menuButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// During the guide, the menu button only plays its click sound.
		if(SceneManager.getSceneManager().isGuide){
			return ;
		}
		MenuManager.getMenuManager().showConfirmMenu(this,"quit","message.quit.confirm");
	}
	private void quit(){
		MenuManager.getMenuManager().hideConfirmMenu();
		Constrant.isDailyTask = false;
		Application.LoadLevel(Constrant.MenuSceneName);
		Resources.UnloadUnusedAssets();
	}
}
