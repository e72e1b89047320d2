/*
 * Drives the loading screen. On start it shows a random localized tip. Each frame it copies the
 * shared Constrant.LoadingProgressValue into the progress bar. When the bar first reaches 1, it
 * routes the background button to close and starts blinking the touch hint. Closing shows the
 * buffer view, destroys this object and unloads unused assets. Start and Update both do nothing
 * when there is no current map and no daily task.
 */
using UnityEngine;

public class ChangingViewComponent : MonoBehaviour {

    public UIProgressBar progressBar;		// 进度条
    public UIButton bgButton;			// 背景按钮
    public TitleTextComponent tipText;		// 提示
    public TitleTextComponent touchText;		// 触摸提示
    private bool finishLoad;			// 加载完成标识
	
    private void Start() {
        if (Constrant.CurrentMap == null && !Constrant.isDailyTask) {
            return;
        }
        showTip();
        // Resets the shared progress to 0, so a value left at 1 by an earlier load cannot finish
        // this screen on its first frame.
        Constrant.LoadingProgressValue = 0;
    }
	
	// Update is called once per frame
    private void Update() {
        if (Constrant.CurrentMap == null && !Constrant.isDailyTask) {
            return;
        }
        progressBar.Value = Constrant.LoadingProgressValue;
        // finishLoad makes touchAble run once; without it every later frame would start another
        // flash loop.
        if (!finishLoad && progressBar.Value == 1) {
            finishLoad = true;
            touchAble();
        }
    }

    private void touchAble() {
        bgButton.scriptWithMethodToInvoke = this;
        bgButton.methodToInvoke = "close";
        flash();
    }

    private void flash() {
        if (touchText.Text.Equals(string.Empty)) {
            touchText.GetComponent<SpriteText>().characterSize = 36f;
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(touchText, "map.passt.touch");
        } else {
            LanguagePackageComponent.getLanguageComponent().setText(touchText, string.Empty);
        }
        // Re-schedules itself every 0.5 s, so the hint alternates between its text and empty until
        // the object is destroyed.
        Invoke("flash", 0.5f);
    }

    private void close() {
        SceneManager.getSceneManager().showBufferView();
        Object.Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    private void showTip() {
        // The int overload of Random.Range excludes the upper bound, so id runs from 1 to 20. Ids
        // below 10 get a leading zero: 7 gives "tip.text.07" and 12 gives "tip.text.12".
        int id = Random.Range(1, 21);
        string tipKey;
        if (id < 10) {
            tipKey = "tip.text.0" + id;
        } else {
            tipKey = "tip.text." + id;
        }
        if (Constrant.isDailyTask) {
            tipKey = "tip.text.99";
        }
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(tipText, tipKey);
    }
}
