/*
 * Shows a progress bar while a list of named assets downloads one at a time, then calls back into
 * the script that opened it. init stores the caller's method names, hides the close button and
 * starts the download coroutine. For the first name, the coroutine tries a local asset load and
 * then a map package download. On success it removes the name and counts it. If both fail it shows
 * a retry prompt and stops. Update blends the finished steps with the progress of the current
 * request.
 */
using UnityEngine;
using System.Collections;

public class AssetDownloadComponent : MonoBehaviour {

    public UIProgressBar progressBar;
    public TitleTextComponent titleText;
    public UIButton closeButton;
    private string titleKey;
    private System.Collections.Generic.List<string> targets;
    private float stepValue;
    private float progressValue;
    private int finishedCount;
    private float period;
    private MonoBehaviour callBackScript;
    private string callBackMthond;
    private string callBackCancelMthod;

    private GameAPIComponent apiComponent = new GameAPIComponent();

    void Start() {		      
    }

    void Update() {
        // apiComponent is set to null once every target is done, which stops these per-frame
        // writes so the bar stays at 1.
        if (apiComponent != null && apiComponent.progress < 1) {
            // With 4 targets stepValue is 0.25, so after 2 finished files and a current request at
            // 0.5 the bar reads 0.5 + 0.125 = 0.625.
            progressBar.Value = finishedCount * stepValue + stepValue * apiComponent.progress;
        }
    }

    public void init(MonoBehaviour callback, string method, string cancelMethod, string theTitleKey, string[] parameters, System.Collections.Generic.List<string> theTargets) {
        titleKey = theTitleKey;
        targets = theTargets;
        stepValue = 1.0f / targets.Count;
        callBackScript = callback;
        callBackMthond = method;
        callBackCancelMthod = cancelMethod;
        // The button calls this handler by name, so the private method must keep exactly that
        // name.
        closeButton.scriptWithMethodToInvoke = this;
        closeButton.methodToInvoke = "closeButtonOnClick";
        closeButton.gameObject.SetActive(false);
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText, titleKey, parameters);        
        StartCoroutine(startDownload());        
    }

    /// <summary>
    /// Called by name from the confirm menu; it resumes from the first name still in the list and
    /// keeps finishedCount.
    /// </summary>
    private void retry() {        
		StartCoroutine(startDownload());
	}

	
	private void cancel() {
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        callBackCancel();
	}

    private void closeButtonOnClick() {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        callBack();
	}

	private IEnumerator startDownload() {		        
        while (targets.Count > 0) {
            string filename = targets[0];
			yield return StartCoroutine(apiComponent.downLoadLocalAsset(filename));
			if (!apiComponent.isSuccess) {
				// The map package download is only tried when the local asset load reports
				// failure.
				yield return StartCoroutine(apiComponent.downLoadMapPackage(filename));
			    if (!apiComponent.isSuccess) {
					MenuManager.getMenuManager().showConfirmMenu(this, "retry", "network.connect.faild"); 
                    Constrant.DownDailyMapSuccess = false;
			        yield break;
			    }                    
			} 
            // Removing a name only after it succeeds is what lets retry pick up where the failure
            // happened.
            targets.RemoveAt(0);
            finishedCount ++; 
        }
        apiComponent = null;
        progressBar.Value = 1;
        callBack();
	}

    /// <summary>
    /// Invokes the caller's method by name with no delay, then hides the download view even when no
    /// callback was given.
    /// </summary>
    private void callBack(){
        if (callBackScript != null && !string.IsNullOrEmpty(callBackMthond)) {
            callBackScript.Invoke(callBackMthond, 0);
        }
        else {
            Debug.LogError("No Call Back:");
        }
		MenuManager.getMenuManager().hideAssetDownView();
    }

    private void callBackCancel() {
        if (callBackScript != null && !string.IsNullOrEmpty(callBackCancelMthod)) {
            callBackScript.Invoke(callBackCancelMthod, 0);
        }
        else {
            Debug.LogError("No Call Back:");
        }
        MenuManager.getMenuManager().hideAssetDownView();
    }
}
