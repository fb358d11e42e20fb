// Does Unity's part for Poly4u: builds in code the scene that Unity would load (its objects, the fields set in the
// inspector, each button's OnClick list) and turns typed commands into the player's clicks, drags and keys.
using System;
using System.Globalization;
using SuperScrollView;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Program calls Build once before any Command; Command then acts through Host on the objects and
/// listeners that Build wired into the GameController.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Only isPlayStore is true among the store flags, so CUtils takes its Play Store branches; a
    /// pageImageCount of 100 gives Build 800 / 100 = 8 page tabs.
    /// </summary>
    public static GameConfig PlayStoreConfig()
    {
        return new GameConfig
        {
            isPlayStore = true,
            isInAppEnabled = true,
            pageImageCount = 100,
            androidPackageID = "com.poly4u.puzzle",
            mintegralAppKey = "poly4u-mintegral-key",
            admob = new GameConfig.Admob
            {
                amazon = AdUnits("amazon"),
                playstore = AdUnits("playstore"),
                samsung = AdUnits("samsung"),
                huawei = AdUnits("huawei"),
                mi = AdUnits("mi"),
                aptiode = AdUnits("aptoide"),
                others = AdUnits("others"),
            },
        };
    }

    /// <summary>
    /// Each id is the store name plus a suffix, so "mi" gives appID "mi-app" and Reward
    /// "mi-reward"; no id is empty, so the ad stubs load every one.
    /// </summary>
    static MyAdunit AdUnits(string store)
    {
        return new MyAdunit
        {
            appID = store + "-app",
            Banner = store + "-banner",
            Interstitial = store + "-interstitial",
            inhouseInterstitial = store + "-inhouse",
            Reward = store + "-reward",
            mopubBanner = store + "-mopub",
            mintegralAppID = store + "-mintegral-app",
            mintegralFull = store + "-mintegral-full",
            mintegralReward = store + "-mintegral-reward",
        };
    }

    public static void Build(GameConfig config)
    {
        Application.version = "1.0";
        new GameObject("Config").AddComponent<ConfigController>().config = config;
        GameController game = new GameObject("Game").AddComponent<GameController>();
        game.adMobManager = new GameObject("Ads").AddComponent<AdmobController>();
        // Both arrays hold one entry for each of the 800 pictures, the same count that the page
        // tabs divide below.
        game.sprites = new string[800];
        game.videoToUnlocks = new bool[800];
        // Every fifth picture needs a video to unlock: indexes 4, 9, 14 up to 799, 160 in all.
        for (int i = 4; i < 800; i += 5)
        {
            game.videoToUnlocks[i] = true;
        }
        GameObject sounds = new GameObject("Sounds");
        game.openImageSound = sounds.AddComponent<AudioSource>();
        game.imageFinishedGame = sounds.AddComponent<AudioSource>();
        game.imageFinishedMenu = sounds.AddComponent<AudioSource>();
        // With no parent the canvas is a root object, and every screen and dialog below hangs
        // under it.
        Transform canvas = Ui("Canvas", null).transform;

        // Alpha 1 makes MENU the only screen that starts visible and clickable; GAME, SETTINGS and
        // TUTORIAL start at 0.
        game.MENU = Group("MENU", canvas, 1);
        Transform menu = game.MENU.transform;
        game.myScrollRect = Ui("Grid", menu).AddComponent<ScrollRect>();
        game.myScrollRect.content = (RectTransform)Ui("Content", game.myScrollRect.transform).transform;
        game.myScrollRect.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 1080);
        game.mLoopListView = game.myScrollRect.gameObject.AddComponent<LoopStaggeredGridView>();
        // Registers GridButtonPrefab as the source of cells under the name Grid Button.
        game.mLoopListView.itemPrefabs["Grid Button"] = GridButtonPrefab;
        // Integer division gives one tab per full page (8 here, named Page 1 to Page 8 and set to
        // tabs 0 to 7); a partial page is dropped, and a pageImageCount of 0 throws
        // DivideByZeroException.
        for (int tab = 0; tab < 800 / config.pageImageCount; tab++)
        {
            // The copy is needed because every lambda in a for loop would otherwise share tab and
            // see its final value, 8.
            int tabIndex = tab;
            Btn("Page " + (tab + 1), menu, () => game.SetTab(tabIndex));
        }
        Btn("Settings", menu, game.SetSettings);
        Btn("Share", menu, game.ShareApp);
        Btn("More Games", menu, game.showMoreApp);
        // Starts hidden; a click buys "no_ads" through InAppStore and passes game.PurchaseNoAds as
        // the callback.
        game.noAdsButton = Btn("No Ads", menu, () => InAppStore.Buy("no_ads", game.PurchaseNoAds), false);
        // Gets no listener here, so clicking it runs nothing from Scene.
        game.restoreButton = Btn("Restore", menu, null, false);

        game.GAME = Group("GAME", canvas, 0);
        game.rotationCenter = Ui("RotationCenter", game.GAME.transform).AddComponent<RotationCenter>();
        // The whole picture, which RotationCenter hides while its parts are in play and shows
        // again on finish.
        game.rotationCenter.imageSR = Ui("Picture", game.rotationCenter.transform).AddComponent<SpriteRenderer>();
        game.backButton = Btn("Back", game.GAME.transform, game.BackClicked);
        // Starts hidden; when clicked it calls SetGrid with true.
        game.nextButton = Btn("Next", game.GAME.transform, () => game.SetGrid(true), false);
        game.moreButton = Btn("More", game.GAME.transform, game.showMoreApp, false);

        game.SETTINGS = Group("SETTINGS", canvas, 0);
        Transform settings = game.SETTINGS.transform;
        // The personalised ads row starts hidden.
        game.personalizedAds = Ui("Personalised Ads", settings, false);
        Label("Label", game.personalizedAds.transform, "Personalised ads");
        // A null action leaves the toggle's Button without a listener from Scene; its Image and
        // sprites are added next.
        GameObject toggle = Btn("Toggle", game.personalizedAds.transform, null);
        toggle.AddComponent<Image>();
        game.buttonGPDRToggle = toggle.AddComponent<ButtonGPDRToggle>();
        game.buttonGPDRToggle.onSprite = Art("on");
        game.buttonGPDRToggle.offSprite = Art("off");
        Btn("Privacy Settings", settings, game.showGPDR);
        Btn("Terms", settings, game.showTOS);
        Btn("Privacy", settings, game.showPrivacy);
        Btn("Rate", settings, game.RateApp);
        Btn("Feedback", settings, game.SendFeedback);
        Btn("Tutorial", settings, game.SetTutorial);
        // A lambda is needed because SetGrid has an optional parameter, and such a method group
        // cannot convert to the parameterless UnityAction.
        Btn("Back", settings, () => game.SetGrid());

        game.TUTORIAL = Group("TUTORIAL", canvas, 0);
        Label("Text", game.TUTORIAL.transform, "Drag to turn the picture until its parts make it whole");
        Btn("Play", game.TUTORIAL.transform, () => game.SetGrid());

        // Black at alpha 0 and not a raycast target, so the fade is invisible at first and never
        // takes clicks.
        game.fadeImage = Ui("Fade", canvas).AddComponent<Image>();
        game.fadeImage.color = new Color(0, 0, 0, 0);
        game.fadeImage.raycastTarget = false;
        game.fadeSpeed = 6;
        // A half-transparent black overlay, hidden until shown.
        game.termsDialogOverlay = Ui("Overlay", canvas, false);
        game.termsDialogOverlay.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);

        game.termsDialog = Ui("Terms Dialog", canvas, false);
        Label("Text", game.termsDialog.transform, "Please read and accept our Terms of Service and Privacy Policy");
        Btn("Accept", game.termsDialog.transform, game.AcceptClicked);
        Btn("Terms", game.termsDialog.transform, game.showTOS);
        Btn("Privacy", game.termsDialog.transform, game.showPrivacy);

        game.gdprScreen = Ui("Consent", canvas, false);
        Label("Text", game.gdprScreen.transform, "Can we use your data to show you personalised ads?");
        Btn("Yes", game.gdprScreen.transform, game.consentClicked);
        Btn("No", game.gdprScreen.transform, game.noconsentClicked);

        game.rateDialog = Ui("Rate Dialog", canvas, false);
        Transform rate = game.rateDialog.transform;
        game.rateEnjoyText = Label("Enjoy", rate, "Do you enjoy Poly4u?");
        // Only the question and the Yes, No and Close buttons start visible; the review text and
        // the Review and Feedback buttons start hidden.
        game.rateReviewText = Label("Review Text", rate, "Please leave us a review", false);
        game.rateYesButton = Btn("Yes", rate, game.RateYesClicked);
        game.rateNoButton = Btn("No", rate, game.RateNoClicked);
        game.rateReviewButton = Btn("Review", rate, game.ReviewApp, false);
        game.rateFeedbackButton = Btn("Feedback", rate, game.SendFeedback, false);
        Btn("Close", rate, game.CloseRateDialog);

        game.rewardDialog = Ui("Reward Dialog", canvas, false);
        Label("Text", game.rewardDialog.transform, "Watch a video to unlock this picture");
        game.rewardUnlockButton = Btn("Watch Video", game.rewardDialog.transform, game.showRewardVideo);
        // Buys "unlock_all" through InAppStore and passes game.purchaseAll as the callback.
        game.rewardPurchaseButton = Btn("Unlock All", game.rewardDialog.transform, () => InAppStore.Buy("unlock_all", game.purchaseAll));
        Btn("Close", game.rewardDialog.transform, game.CloseRewardDialog);

        // The ParticleSystem sits on the same object as UIParticles, so PlayParticles moves the
        // very object that emits.
        game.uiParticlesParent = (RectTransform)Ui("Particles", canvas).transform;
        UIParticles particles = game.uiParticlesParent.gameObject.AddComponent<UIParticles>();
        particles.particles = particles.gameObject.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Each call builds a new cell with no parent: the Button takes clicks, the Animator plays Roll
    /// and Appear, and the picture, number and lock are children wired into GridButton.
    /// </summary>
    static GameObject GridButtonPrefab()
    {
        GameObject item = Ui("Grid Button", null);
        item.AddComponent<Button>();
        item.AddComponent<Animator>();
        item.AddComponent<LoopStaggeredGridViewItem>();
        GridButton cell = item.AddComponent<GridButton>();
        cell.image = Ui("Picture", item.transform).AddComponent<Image>();
        // The picture and the lock do not catch the pointer, so the pointer over the cell is left
        // to the cell's own components.
        cell.image.raycastTarget = false;
        // The number label starts empty.
        cell.indexText = Label("Number", item.transform, "").GetComponent<Text>();
        cell.AdLocked = Ui("Locked", item.transform).AddComponent<Image>();
        cell.AdLocked.sprite = Art("lock");
        cell.AdLocked.raycastTarget = false;
        return item;
    }

    /// <summary>
    /// Every UI object has a RectTransform from the start, which the casts to RectTransform for
    /// Content and Particles rely on; a parent of null leaves it at the scene root.
    /// </summary>
    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Alpha 0 also turns interaction and raycasts off, which is the state HideAllCGs leaves, and
    /// alpha 1 turns them on as EnableCG does.
    /// </summary>
    static CanvasGroup Group(string name, Transform parent, float alpha)
    {
        CanvasGroup group = Ui(name, parent).AddComponent<CanvasGroup>();
        group.alpha = alpha;
        group.interactable = group.blocksRaycasts = alpha > 0;
        return group;
    }

    static GameObject Label(string name, Transform parent, string text, bool active = true)
    {
        GameObject go = Ui(name, parent, active);
        go.AddComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// A null onClick leaves the Button with no listener, as for Restore and the settings toggle.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        GameObject go = Ui(name, parent, active);
        go.AddComponent<Button>();
        if (onClick != null)
        {
            go.GetComponent<Button>().onClick.AddListener(onClick);
        }
        return go;
    }

    // Art that the scene holds and the game does not load: a blank placeholder of that name.
    static Sprite Art(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(16, 16), new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Printed for an unknown command or one whose arguments fail their check.
    /// </summary>
    const string Usage = "Commands: click NAME [N] | drag X1 Y1 X2 Y2 | key Escape | wait SECONDS | show";

    // Plays one typed command, then about a second of frames (wait: that many seconds).
    public static void Command(string line)
    {
        // Null separators split on whitespace, and RemoveEmptyEntries drops runs of it, so "
        // click  Next " gives click and Next.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and runs no frames.
        if (words.Length == 0)
        {
            return;
        }
        // Joins the words after the command with single spaces, so "click Page  2" gives "Page 2".
        string rest = string.Join(" ", words, 1, words.Length - 1);
        float seconds = 1f;
        // Words that are not numbers become NaN, so "drag 1 2 x 4" fails the drag check; a command
        // given alone yields an empty array.
        float[] numbers = Array.ConvertAll(words[1..], w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN);
        switch (words[0])
        {
            case "click":
                // The whole name is tried first; only if that fails and the last word is an int is
                // it tried as a count, so "click Back 2" falls back to Host.Click("Back", 2).
                if (!Host.Click(rest) && !(words.Length > 2 && int.TryParse(words[^1], out int n) && Host.Click(string.Join(" ", words, 1, words.Length - 2), n)))
                {
                    Console.WriteLine("No button to click: " + rest);
                }
                break;
            // A command whose when-check fails falls through to default, prints the usage and runs
            // no frames.
            case "drag" when numbers.Length == 4 && !Array.Exists(numbers, float.IsNaN):
                Host.Drag(new Vector2(numbers[0], numbers[1]), new Vector2(numbers[2], numbers[3]));
                break;
            // This overload is case-sensitive, so "key escape" fails, and it also accepts a number
            // such as "key 27".
            case "key" when Enum.TryParse(rest, out KeyCode key):
                Host.PressKey(key);
                break;
            // Needs exactly one non-negative number; "wait 0" still calls Host.Run(0).
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                seconds = numbers[0];
                break;
            // Prints the scene and returns without running frames.
            case "show":
                Console.Write(Host.Show());
                return;
            default:
                Console.WriteLine(Usage);
                return;
        }
        // Runs 1 second of frames unless wait set another length.
        Host.Run(seconds);
    }
}
