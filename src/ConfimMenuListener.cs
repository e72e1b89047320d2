/*
 * Runs a two-button confirm dialog. init stores, for each button, which MonoBehaviour and method
 * name to call. It routes both buttons to this component's handlers and sets the localized button
 * and content text. Each handler plays the click sound, calls the stored method by name if one was
 * given, and then destroys the dialog. init must be called before a button is pressed. The first
 * overload sets no cancel target, so with it cancel only closes the dialog.
 */
using UnityEngine;

public class ConfimMenuListener : MonoBehaviour {

    // 确认
    public UIButton confirmButton;
    public TitleTextComponent confirmText;
    // 取消
    public UIButton cancelButton;
    public TitleTextComponent cancelText;
    // 文本
    public TitleTextComponent contentText;


    /// <summary>
    /// Targets are called by name through MonoBehaviour.Invoke, so the string must name a method on
    /// that script. A null script or null name skips the call.
    /// </summary>
    private MonoBehaviour confirmScript;
    private string confirmMethod;
    private MonoBehaviour cancelScript;
    private string cancelMethod;

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
    }

    /// <summary>
    /// Confirm-only overload: cancelScript and cancelMethod stay unset. When parms is given, it is
    /// passed as format parameters for the content key.
    /// </summary>
    public void init(MonoBehaviour confirmListener, string confirmMeth, string key, string[] parms) {
        confirmScript = confirmListener;
        confirmMethod = confirmMeth;
        // 确认
        confirmButton.scriptWithMethodToInvoke = this;
        confirmButton.methodToInvoke = "confirmButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(confirmText, "message.text.confirm");
        // 取消
        cancelButton.scriptWithMethodToInvoke = this;
        cancelButton.methodToInvoke = "cancelButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(cancelText, "message.text.cancel");
        // 内容
        if (parms == null) {
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, key);
        } else {
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, key, parms);
        }
    }

    public void init(MonoBehaviour confirmListener, string aconfirmMeth, MonoBehaviour cancelListener, string acancelMethod, string key, string[] parms) {
        confirmScript = confirmListener;
        confirmMethod = aconfirmMeth;
        cancelScript = cancelListener;
        cancelMethod = acancelMethod;
        // 确认
        confirmButton.scriptWithMethodToInvoke = this;
        confirmButton.methodToInvoke = "confirmButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(confirmText, "message.text.confirm");
        // 取消
        cancelButton.scriptWithMethodToInvoke = this;
        cancelButton.methodToInvoke = "cancelButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(cancelText, "message.text.cancel");
        // 内容
        if (parms == null) {
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, key);
        } else {
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, key, parms);
        }
    }

    private void confirmButtonOnClick() {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        if (confirmScript != null && confirmMethod != null) {
            // The call is scheduled on the target script rather than on this dialog, so destroying
            // this object just after does not cancel it.
            confirmScript.Invoke(confirmMethod, 0);
        }
        // The dialog is destroyed whether or not a callback was set, so it closes on either
        // button.
        Object.Destroy(gameObject);
    }

    private void cancelButtonOnClick() {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        if (cancelScript != null && cancelMethod != null) {
            cancelScript.Invoke(cancelMethod, 0);
        }
        Object.Destroy(gameObject);
    }
}
