/*
 * Drives the menu, game and dialog flow of an image game from one MonoBehaviour. Start fills the
 * image-name table, builds the recycled two-column grid and then either asks for terms consent or
 * starts ads and the main screen. Tapping a grid cell calls SetGame, which opens the reward prompt
 * for a video-locked image or calls SetGameStart to load the art into rotationCenter and fade to
 * the GAME canvas. ImageFinished and SetGrid(true) save completion in PlayerPrefs, refresh the
 * cell and raise complete_count, which promptRateIfRequired uses to pick the rate dialog or an
 * interstitial. Every screen change runs through ShowCanvasGroupCoroutine; consent, rating,
 * sharing, purchase and reward handlers are UI callbacks that read and write flags through CUtils
 * and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using EasyMobile;
using System.Collections.Generic;
using SuperScrollView;
using Lean.Localization;

/// <summary>
/// Scene-wide controller, reachable through the static instance set in Awake; most public methods
/// are meant as UI button callbacks.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Index into sprites of the image being played; static, so other classes can read it.
    /// SetGameStart writes it and ImageFinished uses it as the PlayerPrefs key suffix, so "Image5"
    /// marks sprites[5] as done.
    /// </summary>
    public static int activeImage = 1;
    /// <summary>
    /// Index of the video-locked image waiting for a reward; SetGame stores it before opening the
    /// reward prompt and rewardImage reads it afterward.
    /// </summary>
    private int currentUnlockImageID = 1;
    [Header(" Debug ")]
    public bool deletePrefs;

    [Header(" Canvas Groups ")]
    public CanvasGroup MENU;
    /// <summary>
    /// The GAME group is the only destination for which ShowCanvasGroupCoroutine shows the banner;
    /// every other destination hides it.
    /// </summary>
    public CanvasGroup GAME;
    public CanvasGroup SETTINGS;
    public CanvasGroup TUTORIAL;
    /// <summary>
    /// Full-screen overlay faded in and out between screens; while a fade runs it blocks raycasts,
    /// so taps cannot reach the canvases being swapped.
    /// </summary>
    public Image fadeImage;
    /// <summary>
    /// Alpha change per second during a fade; with fadeSpeed 4 each fade takes about a quarter
    /// second plus the 0.25 s hold between them.
    /// </summary>
    public float fadeSpeed;
    /// <summary>
    /// Holds MENU, GAME, SETTINGS and TUTORIAL in that order once Start runs; the fade coroutine
    /// hides all of them before enabling the destination.
    /// </summary>
    CanvasGroup[] canvases;

    [Header(" Game Buttons ")]
    public GameObject backButton;
    public GameObject nextButton;
    public GameObject moreButton;

    [Header(" Grid Container ")]
    public Transform gridContainer;

    [Header(" Sprites ")]
    public string[] sprites;

    /// <summary>
    /// Parallel to sprites by index: true means the image starts locked behind a reward video.
    /// OnGetItemByIndex, purchaseAll and rewardImage clear entries at runtime, but only the
    /// "adUnlocked_" preference and the unlock-all flag carry this across sessions.
    /// </summary>
    public bool[] videoToUnlocks;

    [Header(" Managers ")]
    public RotationCenter rotationCenter;
    public AdmobController adMobManager;

    [Header(" Effects ")]
    public RectTransform uiParticlesParent;

    [Header(" Sounds ")]
    public AudioSource openImageSound;
    public AudioSource imageFinishedGame;
    public AudioSource imageFinishedMenu;

    [Header(" Ads ")]
    public GameObject noAdsButton;
    public GameObject restoreButton;

    [Header(" TOS")]
    public GameObject rateDialog;

    [Header(" TOS")]
    public GameObject termsDialog;

    [Header(" TOS")]
    public GameObject termsDialogOverlay;

    [Header(" TOS")]
    public GameObject rewardDialog;

    /// <summary>
    /// Consent screen shown by showGPDR when the stored GDPR-applicable flag is set; consentClicked
    /// and noconsentClicked close it.
    /// </summary>
    public GameObject gdprScreen;

    public GameObject rateYesButton;

    public GameObject rateNoButton;

    public GameObject rateReviewButton;

    public GameObject rateFeedbackButton;

    public GameObject rateReviewText;

    public GameObject rateEnjoyText;

    /// <summary>
    /// Toggle on the main screen that startMainScreen syncs with the stored consent value.
    /// </summary>
    public ButtonGPDRToggle buttonGPDRToggle;

    public GameObject rewardUnlockButton;
    public GameObject rewardPurchaseButton;
    /// <summary>
    /// Settings entry shown only while CUtils reports GDPR as applicable.
    /// </summary>
    public GameObject personalizedAds;

    public ScrollRect myScrollRect;

    /// <summary>
    /// Page of the grid currently shown; OnGetItemByIndex multiplies it by pageImageCount to turn a
    /// row index into an absolute image index.
    /// </summary>
    int currentTab;

    /// <summary>
    /// Grid cell of the image waiting for a reward, paired with currentUnlockImageID.
    /// </summary>
    private LoopStaggeredGridViewItem currentUnlockImageItem;
    /// <summary>
    /// Cell of the image being played; ImageFinished updates its picture and the finished branch of
    /// ShowCanvasGroupCoroutine plays particles on it, so both expect SetGameStart to have run
    /// first.
    /// </summary>
    private LoopStaggeredGridViewItem activeItem;
    /// <summary>
    /// Completions counted this session, raised once per return to the menu with finished set; it
    /// is not saved, so it starts at zero on each launch.
    /// </summary>
    int complete_count;

    void Awake()
    {
        // Sets the static instance in Awake so other components can reach the controller before
        // any Start runs.
        instance = this;
    }

    /// <summary>
    /// Opens the terms dialog after 0.3 s; Start calls it when terms have not yet been agreed, and
    /// AcceptClicked continues the flow from there.
    /// </summary>
    public void showTOSPrompt()
    {

        Timer.Schedule(this, 0.3f, () =>
       {
           termsDialogOverlay.SetActive(true);
           // Moving the overlay to last sibling first and then the dialog leaves the dialog drawn
           // on top of the overlay.
           termsDialogOverlay.transform.SetAsLastSibling();
           termsDialog.SetActive(true);
           termsDialog.transform.SetAsLastSibling();
       });


    }

    public void CloseTOSDialog()
    {
        termsDialogOverlay.SetActive(false);
        termsDialog.SetActive(false);
    }

    public void CloseGPDRDialog()
    {
        termsDialogOverlay.SetActive(false);
        // The overlay hides at once while the consent screen stays up another 0.3 s before hiding.
        Timer.Schedule(this, 0.3f, () =>
       {
           gdprScreen.SetActive(false);
       });
    }

    /// <summary>
    /// Opens a feedback e-mail and records the game as rated, so promptRateIfRequired stops
    /// offering the rate dialog.
    /// </summary>
    public void SendFeedback()
    {

        SendEmail();

        CUtils.SetRateGame();


    }
    /// <summary>
    /// Builds a mailto link whose subject names the store build, chosen from the first true flag
    /// among isAmazonApp, isSamsung, isHuawei and isPlayStore, with a generic subject otherwise,
    /// plus the app version; subject and body are escaped with MyEscapeURL.
    /// </summary>
    void SendEmail()
    {
        string email = "support@studio.example";
        string subject;
        if (ConfigController.Config.isAmazonApp)
        {
            subject = MyEscapeURL("Feedback for Poly4u(FireOS version " + Application.version + ")");
        }
        else if (ConfigController.Config.isSamsung)
        {
            subject = MyEscapeURL("Feedback for Poly4u(Samsung Android version " + Application.version + ")");
        }
        else if (ConfigController.Config.isHuawei)
        {
            subject = MyEscapeURL("Feedback for Poly4u(HW Android version " + Application.version + ")");
        }
        else if (ConfigController.Config.isPlayStore)
        {
            subject = MyEscapeURL("Feedback for Poly4u(Playstore version " + Application.version + ")");
        }
        else
        {
            subject = MyEscapeURL("Feedback for Poly4u(Android version " + Application.version + ")");
        }
        string body = MyEscapeURL("\n");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    /// <summary>
    /// First stage of the rate dialog after a yes: hides the question and offers the review button.
    /// </summary>
    public void RateYesClicked()
    {
        rateNoButton.SetActive(false);
        rateYesButton.SetActive(false);
        rateEnjoyText.SetActive(false);
        rateReviewText.SetActive(true);
        rateReviewButton.SetActive(true);
        rateFeedbackButton.SetActive(false);
    }

    /// <summary>
    /// First stage after a no: hides the question and offers the feedback button.
    /// </summary>
    public void RateNoClicked()
    {
        rateNoButton.SetActive(false);
        rateYesButton.SetActive(false);
        rateEnjoyText.SetActive(false);
        rateReviewText.SetActive(false);
        rateReviewButton.SetActive(false);
        rateFeedbackButton.SetActive(true);
    }

    /// <summary>
    /// Returns the rate dialog to its opening question state; CloseRateDialog calls it so the next
    /// prompt does not start in a later stage.
    /// </summary>
    public void resetRatePrompt()
    {
        rateNoButton.SetActive(true);
        rateYesButton.SetActive(true);
        rateEnjoyText.SetActive(true);
        rateReviewText.SetActive(false);
        rateReviewButton.SetActive(false);
        rateFeedbackButton.SetActive(false);
    }

    /// <summary>
    /// Opens the store page after 0.2 s and marks the game rated; ReviewApp below does the same.
    /// </summary>
    public void RateApp()
    {
        Timer.Schedule(this, 0.2f, () =>
        {
            CUtils.OpenStore();
            CUtils.SetRateGame();
        });
    }

    public void ReviewApp()
    {
        Timer.Schedule(this, 0.2f, () =>
        {
            CUtils.OpenStore();
            CUtils.SetRateGame();
        });
    }

    /// <summary>
    /// Shares the "sharelogo" texture from Resources with a store link chosen by isAmazonApp. When
    /// the localization lookup returns null, the English text is used so the message is never built
    /// from a null string.
    /// </summary>
    public void ShareApp()
    {

        Texture2D logoTexture = Resources.Load("sharelogo") as Texture2D;
        string extraLink;
        if (ConfigController.Config.isAmazonApp)
        { 
        extraLink = " amzn://apps/android?p=" + ConfigController.Config.androidPackageID;
        }
        else
        {
            extraLink = " https://play.google.com/store/apps/details?id=" + ConfigController.Config.androidPackageID;
        }
        if (LeanLocalization.GetTranslationText("Try this amazing game.") == null)
        {
            Sharing.ShareTexture2D(logoTexture, "shareicon", "Try this amazing game." + extraLink, string.Empty);
        }
        else
        {
            Sharing.ShareTexture2D(logoTexture, "shareicon", LeanLocalization.GetTranslationText("Try this amazing game.") + extraLink, string.Empty);
        }

    }

    /// <summary>
    /// Closes the rate dialog along with the overlay and resets its stages.
    /// </summary>
    public void CloseRateDialog()
    {
        termsDialogOverlay.SetActive(false);
        resetRatePrompt();
        rateDialog.SetActive(false);
    }

    public void showTOS()
    {
        Application.OpenURL("http://www.studio.example/terms.html");
    }

    public void showPrivacy()
    {
        Application.OpenURL("http://www.studio.example/privacy.html");
    }

    /// <summary>
    /// Opens the consent screen 0.3 s later, layered above the overlay the same way as the terms
    /// dialog.
    /// </summary>
    public void showGPDR()
    {

        Timer.Schedule(this, 0.3f, () =>
       {
           termsDialogOverlay.SetActive(true);
           termsDialogOverlay.transform.SetAsLastSibling();
           gdprScreen.SetActive(true);
           gdprScreen.transform.SetAsLastSibling();
       });


    }

    /// <summary>
    /// Consent given: stores GDPR-applicable, consent and terms agreement, saves PlayerPrefs, then
    /// starts ads, sets up the main screen and moves to the tutorial. noconsentClicked below
    /// follows the same steps, storing consent as false.
    /// </summary>
    public void consentClicked()
    {
        CUtils.SetGDPRApplicable(true);
        CUtils.SetGDPRConsent(true);
        CUtils.SetAgreedTOS();
        PlayerPrefs.Save();
        CloseGPDRDialog();
        // Ads are started only after the consent value has been saved, so initAds can read it.
        AdmobController.instance.initAds();
        startMainScreen();
        SetTutorial();
    }

    public void noconsentClicked()
    {
        CUtils.SetGDPRApplicable(true);
        CUtils.SetGDPRConsent(false);
        CUtils.SetAgreedTOS();
        PlayerPrefs.Save();
        CloseGPDRDialog();
        AdmobController.instance.initAds();
        startMainScreen();
        SetTutorial();
    }

    /// <summary>
    /// Stores whether GDPR applies from the region check started in Start. Only NotInEEA clears the
    /// flag; InEEA and any other status, such as an undetermined one, set it.
    /// </summary>
    static void CheckEEARegionCallback(EEARegionStatus result)
    {
        if (result == EEARegionStatus.InEEA)
        {
            CUtils.SetGDPRApplicable(true);
        }
        else if (result == EEARegionStatus.NotInEEA)
        {
            CUtils.SetGDPRApplicable(false);
        }
        else
        {
            CUtils.SetGDPRApplicable(true);
        }
    }

    /// <summary>
    /// Terms accepted. If the stored flag says GDPR applies, the consent screen is shown and its
    /// buttons finish the flow; otherwise consent is recorded as given without asking and the same
    /// start-up steps as consentClicked run here.
    /// </summary>
    public void AcceptClicked()
    {
        CloseTOSDialog();
        if (CUtils.IsGDPRApplicable())
        {
            showGPDR();
        }
        else
        {
            CUtils.SetGDPRApplicable(false);
            CUtils.SetGDPRConsent(true);
            CUtils.SetAgreedTOS();
            PlayerPrefs.Save();
            AdmobController.instance.initAds();
            startMainScreen();
            SetTutorial();
        }
    }

    /// <summary>
    /// Opens the rate dialog after the given delay and raises the stored prompt count, which
    /// CUtils.IsPromptRateMax checks to stop further prompts.
    /// </summary>
    public void processCompleteShowRate(float delay)
    {

        Timer.Schedule(this, delay, () =>
       {
           termsDialogOverlay.SetActive(true);
           termsDialogOverlay.transform.SetAsLastSibling();
           rateDialog.SetActive(true);
           rateDialog.transform.SetAsLastSibling();
           CUtils.addRatePromptCount();
       });
    }

    /// <summary>
    /// Chooses between the rate dialog and an interstitial after a completion. While the game is
    /// unrated and the prompt cap is not reached: counts 5 to 8 show the rate dialog, 9 to 11 show
    /// an interstitial, and above 11 every multiple of 8 (16, 24, 32) shows the rate dialog.
    /// Otherwise an interstitial is shown, with its flag true when the count is a multiple of 7 (7,
    /// 14, 21).
    /// </summary>
    public void promptRateIfRequired()
    {
        if (complete_count > 4 && !CUtils.IsGameRated() && !CUtils.IsPromptRateMax())
        {

            if (complete_count > 8)
            {

                if (complete_count > 11 && complete_count % 8 == 0)
                {

                    processCompleteShowRate(0.3f);
                }
                else
                {
                    if (complete_count % 7 == 0)
                        CUtils.ShowInterstitialAd(true);
                    else
                        CUtils.ShowInterstitialAd(false);
                }
            }
            else
            {
                processCompleteShowRate(0.3f);
            }
        }
        else
        {
            if (complete_count % 7 == 0)
                CUtils.ShowInterstitialAd(true);
            else
                CUtils.ShowInterstitialAd(false);
        }

    }


    /// <summary>
    /// Start-up order: begins the region check, sets up the ad unit, turns off Unity logging, then
    /// fills sprites before initGrid because the grid's item callback reads sprites by index.
    /// </summary>
    void Start()
    {

        Privacy.IsInEEARegion(CheckEEARegionCallback);

		AdmobController.instance.setupAdunit();

        Debug.unityLogger.logEnabled = false;
        buildSpriteArray();
        initGrid();
        fadeImage.gameObject.SetActive(true);

        // The canvases array must be filled before SetGrid, because the fade coroutine passes it
        // to MyUtils.HideAllCGs.
        canvases = new CanvasGroup[4];

        canvases[0] = MENU;
        canvases[1] = GAME;
        canvases[2] = SETTINGS;
        canvases[3] = TUTORIAL;
        // Shows the menu first in every case; the terms prompt, if needed, appears over it after
        // its 0.3 s delay.
        SetGrid();

        // Returning players with terms already agreed go straight to ads and the main screen,
        // skipping the tutorial that the consent paths open.
        if (!CUtils.IsAgreedTOS())
        {

            showTOSPrompt();


        }
        else
        {
            AdmobController.instance.initAds();
            startMainScreen();
        }
    }

    /// <summary>
    /// Sets up main-screen controls from config and stored consent: the restore button stays hidden
    /// in both branches, and the no-ads button shows only when isInAppEnabled.
    /// </summary>
    void startMainScreen()
    {
        if (!ConfigController.Config.isInAppEnabled)
        {
            restoreButton.SetActive(false);
            noAdsButton.SetActive(false);

        }
        else
        {
            noAdsButton.SetActive(true);
            restoreButton.SetActive(false);
        }
        personalizedAds.SetActive(CUtils.IsGDPRApplicable());
        buttonGPDRToggle.IsOn = CUtils.IsGDPRConsent();
    }


    void Update()
    {

        // Escape is what Unity reports for the Android back button, so back quits the app from any
        // screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }


    }

    /// <summary>
    /// Singleton reference set in Awake; a second GameController in a scene would replace it.
    /// </summary>
    public static GameController instance;

    public void CloseRewardDialog()
    {
        termsDialogOverlay.SetActive(false);
        Timer.Schedule(this, 0.3f, () =>
       {
           rewardDialog.SetActive(false);
       });
    }

    /// <summary>
    /// Opens the reward dialog after 0.3 s; its purchase button shows only when isInAppEnabled.
    /// </summary>
    public void showRewardPrompt()
    {


        Timer.Schedule(this, 0.3f, () =>
       {
           termsDialogOverlay.SetActive(true);
           termsDialogOverlay.transform.SetAsLastSibling();
           if (ConfigController.Config.isInAppEnabled)
           {
               rewardPurchaseButton.gameObject.SetActive(true);
           }
           else
           {
               rewardPurchaseButton.gameObject.SetActive(false);
           }
           rewardDialog.SetActive(true);
           rewardDialog.transform.SetAsLastSibling();
       });

    }

    /// <summary>
    /// Unlock-all purchase: stores the flag, clears every lock in videoToUnlocks and redraws
    /// visible cells so their lock icons go away. The loop runs over sprites.Length, so
    /// videoToUnlocks must be at least that long.
    /// </summary>
    public void purchaseAll()
    {
        CUtils.SetUnlockAll(true);
        CPlayerPrefs.Save();
        for (int i = 0; i < sprites.Length; i++)
        {
            videoToUnlocks[i] = false;
        }
        mLoopListView.RefreshAllShownItem();
    }

    /// <summary>
    /// Hides the overlay at once, then 0.3 s later hides the reward dialog and tries to play a
    /// video.
    /// </summary>
    public void showRewardVideo()
    {
        termsDialogOverlay.SetActive(false);
        termsDialogOverlay.transform.SetAsLastSibling();
        Timer.Schedule(this, 0.3f, () =>
       {
           rewardDialog.SetActive(false);
           rewardDialog.transform.SetAsLastSibling();
           toShowRewardVideo();
       });



    }

    /// <summary>
    /// True when either reward source has a video ready; a null rewardBasedVideo counts as not
    /// loaded.
    /// </summary>
    bool IsAdAvailable()
    {
        bool testad = false;
        bool mt = false;
        mt = AdmobController.instance.isMintegralRewardAvailable();
        if (AdmobController.instance.rewardBasedVideo == null)
        {
            testad = false;
        }
        else
        {
            testad = AdmobController.instance.rewardBasedVideo.IsLoaded();
        }


        if (testad || mt)
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Opens a developer or app page depending on the first true flag among isPlayStore,
    /// isAmazonApp, isSamsung, isHuawei and isMi, with a fallback app page otherwise.
    /// </summary>
    public void showMoreApp()
    {
        if (ConfigController.Config.isPlayStore)
        {
            CUtils.OpenStoreDeveloper(WWW.EscapeURL("Sample Studio Ltd: Fun Games & Apps for Free").Replace("+", "%20"));
        }
        else if (ConfigController.Config.isAmazonApp)
        {
            CUtils.OpenStoreDeveloper("com.color.by.number.free.sandbox.pixel.art.coloring");
        }
        else if (ConfigController.Config.isSamsung)
        {
            CUtils.OpenStoreDeveloper("com.merge.plane.car.dragon.gem.free");
        }
        else if (ConfigController.Config.isHuawei)
        {
            CUtils.OpenStore("com.color.by.number.free.sandbox.pixel.art.coloring.huawei");
        }
        else if (ConfigController.Config.isMi)
        {
            CUtils.OpenStore("com.color.by.number.free.sandbox.pixel.art.coloring");
        }
        else
        {
            CUtils.OpenStore("com.color.by.number.free.sandbox.pixel.art.coloring");
        }
    }


    /// <summary>
    /// Plays a reward video when one is ready. Otherwise it requests a new one and shows a toast,
    /// using the English text if the localization lookup returns null.
    /// </summary>
    public void toShowRewardVideo()
    {

        if (IsAdAvailable())
        {
            AdmobController.instance.ShowRewardBasedVideo();
        }
        else
        {
            AdmobController.instance.RequestRewardBasedVideo();
            Debug.Log("toast before call: " + LeanLocalization.GetTranslationText("Video not ready"));
            if (LeanLocalization.GetTranslationText("Video not ready") == null)
            {
                NativeUI.ShowToast("Video not ready", false);
            }
            else
            {
                NativeUI.ShowToast(LeanLocalization.GetTranslationText("Video not ready"), false);
            }
        }
    }

    /// <summary>
    /// Reward for the pending image: clears its lock in memory, saves the "adUnlocked_" key under
    /// the image's name so later sessions skip the lock, hides the cell's lock icon and starts the
    /// game. It relies on SetGame having stored currentUnlockImageID and currentUnlockImageItem.
    /// </summary>
    public void rewardImage()
    {

        videoToUnlocks[currentUnlockImageID] = false;
        CUtils.SetBool("adUnlocked_" + sprites[currentUnlockImageID], true);
        PlayerPrefs.Save();
        currentUnlockImageItem.GetComponent<GridButton>().videoToUnlock = false;
        currentUnlockImageItem.GetComponent<GridButton>().AdLocked.gameObject.SetActive(false);
        SetGameStart(currentUnlockImageID, currentUnlockImageItem);


    }

    #region GridScrollView

    /// <summary>
    /// Fades to the menu without the completion effects.
    /// </summary>
    public void SetGrid()
    {
        StartCoroutine(ShowCanvasGroupCoroutine(MENU));
    }

    /// <summary>
    /// Fades to the menu; with finishedImage true, the coroutine then plays the completion effects
    /// and counts the completion.
    /// </summary>
    public void SetGrid(bool finishedImage)
    {
        AdmobController.instance.HideBanner();
        StartCoroutine(ShowCanvasGroupCoroutine(MENU, finishedImage));
    }

    public void SetSettings()
    {
        StartCoroutine(ShowCanvasGroupCoroutine(SETTINGS));
    }

    /// <summary>
    /// Switches the grid to another page of images.
    /// </summary>
    public void SetTab(int tabIndex)
    {
        AddListeners(tabIndex);


    }

    public void SetTutorial()
    {
        StartCoroutine(ShowCanvasGroupCoroutine(TUTORIAL));
    }

    /// <summary>
    /// Fades fadeImage up until alpha reaches 1, swaps canvases, holds 0.25 s, then fades back to
    /// 0. Each step adds Time.deltaTime * fadeSpeed, so at 60 fps with fadeSpeed 4 alpha rises
    /// about 0.067 per step and each fade takes about 15 steps.
    /// </summary>
    IEnumerator ShowCanvasGroupCoroutine(CanvasGroup destinationCG, bool finished = false)
    {
        fadeImage.raycastTarget = true;


        // The loop stops once alpha reaches 1 or above, so the last step can leave alpha slightly
        // past 1 and the fade-out starts from that value.
        while (fadeImage.color.a < 1)
        {
            Color c = fadeImage.color;
            c.a += Time.deltaTime * fadeSpeed;
            fadeImage.color = c;

            yield return new WaitForSeconds(Time.deltaTime);
        }

        // The canvases are swapped only while the overlay is fully opaque, so the player never
        // sees the two screens change over.
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(destinationCG);

        yield return new WaitForSeconds(0.25f);

        while (fadeImage.color.a > 0)
        {
            Color c = fadeImage.color;
            c.a -= Time.deltaTime * fadeSpeed;
            fadeImage.color = c;

            yield return new WaitForSeconds(Time.deltaTime);
        }

        // Taps pass through again only after the fade-out is done.
        fadeImage.raycastTarget = false;

        {
            if (destinationCG == GAME)
            {
                AdmobController.instance.ShowBanner();
            }
            else
            {
                AdmobController.instance.HideBanner();
            }
        }

        // Completion effects run after the fade so they are visible on the menu;
        // promptRateIfRequired sees the count after this increment.
        if (finished)
        {
            uiParticlesParent.GetComponent<UIParticles>().PlayParticles(activeItem.transform);
            activeItem.GetComponent<GridButton>().Appear();
            imageFinishedMenu.Play();
            complete_count = complete_count + 1;

            promptRateIfRequired();
        }

        yield return null;
    }

    void AddListeners()
    {
    }

    /// <summary>
    /// Stores the new tab, redraws visible cells so OnGetItemByIndex maps them to the new page,
    /// frees sprites the old cells no longer use, and scrolls to the top (normalized position 1 is
    /// the top).
    /// </summary>
    void AddListeners(int tabIndex)
    {
        currentTab = tabIndex;
        mLoopListView.RefreshAllShownItem();
        Resources.UnloadUnusedAssets();

        myScrollRect.verticalNormalizedPosition = 1f;
        return;


    }

    /// <summary>
    /// Marks the active image complete: swaps back for next, shows more games unless config hides
    /// it, saves "Image&lt;index&gt;" = 1 (the key OnGetItemByIndex reads), and turns the grid cell
    /// into the full-colour art with no number.
    /// </summary>
    public void ImageFinished()
    {
        backButton.SetActive(false);
        nextButton.SetActive(true);

        if (!ConfigController.instance.config.hideMoreGames)
        {
            moreButton.SetActive(true);
        }

        PlayerPrefs.SetInt("Image" + activeImage, 1);

        activeItem.GetComponent<GridButton>().image.sprite = Resources.Load<Sprite>("polyart/" + sprites[activeImage]);
        activeItem.GetComponent<GridButton>().image.color = Color.white;

        activeItem.GetComponent<GridButton>().indexText.text = string.Empty;
        imageFinishedGame.Play();
    }

    /// <summary>
    /// Entry point from a grid tap. A locked image with no unlock-all purchase is parked in
    /// currentUnlockImageID/Item and the reward prompt is opened; any other image starts at once.
    /// </summary>
    public void SetGame(int spriteIndex, LoopStaggeredGridViewItem item)
    {

        if (videoToUnlocks[spriteIndex] && !CUtils.IsUnlockAll())
        {
            currentUnlockImageID = spriteIndex;
            currentUnlockImageItem = item;
            showRewardPrompt();
        }
        else
        {
            SetGameStart(spriteIndex, item);
        }

    }

    /// <summary>
    /// Starts play on an image: records it as active, starts the fade to GAME, then loads its art
    /// and splits it while the fade runs over the next frames.
    /// </summary>
    public void SetGameStart(int spriteIndex, LoopStaggeredGridViewItem item)
    {

        activeImage = spriteIndex;
        activeItem = item;
        activeItem.GetComponent<GridButton>().Roll();
        backButton.SetActive(true);
        nextButton.SetActive(false);
        moreButton.SetActive(false);

        StartCoroutine(ShowCanvasGroupCoroutine(GAME));
        // The old sprite reference is cleared before UnloadUnusedAssets so the previous texture
        // can be freed before the next one loads.
        rotationCenter.imageSR.sprite = null;
        Resources.UnloadUnusedAssets();
        rotationCenter.imageSR.sprite = Resources.Load<Sprite>("polyart/" + sprites[spriteIndex]);

        rotationCenter.SplitImage(spriteIndex);
        openImageSound.Play();
    }

    #endregion

    /// <summary>
    /// Records the no-ads purchase in PlayerPrefs and through CUtils, then disables the ad manager
    /// component.
    /// </summary>
    public void PurchaseNoAds()
    {
        PlayerPrefs.SetInt("NOADS", 1);
        CUtils.SetRemoveAds(true);
        adMobManager.enabled = false;
    }

    /// <summary>
    /// Leaves a game without finishing: hides the banner, removes the split pieces, fades to the
    /// menu and shows an interstitial whose flag is true when complete_count is a multiple of 7,
    /// including 0.
    /// </summary>
    public void BackClicked()
    {
        AdmobController.instance.HideBanner();
        rotationCenter.DestroyParts();
        SetGrid();
        if (complete_count % 7 == 0)
            CUtils.ShowInterstitialAd(true);
        else
            CUtils.ShowInterstitialAd(false);
    }

    #region Build sprite string array

    /// <summary>
    /// Fills sprites with the resource names loaded from "polyart/"; it writes indices 0 through
    /// 799, so a shorter serialized array throws IndexOutOfRangeException part-way through.
    /// </summary>
    public void buildSpriteArray()
    {
        sprites.Initialize();

        // For numbered entries the name is the index plus one padded to five digits, so sprites[0]
        // is "00001" and sprites[171] is "00172".
        sprites[0] = "00001";
        sprites[1] = "00002";
        sprites[2] = "00003";
        sprites[3] = "00004";
        sprites[4] = "00005";
        sprites[5] = "00006";
        sprites[6] = "00007";
        sprites[7] = "00008";
        sprites[8] = "00009";
        sprites[9] = "00010";
        sprites[10] = "00011";
        sprites[11] = "00012";
        sprites[12] = "00013";
        sprites[13] = "00014";
        sprites[14] = "00015";
        sprites[15] = "00016";
        sprites[16] = "00017";
        sprites[17] = "00018";
        sprites[18] = "00019";
        sprites[19] = "00020";
        sprites[20] = "00021";
        sprites[21] = "00022";
        sprites[22] = "00023";
        sprites[23] = "00024";
        sprites[24] = "00025";
        sprites[25] = "00026";
        sprites[26] = "00027";
        sprites[27] = "00028";
        sprites[28] = "00029";
        sprites[29] = "00030";
        sprites[30] = "00031";
        sprites[31] = "00032";
        sprites[32] = "00033";
        sprites[33] = "00034";
        sprites[34] = "00035";
        sprites[35] = "00036";
        sprites[36] = "00037";
        sprites[37] = "00038";
        sprites[38] = "00039";
        sprites[39] = "00040";
        sprites[40] = "00041";
        sprites[41] = "00042";
        sprites[42] = "00043";
        sprites[43] = "00044";
        sprites[44] = "00045";
        sprites[45] = "00046";
        sprites[46] = "00047";
        sprites[47] = "00048";
        sprites[48] = "00049";
        sprites[49] = "00050";
        sprites[50] = "00051";
        sprites[51] = "00052";
        sprites[52] = "00053";
        sprites[53] = "00054";
        sprites[54] = "00055";
        sprites[55] = "00056";
        sprites[56] = "00057";
        sprites[57] = "00058";
        sprites[58] = "00059";
        sprites[59] = "00060";
        sprites[60] = "00061";
        sprites[61] = "00062";
        sprites[62] = "00063";
        sprites[63] = "00064";
        sprites[64] = "00065";
        sprites[65] = "00066";
        sprites[66] = "00067";
        sprites[67] = "00068";
        sprites[68] = "00069";
        sprites[69] = "00070";
        sprites[70] = "00071";
        sprites[71] = "00072";
        sprites[72] = "00073";
        sprites[73] = "00074";
        sprites[74] = "00075";
        sprites[75] = "00076";
        // Indices 76 through 170 hold named resources instead of numbered ones; their numbering
        // restarts at 000 and does not match the index.
        sprites[76] = "000_Bee";
        sprites[77] = "001_Earth";
        sprites[78] = "002_Earth";
        sprites[79] = "003_Eagle";
        sprites[80] = "004_Fish";
        sprites[81] = "005_Horse";
        sprites[82] = "006_Gorilla";
        sprites[83] = "007_Tree";
        sprites[84] = "008_Wolf";
        sprites[85] = "009_Fox";
        sprites[86] = "010_Panda";
        sprites[87] = "011_tiger";
        sprites[88] = "012_Strawberry";
        sprites[89] = "013_Lemon";
        sprites[90] = "014_Banana";
        sprites[91] = "015_Octopus";
        sprites[92] = "016_Coffee";
        sprites[93] = "017_Beach";
        sprites[94] = "018_Rooster";
        sprites[95] = "019_Rhino";
        sprites[96] = "020_Light Bulb";
        sprites[97] = "021_Cat";
        sprites[98] = "022_Giraffe";
        sprites[99] = "023_Hard Hat";
        sprites[100] = "024_Brain";
        sprites[101] = "025_Apple";
        sprites[102] = "026_Heart";
        sprites[103] = "027_Rocket";
        sprites[104] = "028_Skull";
        sprites[105] = "029_Cutting Board";
        sprites[106] = "030_Avocado";
        sprites[107] = "031_Skeleton";
        sprites[108] = "032_Cup";
        sprites[109] = "033_Squid";
        sprites[110] = "034_Flower";
        sprites[111] = "035_Hammer";
        sprites[112] = "036_Hermit";
        sprites[113] = "037_Aligator";
        sprites[114] = "038_Owl";
        sprites[115] = "039_Tree";
        sprites[116] = "040_Unicorn";
        sprites[117] = "041_Rose";
        sprites[118] = "042_Coconut";
        sprites[119] = "043_Penguin";
        sprites[120] = "044_Stag";
        sprites[121] = "045_Squid";
        sprites[122] = "046_Raptor";
        sprites[123] = "047_Liberty";
        sprites[124] = "048_Cherry";
        sprites[125] = "049_Lion";
        sprites[126] = "050_Forest";
        sprites[127] = "051_Mushroom";
        sprites[128] = "052_Log";
        sprites[129] = "053_Skull";
        sprites[130] = "054_Horse";
        sprites[131] = "055_Buffalo";
        sprites[132] = "056_Parrot";
        sprites[133] = "057_Rocks";
        sprites[134] = "058_Bambi";
        sprites[135] = "059_Flamingo";
        sprites[136] = "060_Whale";
        sprites[137] = "061_Shark";
        sprites[138] = "062_Polar Bear";
        sprites[139] = "063_Pig";
        sprites[140] = "064_Dolphin";
        sprites[141] = "065_Elan";
        sprites[142] = "066_Cow";
        sprites[143] = "067_Lion";
        sprites[144] = "068_Panda";
        sprites[145] = "069_Rocks";
        sprites[146] = "070_Cow";
        sprites[147] = "071_Pin";
        sprites[148] = "072_Elephant";
        sprites[149] = "073_Car";
        sprites[150] = "074_Fox";
        sprites[151] = "075_Sealion";
        sprites[152] = "076_Grass";
        sprites[153] = "077_Pine";
        sprites[154] = "078_Shovel";
        sprites[155] = "079_Raccoon";
        sprites[156] = "080_Igloo";
        sprites[157] = "081_Dragon";
        sprites[158] = "082_Moon";
        sprites[159] = "083_Beach Toys";
        sprites[160] = "084_Tiger";
        sprites[161] = "085_Ambulance";
        sprites[162] = "086_Grass";
        sprites[163] = "087_Dear";
        sprites[164] = "088_Sheep";
        sprites[165] = "089_Parrot";
        sprites[166] = "090_Star";
        sprites[167] = "091_Piggy Bank";
        sprites[168] = "092_Rain";
        sprites[169] = "093_Rocks";
        sprites[170] = "094_Snowman";
        // From index 171 the padded index-plus-one naming resumes and runs to index 799.
        sprites[171] = "00172";
        sprites[172] = "00173";
        sprites[173] = "00174";
        sprites[174] = "00175";
        sprites[175] = "00176";
        sprites[176] = "00177";
        sprites[177] = "00178";
        sprites[178] = "00179";
        sprites[179] = "00180";
        sprites[180] = "00181";
        sprites[181] = "00182";
        sprites[182] = "00183";
        sprites[183] = "00184";
        sprites[184] = "00185";
        sprites[185] = "00186";
        sprites[186] = "00187";
        sprites[187] = "00188";
        sprites[188] = "00189";
        sprites[189] = "00190";
        sprites[190] = "00191";
        sprites[191] = "00192";
        sprites[192] = "00193";
        sprites[193] = "00194";
        sprites[194] = "00195";
        sprites[195] = "00196";
        sprites[196] = "00197";
        sprites[197] = "00198";
        sprites[198] = "00199";
        sprites[199] = "00200";
        sprites[200] = "00201";
        sprites[201] = "00202";
        sprites[202] = "00203";
        sprites[203] = "00204";
        sprites[204] = "00205";
        sprites[205] = "00206";
        sprites[206] = "00207";
        sprites[207] = "00208";
        sprites[208] = "00209";
        sprites[209] = "00210";
        sprites[210] = "00211";
        sprites[211] = "00212";
        sprites[212] = "00213";
        sprites[213] = "00214";
        sprites[214] = "00215";
        sprites[215] = "00216";
        sprites[216] = "00217";
        sprites[217] = "00218";
        sprites[218] = "00219";
        sprites[219] = "00220";
        sprites[220] = "00221";
        sprites[221] = "00222";
        sprites[222] = "00223";
        sprites[223] = "00224";
        sprites[224] = "00225";
        sprites[225] = "00226";
        sprites[226] = "00227";
        sprites[227] = "00228";
        sprites[228] = "00229";
        sprites[229] = "00230";
        sprites[230] = "00231";
        sprites[231] = "00232";
        sprites[232] = "00233";
        sprites[233] = "00234";
        sprites[234] = "00235";
        sprites[235] = "00236";
        sprites[236] = "00237";
        sprites[237] = "00238";
        sprites[238] = "00239";
        sprites[239] = "00240";
        sprites[240] = "00241";
        sprites[241] = "00242";
        sprites[242] = "00243";
        sprites[243] = "00244";
        sprites[244] = "00245";
        sprites[245] = "00246";
        sprites[246] = "00247";
        sprites[247] = "00248";
        sprites[248] = "00249";
        sprites[249] = "00250";
        sprites[250] = "00251";
        sprites[251] = "00252";
        sprites[252] = "00253";
        sprites[253] = "00254";
        sprites[254] = "00255";
        sprites[255] = "00256";
        sprites[256] = "00257";
        sprites[257] = "00258";
        sprites[258] = "00259";
        sprites[259] = "00260";
        sprites[260] = "00261";
        sprites[261] = "00262";
        sprites[262] = "00263";
        sprites[263] = "00264";
        sprites[264] = "00265";
        sprites[265] = "00266";
        sprites[266] = "00267";
        sprites[267] = "00268";
        sprites[268] = "00269";
        sprites[269] = "00270";
        sprites[270] = "00271";
        sprites[271] = "00272";
        sprites[272] = "00273";
        sprites[273] = "00274";
        sprites[274] = "00275";
        sprites[275] = "00276";
        sprites[276] = "00277";
        sprites[277] = "00278";
        sprites[278] = "00279";
        sprites[279] = "00280";
        sprites[280] = "00281";
        sprites[281] = "00282";
        sprites[282] = "00283";
        sprites[283] = "00284";
        sprites[284] = "00285";
        sprites[285] = "00286";
        sprites[286] = "00287";
        sprites[287] = "00288";
        sprites[288] = "00289";
        sprites[289] = "00290";
        sprites[290] = "00291";
        sprites[291] = "00292";
        sprites[292] = "00293";
        sprites[293] = "00294";
        sprites[294] = "00295";
        sprites[295] = "00296";
        sprites[296] = "00297";
        sprites[297] = "00298";
        sprites[298] = "00299";
        sprites[299] = "00300";
        sprites[300] = "00301";
        sprites[301] = "00302";
        sprites[302] = "00303";
        sprites[303] = "00304";
        sprites[304] = "00305";
        sprites[305] = "00306";
        sprites[306] = "00307";
        sprites[307] = "00308";
        sprites[308] = "00309";
        sprites[309] = "00310";
        sprites[310] = "00311";
        sprites[311] = "00312";
        sprites[312] = "00313";
        sprites[313] = "00314";
        sprites[314] = "00315";
        sprites[315] = "00316";
        sprites[316] = "00317";
        sprites[317] = "00318";
        sprites[318] = "00319";
        sprites[319] = "00320";
        sprites[320] = "00321";
        sprites[321] = "00322";
        sprites[322] = "00323";
        sprites[323] = "00324";
        sprites[324] = "00325";
        sprites[325] = "00326";
        sprites[326] = "00327";
        sprites[327] = "00328";
        sprites[328] = "00329";
        sprites[329] = "00330";
        sprites[330] = "00331";
        sprites[331] = "00332";
        sprites[332] = "00333";
        sprites[333] = "00334";
        sprites[334] = "00335";
        sprites[335] = "00336";
        sprites[336] = "00337";
        sprites[337] = "00338";
        sprites[338] = "00339";
        sprites[339] = "00340";
        sprites[340] = "00341";
        sprites[341] = "00342";
        sprites[342] = "00343";
        sprites[343] = "00344";
        sprites[344] = "00345";
        sprites[345] = "00346";
        sprites[346] = "00347";
        sprites[347] = "00348";
        sprites[348] = "00349";
        sprites[349] = "00350";
        sprites[350] = "00351";
        sprites[351] = "00352";
        sprites[352] = "00353";
        sprites[353] = "00354";
        sprites[354] = "00355";
        sprites[355] = "00356";
        sprites[356] = "00357";
        sprites[357] = "00358";
        sprites[358] = "00359";
        sprites[359] = "00360";
        sprites[360] = "00361";
        sprites[361] = "00362";
        sprites[362] = "00363";
        sprites[363] = "00364";
        sprites[364] = "00365";
        sprites[365] = "00366";
        sprites[366] = "00367";
        sprites[367] = "00368";
        sprites[368] = "00369";
        sprites[369] = "00370";
        sprites[370] = "00371";
        sprites[371] = "00372";
        sprites[372] = "00373";
        sprites[373] = "00374";
        sprites[374] = "00375";
        sprites[375] = "00376";
        sprites[376] = "00377";
        sprites[377] = "00378";
        sprites[378] = "00379";
        sprites[379] = "00380";
        sprites[380] = "00381";
        sprites[381] = "00382";
        sprites[382] = "00383";
        sprites[383] = "00384";
        sprites[384] = "00385";
        sprites[385] = "00386";
        sprites[386] = "00387";
        sprites[387] = "00388";
        sprites[388] = "00389";
        sprites[389] = "00390";
        sprites[390] = "00391";
        sprites[391] = "00392";
        sprites[392] = "00393";
        sprites[393] = "00394";
        sprites[394] = "00395";
        sprites[395] = "00396";
        sprites[396] = "00397";
        sprites[397] = "00398";
        sprites[398] = "00399";
        sprites[399] = "00400";
        sprites[400] = "00401";
        sprites[401] = "00402";
        sprites[402] = "00403";
        sprites[403] = "00404";
        sprites[404] = "00405";
        sprites[405] = "00406";
        sprites[406] = "00407";
        sprites[407] = "00408";
        sprites[408] = "00409";
        sprites[409] = "00410";
        sprites[410] = "00411";
        sprites[411] = "00412";
        sprites[412] = "00413";
        sprites[413] = "00414";
        sprites[414] = "00415";
        sprites[415] = "00416";
        sprites[416] = "00417";
        sprites[417] = "00418";
        sprites[418] = "00419";
        sprites[419] = "00420";
        sprites[420] = "00421";
        sprites[421] = "00422";
        sprites[422] = "00423";
        sprites[423] = "00424";
        sprites[424] = "00425";
        sprites[425] = "00426";
        sprites[426] = "00427";
        sprites[427] = "00428";
        sprites[428] = "00429";
        sprites[429] = "00430";
        sprites[430] = "00431";
        sprites[431] = "00432";
        sprites[432] = "00433";
        sprites[433] = "00434";
        sprites[434] = "00435";
        sprites[435] = "00436";
        sprites[436] = "00437";
        sprites[437] = "00438";
        sprites[438] = "00439";
        sprites[439] = "00440";
        sprites[440] = "00441";
        sprites[441] = "00442";
        sprites[442] = "00443";
        sprites[443] = "00444";
        sprites[444] = "00445";
        sprites[445] = "00446";
        sprites[446] = "00447";
        sprites[447] = "00448";
        sprites[448] = "00449";
        sprites[449] = "00450";
        sprites[450] = "00451";
        sprites[451] = "00452";
        sprites[452] = "00453";
        sprites[453] = "00454";
        sprites[454] = "00455";
        sprites[455] = "00456";
        sprites[456] = "00457";
        sprites[457] = "00458";
        sprites[458] = "00459";
        sprites[459] = "00460";
        sprites[460] = "00461";
        sprites[461] = "00462";
        sprites[462] = "00463";
        sprites[463] = "00464";
        sprites[464] = "00465";
        sprites[465] = "00466";
        sprites[466] = "00467";
        sprites[467] = "00468";
        sprites[468] = "00469";
        sprites[469] = "00470";
        sprites[470] = "00471";
        sprites[471] = "00472";
        sprites[472] = "00473";
        sprites[473] = "00474";
        sprites[474] = "00475";
        sprites[475] = "00476";
        sprites[476] = "00477";
        sprites[477] = "00478";
        sprites[478] = "00479";
        sprites[479] = "00480";
        sprites[480] = "00481";
        sprites[481] = "00482";
        sprites[482] = "00483";
        sprites[483] = "00484";
        sprites[484] = "00485";
        sprites[485] = "00486";
        sprites[486] = "00487";
        sprites[487] = "00488";
        sprites[488] = "00489";
        sprites[489] = "00490";
        sprites[490] = "00491";
        sprites[491] = "00492";
        sprites[492] = "00493";
        sprites[493] = "00494";
        sprites[494] = "00495";
        sprites[495] = "00496";
        sprites[496] = "00497";
        sprites[497] = "00498";
        sprites[498] = "00499";
        sprites[499] = "00500";
        sprites[500] = "00501";
        sprites[501] = "00502";
        sprites[502] = "00503";
        sprites[503] = "00504";
        sprites[504] = "00505";
        sprites[505] = "00506";
        sprites[506] = "00507";
        sprites[507] = "00508";
        sprites[508] = "00509";
        sprites[509] = "00510";
        sprites[510] = "00511";
        sprites[511] = "00512";
        sprites[512] = "00513";
        sprites[513] = "00514";
        sprites[514] = "00515";
        sprites[515] = "00516";
        sprites[516] = "00517";
        sprites[517] = "00518";
        sprites[518] = "00519";
        sprites[519] = "00520";
        sprites[520] = "00521";
        sprites[521] = "00522";
        sprites[522] = "00523";
        sprites[523] = "00524";
        sprites[524] = "00525";
        sprites[525] = "00526";
        sprites[526] = "00527";
        sprites[527] = "00528";
        sprites[528] = "00529";
        sprites[529] = "00530";
        sprites[530] = "00531";
        sprites[531] = "00532";
        sprites[532] = "00533";
        sprites[533] = "00534";
        sprites[534] = "00535";
        sprites[535] = "00536";
        sprites[536] = "00537";
        sprites[537] = "00538";
        sprites[538] = "00539";
        sprites[539] = "00540";
        sprites[540] = "00541";
        sprites[541] = "00542";
        sprites[542] = "00543";
        sprites[543] = "00544";
        sprites[544] = "00545";
        sprites[545] = "00546";
        sprites[546] = "00547";
        sprites[547] = "00548";
        sprites[548] = "00549";
        sprites[549] = "00550";
        sprites[550] = "00551";
        sprites[551] = "00552";
        sprites[552] = "00553";
        sprites[553] = "00554";
        sprites[554] = "00555";
        sprites[555] = "00556";
        sprites[556] = "00557";
        sprites[557] = "00558";
        sprites[558] = "00559";
        sprites[559] = "00560";
        sprites[560] = "00561";
        sprites[561] = "00562";
        sprites[562] = "00563";
        sprites[563] = "00564";
        sprites[564] = "00565";
        sprites[565] = "00566";
        sprites[566] = "00567";
        sprites[567] = "00568";
        sprites[568] = "00569";
        sprites[569] = "00570";
        sprites[570] = "00571";
        sprites[571] = "00572";
        sprites[572] = "00573";
        sprites[573] = "00574";
        sprites[574] = "00575";
        sprites[575] = "00576";
        sprites[576] = "00577";
        sprites[577] = "00578";
        sprites[578] = "00579";
        sprites[579] = "00580";
        sprites[580] = "00581";
        sprites[581] = "00582";
        sprites[582] = "00583";
        sprites[583] = "00584";
        sprites[584] = "00585";
        sprites[585] = "00586";
        sprites[586] = "00587";
        sprites[587] = "00588";
        sprites[588] = "00589";
        sprites[589] = "00590";
        sprites[590] = "00591";
        sprites[591] = "00592";
        sprites[592] = "00593";
        sprites[593] = "00594";
        sprites[594] = "00595";
        sprites[595] = "00596";
        sprites[596] = "00597";
        sprites[597] = "00598";
        sprites[598] = "00599";
        sprites[599] = "00600";
        sprites[600] = "00601";
        sprites[601] = "00602";
        sprites[602] = "00603";
        sprites[603] = "00604";
        sprites[604] = "00605";
        sprites[605] = "00606";
        sprites[606] = "00607";
        sprites[607] = "00608";
        sprites[608] = "00609";
        sprites[609] = "00610";
        sprites[610] = "00611";
        sprites[611] = "00612";
        sprites[612] = "00613";
        sprites[613] = "00614";
        sprites[614] = "00615";
        sprites[615] = "00616";
        sprites[616] = "00617";
        sprites[617] = "00618";
        sprites[618] = "00619";
        sprites[619] = "00620";
        sprites[620] = "00621";
        sprites[621] = "00622";
        sprites[622] = "00623";
        sprites[623] = "00624";
        sprites[624] = "00625";
        sprites[625] = "00626";
        sprites[626] = "00627";
        sprites[627] = "00628";
        sprites[628] = "00629";
        sprites[629] = "00630";
        sprites[630] = "00631";
        sprites[631] = "00632";
        sprites[632] = "00633";
        sprites[633] = "00634";
        sprites[634] = "00635";
        sprites[635] = "00636";
        sprites[636] = "00637";
        sprites[637] = "00638";
        sprites[638] = "00639";
        sprites[639] = "00640";
        sprites[640] = "00641";
        sprites[641] = "00642";
        sprites[642] = "00643";
        sprites[643] = "00644";
        sprites[644] = "00645";
        sprites[645] = "00646";
        sprites[646] = "00647";
        sprites[647] = "00648";
        sprites[648] = "00649";
        sprites[649] = "00650";
        sprites[650] = "00651";
        sprites[651] = "00652";
        sprites[652] = "00653";
        sprites[653] = "00654";
        sprites[654] = "00655";
        sprites[655] = "00656";
        sprites[656] = "00657";
        sprites[657] = "00658";
        sprites[658] = "00659";
        sprites[659] = "00660";
        sprites[660] = "00661";
        sprites[661] = "00662";
        sprites[662] = "00663";
        sprites[663] = "00664";
        sprites[664] = "00665";
        sprites[665] = "00666";
        sprites[666] = "00667";
        sprites[667] = "00668";
        sprites[668] = "00669";
        sprites[669] = "00670";
        sprites[670] = "00671";
        sprites[671] = "00672";
        sprites[672] = "00673";
        sprites[673] = "00674";
        sprites[674] = "00675";
        sprites[675] = "00676";
        sprites[676] = "00677";
        sprites[677] = "00678";
        sprites[678] = "00679";
        sprites[679] = "00680";
        sprites[680] = "00681";
        sprites[681] = "00682";
        sprites[682] = "00683";
        sprites[683] = "00684";
        sprites[684] = "00685";
        sprites[685] = "00686";
        sprites[686] = "00687";
        sprites[687] = "00688";
        sprites[688] = "00689";
        sprites[689] = "00690";
        sprites[690] = "00691";
        sprites[691] = "00692";
        sprites[692] = "00693";
        sprites[693] = "00694";
        sprites[694] = "00695";
        sprites[695] = "00696";
        sprites[696] = "00697";
        sprites[697] = "00698";
        sprites[698] = "00699";
        sprites[699] = "00700";
        sprites[700] = "00701";
        sprites[701] = "00702";
        sprites[702] = "00703";
        sprites[703] = "00704";
        sprites[704] = "00705";
        sprites[705] = "00706";
        sprites[706] = "00707";
        sprites[707] = "00708";
        sprites[708] = "00709";
        sprites[709] = "00710";
        sprites[710] = "00711";
        sprites[711] = "00712";
        sprites[712] = "00713";
        sprites[713] = "00714";
        sprites[714] = "00715";
        sprites[715] = "00716";
        sprites[716] = "00717";
        sprites[717] = "00718";
        sprites[718] = "00719";
        sprites[719] = "00720";
        sprites[720] = "00721";
        sprites[721] = "00722";
        sprites[722] = "00723";
        sprites[723] = "00724";
        sprites[724] = "00725";
        sprites[725] = "00726";
        sprites[726] = "00727";
        sprites[727] = "00728";
        sprites[728] = "00729";
        sprites[729] = "00730";
        sprites[730] = "00731";
        sprites[731] = "00732";
        sprites[732] = "00733";
        sprites[733] = "00734";
        sprites[734] = "00735";
        sprites[735] = "00736";
        sprites[736] = "00737";
        sprites[737] = "00738";
        sprites[738] = "00739";
        sprites[739] = "00740";
        sprites[740] = "00741";
        sprites[741] = "00742";
        sprites[742] = "00743";
        sprites[743] = "00744";
        sprites[744] = "00745";
        sprites[745] = "00746";
        sprites[746] = "00747";
        sprites[747] = "00748";
        sprites[748] = "00749";
        sprites[749] = "00750";
        sprites[750] = "00751";
        sprites[751] = "00752";
        sprites[752] = "00753";
        sprites[753] = "00754";
        sprites[754] = "00755";
        sprites[755] = "00756";
        sprites[756] = "00757";
        sprites[757] = "00758";
        sprites[758] = "00759";
        sprites[759] = "00760";
        sprites[760] = "00761";
        sprites[761] = "00762";
        sprites[762] = "00763";
        sprites[763] = "00764";
        sprites[764] = "00765";
        sprites[765] = "00766";
        sprites[766] = "00767";
        sprites[767] = "00768";
        sprites[768] = "00769";
        sprites[769] = "00770";
        sprites[770] = "00771";
        sprites[771] = "00772";
        sprites[772] = "00773";
        sprites[773] = "00774";
        sprites[774] = "00775";
        sprites[775] = "00776";
        sprites[776] = "00777";
        sprites[777] = "00778";
        sprites[778] = "00779";
        sprites[779] = "00780";
        sprites[780] = "00781";
        sprites[781] = "00782";
        sprites[782] = "00783";
        sprites[783] = "00784";
        sprites[784] = "00785";
        sprites[785] = "00786";
        sprites[786] = "00787";
        sprites[787] = "00788";
        sprites[788] = "00789";
        sprites[789] = "00790";
        sprites[790] = "00791";
        sprites[791] = "00792";
        sprites[792] = "00793";
        sprites[793] = "00794";
        sprites[794] = "00795";
        sprites[795] = "00796";
        sprites[796] = "00797";
        sprites[797] = "00798";
        sprites[798] = "00799";
        sprites[799] = "00800";
    }

    #endregion
    /// <summary>
    /// Recycling two-column grid view that shows one page of images; its item and recycle callbacks
    /// are set in initGrid.
    /// </summary>
    public LoopStaggeredGridView mLoopListView;

    /// <summary>
    /// Lays out two 400-wide columns centred in the content width. With content width 1080: (1080 -
    /// 800 - 50) / 2 = 115 padding per side, so 115 + 400 + 50 + 400 + 115 = 1080 with a 50 gap
    /// between columns.
    /// </summary>
    public void initGrid()
    {
        ScrollRect scroll = mLoopListView.gameObject.GetComponent<ScrollRect>();
        float ContentWidth = scroll.content.rect.width;
        float ItemWidth = 400;
        float HorizontalMargin = 50f;


        float leftSize = (ContentWidth - ItemWidth*2 - HorizontalMargin )/2;
       float rightSize = leftSize;

        GridViewLayoutParam GridDataParam = new GridViewLayoutParam();
        GridDataParam.mPadding1 = leftSize;
        GridDataParam.mPadding2 = rightSize;
        GridDataParam.mColumnOrRowCount = 2;
        GridDataParam.mItemWidthOrHeight = ItemWidth;

        mLoopListView.mOnItemIsBeingRecycled = OnItemIsBingRecycled;

        // Each page holds pageImageCount cells; the tab offset is applied later in
        // OnGetItemByIndex, not here.
        mLoopListView.InitListView(ConfigController.Config.pageImageCount, GridDataParam, OnGetItemByIndex);
    }

    
    /// <summary>
    /// When a cell scrolls out and is reused, its click listeners are removed and its sprite
    /// cleared so UnloadUnusedAssets can release the texture.
    /// </summary>
    void OnItemIsBingRecycled(LoopStaggeredGridViewItem item)
    {
        item.GetComponent<Button>().onClick.RemoveAllListeners();
        item.GetComponent<GridButton>().image.sprite = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Builds or rebinds a grid cell for a row index on the current page, setting its label, click
    /// handler, lock icon and finished art. A negative index returns null.
    /// </summary>
    LoopStaggeredGridViewItem OnGetItemByIndex(LoopStaggeredGridView listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        //get a new item. 
        
       
        LoopStaggeredGridViewItem item = listView.NewListViewItem("Grid Button");
       
        // Cell height matches the 400 item width in initGrid, giving square cells.
        item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 400);
        
        // Turns a page-local index into an image index; with pageImageCount 100, tab 2 and index 5
        // the result is 205, labelled "206", loading sprites[205].
        int absoluteIndex = index + ConfigController.Config.pageImageCount * currentTab;

        

        // Reused cells still hold the handler from their last binding, so it is removed before
        // adding the new one.
        item.GetComponent<Button>().onClick.RemoveAllListeners();
        // Deactivating and reactivating makes Unity run OnDisable and OnEnable again on the cell's
        // components.
        item.gameObject.SetActive(false);
        item.gameObject.SetActive(true);
        // The click lambda captures k and item as they are during this binding, so the tap opens
        // the image this cell is showing now.
        int k = absoluteIndex;
        item.GetComponent<Button>().onClick.AddListener(() => SetGame(k,item));
        item.GetComponent<GridButton>().indexText.text = (absoluteIndex + 1).ToString();
        item.GetComponent<GridButton>().image.sprite = null;
        
        //need to restore video would be set to false
        if (CUtils.IsUnlockAll())
        {
            item.GetComponent<GridButton>().videoToUnlock = false;
            item.GetComponent<GridButton>().AdLocked.gameObject.SetActive(false);
            videoToUnlocks[absoluteIndex] = false;
        }
        else
        {
            // purchase not done need to do ad unlocking
            if (videoToUnlocks[absoluteIndex] && (!CUtils.GetBool(("adUnlocked_" + sprites[absoluteIndex]), false)))
            {
                item.GetComponent<GridButton>().videoToUnlock = true;
                item.GetComponent<GridButton>().AdLocked.gameObject.SetActive(true);

            }
            else
            {
                videoToUnlocks[absoluteIndex] = false;
                item.GetComponent<GridButton>().videoToUnlock = false;
                item.GetComponent<GridButton>().AdLocked.gameObject.SetActive(false);
            }

        }

        // Finished images, saved by ImageFinished under "Image<index>", show their art with no
        // number; unfinished ones keep the art hidden and show only the number label.
        bool complete = (PlayerPrefs.GetInt("Image" + absoluteIndex) == 1);
        if (complete)
        {
            item.GetComponent<GridButton>().indexText.text = string.Empty;
            item.GetComponent<GridButton>().image.sprite = Resources.Load<Sprite>("polyart/" + sprites[absoluteIndex]);
            item.GetComponent<GridButton>().image.gameObject.SetActive(true);
        }
        else
        {
            item.GetComponent<GridButton>().image.gameObject.SetActive(false);
        }




        return item;
    }
}
