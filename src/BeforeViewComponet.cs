/*
 * Fades a story background in, shows the localized "before" story text, then lets a tap on this
 * object's UIButton, or a two-second timer, fade it out and load the menu scene.
 */
using System.Collections;
using UnityEngine;

public class BeforeViewComponet : MonoBehaviour
{
    public UIStoryBgComponent bgComponent;
    public TitleTextComponent storyText;

    // Use this for initialization
    void Start ()
    {
        Invoke("show", 0.1f);
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}

    private void show()
    {
        StartCoroutine(showStory());
    }

    private IEnumerator showStory()
    {
        // Eleven steps from alpha 0.0 to 1.0, 0.05 s apart, so the fade-in takes about 0.55 s.
        for (int i = 0; i <= 10; i++)
        {
            bgComponent.setAlpha(i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }

        LanguagePackageComponent.getLanguageComponent().setTextWithKey(storyText, "story.text.before");

        yield return new WaitForSeconds(1f);

        // The tap handler is attached only once the text has been shown for one second.
        UIButton bgButton = GetComponent(typeof(UIButton)) as UIButton;
        bgButton.scriptWithMethodToInvoke = this;
        bgButton.methodToInvoke = "bgButtonOnClick";

        Invoke("autoHide", 2f);
    }

    private IEnumerator hideStory()
    {
        LanguagePackageComponent.getLanguageComponent().setText(storyText, string.Empty);

        for (int i = 10; i >= 0; i--)
        {
            bgComponent.setAlpha(i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }

        Resources.UnloadUnusedAssets();

        Application.LoadLevel(Constrant.MenuSceneName);
    }

    private void autoHide()
    {
        bgButtonOnClick();
    }

    private void bgButtonOnClick()
    {
        UIButton bgButton = GetComponent(typeof(UIButton)) as UIButton;
        // Clearing the target script stops further taps from starting hideStory again.
        bgButton.scriptWithMethodToInvoke = null;

        StartCoroutine(hideStory());
    }
}
