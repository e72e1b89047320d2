/*
 * Full-screen advertisement popup. init stores the ad record and starts loading its large image,
 * downloading the file first when it is not on disk, and both buttons are bound only after the
 * image has loaded. Close and background clicks each store the current time under the ad's id in
 * the local data's ads map and save it. Close then hides the view, while the background click also
 * reports the click to bak_url and opens the record's desc as a URL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class BigAdsViewComponent : MonoBehaviour
{
    public UIButton closeButton;
    public UIButton bgButton;
    public UIAdsComponent adsComponent;

    private AdsData adsData;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void init(AdsData theData)
    {
        adsData = theData;
        StartCoroutine(loadAdsImage());
    }

    private IEnumerator loadAdsImage()
    {
        var filePath = Utility.getDataFilePath(adsData.picBig);

        if (!File.Exists(filePath))
        {
            GameAPIComponent apiComponent = new GameAPIComponent();
            yield return StartCoroutine(apiComponent.downLoadMapPackage(adsData.picBig));
        }

        // The buttons are bound after this coroutine finishes, so their handlers are not attached
        // while the image is still loading.
        yield return StartCoroutine(adsComponent.loadImage(filePath));
        bgButton.scriptWithMethodToInvoke = this;
        bgButton.methodToInvoke = "bgButtonOnClick";
        closeButton.scriptWithMethodToInvoke = this;
        closeButton.methodToInvoke = "closeButtonOnClick";
    }

    private void closeButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);

        // Checks the key first so that closing again replaces the stored time instead of adding
        // the same id a second time.
        if (Constrant.localData.ads.ContainsKey(adsData.id))
        {
            Constrant.localData.ads[adsData.id] = DateTime.Now;
        }
        else
        {
            Constrant.localData.ads.Add(adsData.id, DateTime.Now);
        }

        Utility.saveLocalUserData();
        MenuManager.getMenuManager().hideBigAdsView();
    }

    private void bgButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);

        GameAPIComponent apiComponent = new GameAPIComponent();
        StartCoroutine(apiComponent.commitAdsClicked(adsData.bak_url));

        if (Constrant.localData.ads.ContainsKey(adsData.id))
        {
            Constrant.localData.ads[adsData.id] = DateTime.Now;
        }
        else
        {
            Constrant.localData.ads.Add(adsData.id, DateTime.Now);
        }

        Utility.saveLocalUserData();
        Application.OpenURL(adsData.desc);
    }
}
