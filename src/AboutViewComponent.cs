using UnityEngine;

public class AboutViewComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The close handler is wired only after a one-second delay, so earlier taps reach no
		// handler here.
		Invoke("touchAble", 1);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void touchAble(){
		UIButton button = GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "closeButtonOnClick";
	}
	
	private void closeButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		MenuManager.getMenuManager().hideAboutView();
	}
}
