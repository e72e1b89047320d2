/*
 * Plays four story pages in order, each fading a background in and out, advancing on a tap or, for
 * the first page, a one-second timer. After the last page it loads the menu if the hero has stars
 * for map00, otherwise the guide map in the playing scene. A StoryState value tracks the fade so
 * taps during a fade are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryViewComponent : MonoBehaviour
{
    public UIStoryBgComponent bgComponent;
    public TitleTextComponent storyText;

    private UIButton bgButton;
    private List<string> stories = new List<string>();
    private StoryState state = StoryState.HIDDEN;
    private enum StoryState
    {
        SHOWING,
        SHOWN,
        HIDING,
        HIDDEN
    }

    // Use this for initialization
    void Start ()
    {
        bgButton = GetComponent(typeof(UIButton)) as UIButton;
        bgButton.scriptWithMethodToInvoke = this;
        bgButton.methodToInvoke = "bgButtonOnClick";

        //story1， 2， 3， 4
        stories.Add("story1");
        stories.Add("story2");
        stories.Add("story3");
        stories.Add("story4");

        state = StoryState.HIDDEN;

        // The first page is shown one second after Start without a tap.
        Invoke("bgButtonOnClick", 1f);
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    private void bgButtonOnClick()
    {
        switch (state)
        {
            case StoryState.HIDDEN:
                // Each page is removed from the queue as it is shown, so stories[0] is always the
                // next unseen page.
                bgComponent.loadStoryBg(stories[0]);
                LanguagePackageComponent.getLanguageComponent().setTextWithKey(storyText, "story.text." + stories[0]);
                stories.RemoveAt(0);
                StartCoroutine(showStory());
                break;
            case StoryState.HIDING:
                break;
            case StoryState.SHOWING:
                break;
            case StoryState.SHOWN:
                StartCoroutine(hideStory());
                break;
        }
    }

    private IEnumerator showStory()
    {
        state = StoryState.SHOWING;
        // Fade-in takes eleven steps 0.1 s apart, about 1.1 s; fade-out uses 0.05 s steps.
        for (int i = 0; i <= 10; i++)
        {
            bgComponent.setAlpha(i * 0.1f);
            yield return new WaitForSeconds(0.1f);
        }

        state = StoryState.SHOWN;
    }

    private IEnumerator hideStory()
    {
        LanguagePackageComponent.getLanguageComponent().setText(storyText, string.Empty);

        state = StoryState.HIDING;
        for (int i = 10; i >= 0; i--)
        {
            bgComponent.setAlpha(i * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }

        state = StoryState.HIDDEN;

        if (stories.Count == 0)
        {
            if(Constrant.currentInfo.hero.map_stars.ContainsKey("map00"))
            {
                Application.LoadLevel(Constrant.MenuSceneName);
            }
            else
            {
                Constrant.CurrentMap = Constrant.maps.guide;
                Application.LoadLevel(Constrant.PlayingSceneName);
            }
        }
        else
        {
            // With pages left, state is already HIDDEN, so this call shows the next page at once.
            bgButtonOnClick();
        }
    }
}
