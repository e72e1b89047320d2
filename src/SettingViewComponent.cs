/*
 * Settings panel. Start wires every control to a handler by method name, sets the toggles and
 * radio buttons from Constrant.settingInfo, and fills the localized labels. Each handler plays a
 * click sound, changes the setting directly or through AudioManager, and then persists it with
 * Utility.saveSettingInfo. Clear and delete go through a confirm menu that is handed this
 * component and a callback name, and both callbacks end by quitting the application.
 */
using UnityEngine;

public class SettingViewComponent : MonoBehaviour {
	
	public UIButton closeButton;
	public UIStateToggleBtn soundButton;
	public UIStateToggleBtn musicButton;
	
	public TitleTextComponent titleText;
	
	public UIRadioBtn highQualityButton;
	public TitleTextComponent highQualityText;
	
	public UIRadioBtn lowQualityButton;
	public TitleTextComponent lowQualityText;
	
	public UIButton clearButton;
	public TitleTextComponent clearText;
	
	public UIButton deleteUserButton;
	public TitleTextComponent deleteText;
	
	public UIButton moreButton;
	public UIButton aboutButton;
	
	public TitleTextComponent uidText;
	
	// Use this for initialization
	void Start () {

		// UIButton calls the handler named in methodToInvoke on scriptWithMethodToInvoke. Each
		// string must therefore exactly match a private method below, and renaming a handler
		// breaks its button without any compile error.
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "closeButtonOnClick";
		
		soundButton.scriptWithMethodToInvoke = this;
		soundButton.methodToInvoke = "soundButtonOnClick";
		if(Constrant.settingInfo.soundOn){
			// On these toggles, state 0 is the "on" look and 1 the "off" look, the same mapping
			// the click handlers use.
			soundButton.SetState(0);
		}else {
			soundButton.SetState(1);	
		}
		
		highQualityButton.scriptWithMethodToInvoke = this;
		highQualityButton.methodToInvoke = "highQualityButtonOnClick";
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(highQualityText,"setting.text.high");
		
		lowQualityButton.scriptWithMethodToInvoke = this;
		lowQualityButton.methodToInvoke = "lowQualityButtonOnClick";
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(lowQualityText,"setting.text.low");
		
		// A quality of true selects high. The two radio buttons are always set to opposite states.
		if(Constrant.settingInfo.quality){
			highQualityButton.SetState(0);
			lowQualityButton.SetState(1);
		}else {
			highQualityButton.SetState(1);
			lowQualityButton.SetState(0);
		}
		
		
		musicButton.scriptWithMethodToInvoke = this;
		musicButton.methodToInvoke = "musicButtonOnClick";
		if(Constrant.settingInfo.musicOn){
			musicButton.SetState(0);
		}else {
			musicButton.SetState(1);	
		}
		
		clearButton.scriptWithMethodToInvoke = this;
		clearButton.methodToInvoke = "clearButtonOnClick";
		LanguagePackageComponent.getLanguageComponent().setText(clearText,"Clear Assets");
		// Scaling to zero hides the button while it stays active and wired. The delete button
		// below is hidden the same way.
		clearButton.transform.localScale = Vector3.zero;
		
		deleteUserButton.scriptWithMethodToInvoke = this;
		deleteUserButton.methodToInvoke = "deleteButtonOnClick";
		LanguagePackageComponent.getLanguageComponent().setText(deleteText,"Delete user");
		deleteUserButton.transform.localScale = Vector3.zero;
		
		// When ads are off, the button is deactivated outright instead of being wired.
		if(Constrant.showAds){
			moreButton.scriptWithMethodToInvoke = this;
			moreButton.methodToInvoke = "moreButtonOnClick";
		}else{
			moreButton.gameObject.SetActive(false);
		}
		
		aboutButton.scriptWithMethodToInvoke = this;
		aboutButton.methodToInvoke = "aboutButtonOnClick";
		
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText,"setting.text.title");
		// The user id is passed as an extra argument, filling the localized "setting.text.uid"
		// string.
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(uidText,"setting.text.uid",Constrant.currentInfo.uid);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void closeButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// This only deactivates the object. Unity runs Start once per component, so re-enabling
		// the panel does not run the setup above again.
		gameObject.SetActive(false);
	}
	
	private void highQualityButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		Constrant.settingInfo.quality = true;
		Utility.saveSettingInfo();
		
	}
	
	private void lowQualityButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		Constrant.settingInfo.quality = false;
		Utility.saveSettingInfo();
	}
	
	/// <summary>
	/// Sets the detail flag and saves it, following the same pattern as the quality handlers. Start
	/// wires no button to this method or the next one.
	/// </summary>
	private void showDetailButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		Constrant.settingInfo.detail = true;
		Utility.saveSettingInfo();
	}
	
	private void hideDetailButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		Constrant.settingInfo.detail = false;
		Utility.saveSettingInfo();
	}
	
	/// <summary>
	/// The branch reads soundOn but this method never assigns it. The value that saveSettingInfo
	/// stores is whatever the AudioManager mute/open calls leave in settingInfo. The music handler
	/// below works the same way.
	/// </summary>
	private void soundButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		if(Constrant.settingInfo.soundOn){
			AudioManager.getAudioManager().muteSoundEffect();
			soundButton.SetState(1);
		}else{
			AudioManager.getAudioManager().openSoundEffect();
			soundButton.SetState(0);
		}
		Utility.saveSettingInfo();
	}
	
	private void musicButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		if(Constrant.settingInfo.musicOn){
			AudioManager.getAudioManager().muteBgMusic();
			musicButton.SetState(1);
		}else{
			AudioManager.getAudioManager().openBgMusic();
			musicButton.SetState(0);
		}
		Utility.saveSettingInfo();
	}
	
	private void clearButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// Passes this component and the name "doClearData" so the confirm menu can call back into
		// the method below.
		MenuManager.getMenuManager().showConfirmMenu(this,"doClearData","message.cleardata.confirm");
	}
	
	private void deleteButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// Uses the same confirmation message key as the clear action, with "doDeleteUser" as the
		// callback.
		MenuManager.getMenuManager().showConfirmMenu(this,"doDeleteUser","message.cleardata.confirm");
	}
	
	private void doClearData(){
		Utility.clearCurrentGameInfo();
		Application.Quit();
	}
	
	private void doDeleteUser(){
		GameAPIComponent apiComponent = new GameAPIComponent();
		// GameAPIComponent is created with new, and this MonoBehaviour's StartCoroutine drives its
		// deleteUser enumerator. Application.Quit follows straight after starting it.
		StartCoroutine(apiComponent.deleteUser());
		Application.Quit();
	}
	
	private void moreButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		MenuManager.getMenuManager().showListAdsView();
		// The target view is shown before the settings view is hidden, which is the same order as
		// in the about handler.
		MenuManager.getMenuManager().hideSettingView();
	}
	
	private void aboutButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		MenuManager.getMenuManager().showAboutView();
		MenuManager.getMenuManager().hideSettingView();
	}
}
