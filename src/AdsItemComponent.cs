/*
 * Shows one advertisement entry as a clickable image. The caller passes the ad record and an
 * already loaded texture to init, which stores the record, sets the sprite's texture and binds the
 * background button to bgButtonOnClick. A click plays the button sound, starts a coroutine that
 * reports the click to the record's bak_url, and opens the record's desc as a URL.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AdsItemComponent : MonoBehaviour
{
    public UIButton bgButton;
    public SimpleSprite imageSprite;

    /// <summary>
    /// Set only by init, and read by both the click handler and loadData, so init must run before
    /// either.
    /// </summary>
    private AdsData data;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void init(AdsData thedata, Texture2D texture2d)
    {
        data = thedata;
        imageSprite.SetTexture(texture2d);
        bgButton.scriptWithMethodToInvoke = this;
        // The handler is bound by its name as a string, so renaming bgButtonOnClick breaks the
        // click without a compile error.
        bgButton.methodToInvoke = "bgButtonOnClick";

    }

    private void bgButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);

        GameAPIComponent apiComponent = new GameAPIComponent();
        StartCoroutine(apiComponent.commitAdsClicked(data.bak_url));

        Application.OpenURL(data.desc);
    }

    private IEnumerator loadData()
    {
        var filePath = Utility.getDataFilePath(data.picSml);

        if (!File.Exists(filePath))
        {
            GameAPIComponent apiComponent = new GameAPIComponent();
            yield return StartCoroutine(apiComponent.downLoadMapPackage(data.picSml));
        }

        if (File.Exists(filePath))
        {
            var www = new WWW("file://" + filePath);

            yield return www;

            if (www.error == null)
            {
                this.imageSprite.SetTexture(www.texture);
                www.Dispose();
                www = null;
            }
            else
            {
                Debug.LogError("file://" + filePath + " not found!");
            }
        }
    }
}
