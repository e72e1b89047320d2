/*
 * Connects the game to the Tapjoy offer wall when the showTapJoy flag is set. While the component
 * is enabled it subscribes logging handlers to the plugin's connect, point, video, view and offer
 * events, and it removes them when disabled. Start connects, sets the user id from the current
 * player info and makes the attached button open the offer wall. Opening the wall saves the quit
 * flag and clears it; the view-closed and show-failed handlers restore it and hide the waiting
 * view.
 */
using UnityEngine;

/// <summary>
/// Unity adds TapjoyPlugin when this is attached, so the plugin is present before OnEnable subscribes.
/// </summary>
[RequireComponent(typeof(TapjoyPlugin))]
public class TapJoyComponent : MonoBehaviour
{

    /// <summary>
    /// Handlers are added here and removed in OnDisable behind the same flag, so disabling and then
    /// enabling the component again does not add them twice.
    /// </summary>
    private void OnEnable()
    {
        // Output this to the log. It will be visible from within Xcode.
        if (!Constrant.showTapJoy) return;
        Debug.Log("C#: Awaking and adding Tapjoy Events");

        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;

        TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
        TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;

        TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened += HandleViewOpened;
        TapjoyPlugin.viewClosed += HandleViewClosed;

        TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
    }

    /// <summary>
    /// Holds the quit flag as it was when showOffers ran, so it can be restored when the wall
    /// closes or fails to show; it starts as true.
    /// </summary>
    private bool canQuitBeforeOffers = true;

    void OnDisable()
    {
        // Output this to the log. It will be visible from within Xcode.
        if (!Constrant.showTapJoy) return;
        // The removals match the additions in OnEnable one for one; because these are static
        // events, a handler left attached would keep this object referenced by the plugin after it
        // is gone.
        Debug.Log("C#: Disabling and removing Tapjoy Events");

        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;

        TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
        TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;

        TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened -= HandleViewOpened;
        TapjoyPlugin.viewClosed -= HandleViewClosed;

        TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
    }

    // Use this for initialization
    void Start()
    {
        // Both early returns also skip binding the button, so without player info or with the flag
        // off a press does not reach showOffers.
        if (Constrant.currentInfo == null) return;
        if (!Constrant.showTapJoy) return;
        //必须调用JNI的AttachCurrentThread接口绑定当前线程，否则回调无法执行
        AndroidJNI.AttachCurrentThread();

        // Start logging our events
        TapjoyPlugin.EnableLogging(true);

        // Make our connect call to Tapjoy
        TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
        // Reads uid from currentInfo, which the first check has already shown is not null.
        TapjoyPlugin.SetUserID(Constrant.currentInfo.uid);


        // The UIButton must be on this same GameObject, and showOffers is bound by its name as a
        // string.
        UIButton btn = GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "showOffers";
    }

    private void showOffers()
    {
        AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
        // With CanQuit true it is saved as true, set to false here, and set back to true by
        // HandleViewClosed or HandleShowOffersFailed.
        canQuitBeforeOffers = Constrant.CanQuit;
        Constrant.CanQuit = false;
        TapjoyPlugin.ShowOffers();
    }

    #region Tapjoy Connect

    public void HandleTapjoyConnectSuccess()
    {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
    }

    public void HandleTapjoyConnectFailed()
    {
        Debug.Log("C#: HandleTapjoyConnectFailed");
    }

    #endregion

    #region HandleGetTapPointsResponse

    private void HandleGetTapPointsSucceeded(int points)
    {
        Debug.Log("C#: HandleGetTapPointsSucceeded: " + points);
    }

    public void HandleGetTapPointsFailed()
    {
        Debug.Log("C#: HandleGetTapPointsFailed");
    }

    #endregion

    #region HandleSpendTapPointsResponse

    public void HandleSpendTapPointsSucceeded(int points)
    {
        Debug.Log("C#: HandleSpendTapPointsSucceeded: " + points);
    }

    public void HandleSpendTapPointsFailed()
    {
        Debug.Log("C#: HandleSpendTapPointsFailed");
    }

    #endregion

    #region HandleAwardTapPointsResponse

    public void HandleAwardTapPointsSucceeded()
    {
        Debug.Log("C#: HandleAwardTapPointsSucceeded");
    }

    public void HandleAwardTapPointsFailed()
    {
        Debug.Log("C#: HandleAwardTapPointsFailed");
    }

    #endregion

    #region HandleTapPointsEarned

    public void HandleTapPointsEarned(int points)
    {
        Debug.Log("C#: -------------- CurrencyEarned: " + points + "-------");
        // Each earned-points event logs the amount and shows the plugin's default alert.
        TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
    }

    #endregion

    #region HandleFullScreenAd

    public void HandleGetFullScreenAdSucceeded()
    {
        // On a successful fetch the full-screen ad is shown at once.
        Debug.Log("C#: HandleGetFullScreenAdSucceeded");

        // Show a full screen ad
        TapjoyPlugin.ShowFullScreenAd();
    }

    public void HandleGetFullScreenAdFailed()
    {
        Debug.Log("C#: HandleGetFullScreenAdFailed");
    }

    #endregion

    #region HandleDisplayAd

    public void HandleGetDisplayAdSucceeded()
    {
        Debug.Log("C#: HandleGetDisplayAdSucceeded");
    }

    public void HandleGetDisplayAdFailed()
    {
        Debug.Log("C#: HandleGetDisplayAdFailed");
    }

    #endregion

    #region HandleVideoAd

    public void HandleVideoAdStarted()
    {
        Debug.Log("C#: HandleVideoAdStarted");
    }

    public void HandleVideoAdFailed()
    {
        Debug.Log("C#: HandleVideoAdFailed");
    }

    public void HandleVideoAdCompleted()
    {
        Debug.Log("C#: HandleVideoAdCompleted");
    }

    #endregion

    #region HandleViewWillOpen/Close

    public void HandleViewOpened(TapjoyViewType viewType)
    {
        Debug.Log("C#: HandleViewOpened of view type " + viewType);
    }

    public void HandleViewClosed(TapjoyViewType viewType)
    {
        Debug.Log("C#: HandleViewClosed of view type " + viewType);
        // Closing the view and a failed show both clear the waiting view and give back the quit
        // flag that the offer wall found.
        MenuManager.getMenuManager().hideWaitingView();
        // If showOffers never ran, this restores the initial value true.
        Constrant.CanQuit = canQuitBeforeOffers;
    }

    #endregion

    #region HandleShowOffers

    public void HandleShowOffersFailed()
    {
        Debug.Log("C#: HandleShowOffersFailed");
        MenuManager.getMenuManager().hideWaitingView();
        Constrant.CanQuit = canQuitBeforeOffers;
    }

    #endregion
}
