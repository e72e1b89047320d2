/*
 * Scrollable list of ads, built when the view starts. For each ad record that has a small picture,
 * the image is downloaded if it is not on disk and read back through a file URL. An AdsItem row is
 * then added with that texture. A waiting view covers the loading, and the close button is bound
 * only after every record has been processed.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ListAdsViewComponent : MonoBehaviour
{
    public UIButton closeButton;
    public UIScrollList list;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(init());
    }

    // Update is called once per frame
    void Update()
    {
    }

    private IEnumerator init()
    {

        // With no ad info the list stays empty, but the close button is still bound below.
        if (Constrant.adsInfo != null)
        {
            MenuManager.getMenuManager().showWaitingView();

            foreach (AdsData data in Constrant.adsInfo)
            {
                if (data.picSml == null) continue;
                var filePath = Utility.getDataFilePath(data.picSml);

                if (!File.Exists(filePath))
                {
                    GameAPIComponent apiComponent = new GameAPIComponent();
                    yield return StartCoroutine(apiComponent.downLoadMapPackage(data.picSml));
                }

                // Checked again because the download may not have produced the file; in that case
                // the record gets no row.
                if (File.Exists(filePath))
                {
                    var www = new WWW("file://" + filePath);

                    yield return www;

                    if (www.error == null)
                    {
                        addItem(data, www.texture);
                        www.Dispose();
                        www = null;
                    }
                    else
                    {
                        // A load error skips only this record; the loop goes on with the next one.
                        Debug.LogError("file://" + filePath + " not found!");
                    }
                }
            }
            
            MenuManager.getMenuManager().hideWaitingView();
        }

        closeButton.scriptWithMethodToInvoke = this;
        closeButton.methodToInvoke = "closeButtonOnClick";
    }

    /// <summary>
    /// Each row comes from the AdsItem prefab under Resources and is given its data and texture
    /// before it is added to the list.
    /// </summary>
    private void addItem(AdsData data, Texture2D imageTexture)
    {
        Object prefab = Resources.Load("UI/Ads/AdsItem");
        GameObject item = GameObject.Instantiate(prefab) as GameObject;

        AdsItemComponent itemComponent = item.GetComponent<AdsItemComponent>();
        itemComponent.init(data, imageTexture);

        list.AddItem(item);
    }

    private void closeButtonOnClick()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        MenuManager.getMenuManager().hideListAdsView();
    }
}
