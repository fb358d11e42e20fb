/*
 * Each test starts the game through Play's helpers on its own empty prefs file, drives it with the
 * typed commands a player would send, and checks the text dump of the screen or what the game
 * printed. Restart closes the game and relaunches it on the same prefs file, so any check after it
 * shows what the game saved. Calling Printed just before an action throws away earlier output, so
 * the next call holds only that action's lines. Store builds and ad units are chosen by editing
 * the config before the start, and the stub store refuses every purchase until InAppStore.paid is
 * set.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.Chartboost;
using UnityEngine;
using Xunit;

// One test for each thing a player does, played as a player would.
public class PlayerTests : Play
{
    [Fact]
    public void FirstStartShowsPageOneAndTheTerms()
    {
        Start();
        string screen = Screen;
        Assert.Contains("Terms Dialog", screen);
        // The newline right after "1" shows that cell 1 carries no Locked mark, while cell 5 does.
        // Page one runs from 1 to 100.
        Assert.Contains("Grid Button <button> | Number \"1\"\n", screen);
        Assert.Contains("Grid Button <button> | Number \"5\" | Locked [lock]", screen);
        Assert.Contains("Number \"100\"", screen);
        Assert.DoesNotContain("Number \"101\"", screen);
        // The terms dialog is still on top, so clicking a cell under it must not start a game.
        Do("click Grid Button 1");
        Assert.DoesNotContain("GAME", Screen);
    }

    [Theory]
    [InlineData("en-US", false)]
    [InlineData("de-DE", true)]
    [InlineData("", true)]
    public void AcceptingTheTermsAsksConsentOnlyWhereGdprMayApply(string culture, bool asked)
    {
        Start(culture: culture);
        Do("click Accept");
        Assert.Equal(asked, Screen.Contains("Consent"));
        Assert.Equal(!asked, Screen.Contains("TUTORIAL"));
        Assert.Equal(!asked, CUtils.IsGDPRConsent());
        // Where consent is still pending the interstitial may not exist yet, so ?. together with
        // == true counts a null ad as not loaded.
        Assert.Equal(!asked, AdmobController.instance.interstitial?.IsLoaded() == true);
    }

    [Theory]
    [InlineData("Yes", true)]
    [InlineData("No", false)]
    public void ConsentIsSavedAndSetsTheAdRequests(string answer, bool consent)
    {
        StartOnGrid(culture: "de-DE", consent: answer);
        Assert.Equal(consent, CUtils.IsGDPRConsent());
        // A consenting player gets requests without the npa extra, which asks AdMob for
        // non-personalised ads.
        Assert.Equal(consent, !AdRequest.Last.Extras.ContainsKey("npa"));
        Assert.Equal(consent, MediationConsent.consent["Vungle"]);
        Assert.Equal(consent, EasyMobile.Advertising.DataPrivacyConsent);
        // After the relaunch the terms are not asked again, the saved answer is read back, and an
        // interstitial loads at once without a new consent screen.
        Restart();
        Assert.DoesNotContain("Terms Dialog", Screen);
        Assert.Equal(consent, CUtils.IsGDPRConsent());
        Assert.True(AdmobController.instance.interstitial.IsLoaded());
    }

    [Fact]
    public void PersonalisedAdsToggleShowsAndFlipsTheConsent()
    {
        StartOnGrid(culture: "de-DE");
        Do("click Settings");
        Assert.Contains("Personalised Ads | Label \"Personalised ads\" | Toggle [on] <button>", Screen);
        Do("click Toggle");
        Assert.Contains("Toggle [off]", Screen);
        Assert.False(CUtils.IsGDPRConsent());
        Assert.False(MediationConsent.consent["Vungle"]);
        Assert.False(EasyMobile.Advertising.DataPrivacyConsent);
        // Privacy Settings reopens the consent screen. Answering Yes and coming back through Play
        // to Settings shows the toggle on again.
        Do("click Privacy Settings", "click Yes", "click Play", "click Settings");
        Assert.Contains("Toggle [on]", Screen);
    }

    [Fact]
    public void PagesSettingsAndTutorialScreens()
    {
        StartOnGrid();
        Do("click Page 2");
        // Page 2 starts at cell 101, so no cell of page one is left on screen.
        Assert.Contains("Number \"101\"", Screen);
        Assert.DoesNotContain("Number \"100\"", Screen);
        Do("click Settings");
        Assert.Contains("SETTINGS", Screen);
        Assert.DoesNotContain("MENU", Screen);
        Do("click Tutorial");
        Assert.Contains("TUTORIAL", Screen);
        Do("click Play");
        Assert.Contains("MENU", Screen);
    }

    [Fact]
    public void TurningAPictureBackFinishesIt()
    {
        StartOnGrid();
        Do("click Grid Button 3");
        // The player starts from a turned, broken-up view of the picture. TurnBack then drags it
        // to zero and finishes it.
        Assert.Contains("Part 3,3", Screen);
        Assert.Contains("[banner playstore-banner]", Screen);
        TurnBack();
        Assert.Contains("GAME | Next <button> | More <button>\n    RotationCenter | Picture [00003]", Screen);
        // Cell numbers start at 1 and prefs keys at 0, so cell 3 is saved as Image2.
        Assert.Equal(1, PlayerPrefs.GetInt("Image2"));
        Do("click Next");
        // Once finished, the cell shows its picture and an empty number, and the banner stays only
        // while a game is on.
        Assert.Contains("Grid Button <button> | Picture [00003] | Number \"\"", Screen);
        Assert.DoesNotContain("banner", Screen);
    }

    [Fact]
    public void BackMidGameRemovesThePartsAndShowsAnInterstitial()
    {
        StartOnGrid();
        Do("click Grid Button 1");
        // Clears the output of starting the game, so the check below sees only what Back printed.
        Printed();
        Do("click Back");
        Assert.Contains("AdMob: interstitial shown (playstore-interstitial)", Printed());
        Assert.Contains("MENU", Screen);
        // The single child left under the rotation center means every part of the picture was
        // removed.
        Assert.Single(GameController.instance.rotationCenter.transform.children);
    }

    [Fact]
    public void WatchingAVideoUnlocksALockedPicture()
    {
        StartOnGrid();
        Do("click Grid Button 5");
        Assert.Contains("Reward Dialog", Screen);
        Do("click Watch Video");
        Assert.Contains("AdMob: rewarded video shown (playstore-reward)", Printed());
        Assert.Contains("RotationCenter rotation", Screen);
        // activeImage counts from 0, so cell 5 is image 4.
        Assert.Equal(5 - 1, GameController.activeImage);
        Restart();
        Assert.Contains("Number \"5\"\n", Screen);
        // The unlock is saved for that one picture only: after the restart cell 5 has no lock,
        // while cell 10 keeps its lock.
        Assert.Contains("Number \"10\" | Locked [lock]", Screen);
    }

    [Fact]
    public void WithNoVideoLoadedTheRewardDialogSaysSo()
    {
        // Emptying both the AdMob and the Mintegral reward unit leaves no video to show, so the
        // game shows a toast and starts nothing.
        StartOnGrid(Config(c => c.admob.playstore.Reward = c.admob.playstore.mintegralReward = ""));
        Do("click Grid Button 5", "click Watch Video");
        Assert.Contains("Toast: Video not ready", Printed());
        Assert.DoesNotContain("GAME", Screen);
    }

    [Fact]
    public void StorePurchasesUnlockAllAndRemoveAds()
    {
        StartOnGrid();
        // Cell 5 opens the reward dialog, which holds Unlock All, and Close dismisses it. With
        // paid unset both purchases are refused, so the banner is still shown in cell 1.
        Do("click No Ads", "click Grid Button 5", "click Unlock All", "click Close", "click Grid Button 1");
        Assert.Contains("[banner playstore-banner]", Screen);
        Do("click Back");
        string printed = Printed();
        Assert.Contains("Store: unlock_all not bought", printed);
        Assert.Contains("AdMob: interstitial shown", printed);
        Assert.Contains("Locked [lock]", Screen);
        // From here the stub store answers paid, so the same clicks now unlock every cell and
        // remove the banner and the interstitial.
        InAppStore.paid = true;
        Do("click Grid Button 5", "click Unlock All", "click Close");
        Assert.DoesNotContain("Locked", Screen);
        Do("click No Ads", "click Grid Button 5");
        Printed();
        Assert.DoesNotContain("banner", Screen);
        Do("click Back");
        Assert.DoesNotContain("interstitial", Printed());
    }

    [Theory]
    [InlineData("Yes", "Review", "Open URL: https://play.google.com/store/apps/details?id=com.poly4u.puzzle")]
    [InlineData("No", "Feedback", "Open URL: mailto:")]
    public void RateDialogAfterTheFifthPicture(string answer, string then, string opened)
    {
        StartOnGrid();
        // Cell 5 is locked, so cells 1 to 4 and then 6 make five finished pictures. The dialog
        // appears only after the fifth.
        for (int cell = 1; cell <= 4; cell++) FinishPicture(cell);
        Assert.DoesNotContain("Rate Dialog", Screen);
        FinishPicture(6);
        Assert.Contains("Rate Dialog | Enjoy \"Do you enjoy Poly4u?\" | Yes <button> | No <button> | Close <button>", Screen);
        Do("click " + answer);
        Assert.Contains(then + " <button> | Close <button>", Screen);
        Assert.DoesNotContain("Yes <button>", Screen);
        Printed();
        Do("click " + then);
        // The link is the first line printed after the click, and the game counts as rated
        // whichever way the player answered.
        Assert.StartsWith(opened, Printed());
        Assert.True(CUtils.IsGameRated());
    }

    /// <summary>
    /// The other row sets no store flag at all, so it shows the plain Android fallback. Samsung and
    /// Huawei builds still share a Play Store link.
    /// </summary>
    [Theory]
    [InlineData("play", "Playstore version", "https://play.google.com/store/apps/details?id=")]
    [InlineData("amazon", "FireOS version", "amzn://apps/android?p=")]
    [InlineData("samsung", "Samsung Android version", "https://play.google.com/store/apps/details?id=")]
    [InlineData("huawei", "HW Android version", "https://play.google.com/store/apps/details?id=")]
    [InlineData("other", "Android version", "https://play.google.com/store/apps/details?id=")]
    public void ShareAndFeedbackNameTheStoreBuild(string store, string subject, string link)
    {
        StartOnGrid(ForStore(store));
        Do("click Share", "click Settings", "click Feedback");
        string printed = Printed();
        Assert.Contains("Share: Try this amazing game. " + link + "com.poly4u.puzzle [sharelogo]", printed);
        // Spaces in the mail subject are sent as %20, so a subject reads like
        // Feedback%20for%20Poly4u(Playstore%20version%201.0).
        Assert.Contains("Open URL: mailto:support@studio.example?subject=Feedback%20for%20Poly4u(" + subject.Replace(" ", "%20") + "%201.0)", printed);
    }

    [Theory]
    [InlineData("play", "https://play.google.com/store/apps/developer?id=Sample%20Studio%20Ltd%3A%20Fun%20Games%20%26%20Apps%20for%20Free", "https://play.google.com/store/apps/details?id=com.poly4u.puzzle")]
    [InlineData("amazon", "amzn://apps/android?showAll=1&p=com.color.by.number.free.sandbox.pixel.art.coloring", "amzn://apps/android?p=com.poly4u.puzzle")]
    [InlineData("samsung", "samsungapps://ProductDetail/com.merge.plane.car.dragon.gem.free", "samsungapps://ProductDetail/com.poly4u.puzzle")]
    [InlineData("huawei", "appmarket://details?id=com.color.by.number.free.sandbox.pixel.art.coloring.huawei", "appmarket://details?id=com.poly4u.puzzle")]
    [InlineData("mi", "mimarket://details?id=com.color.by.number.free.sandbox.pixel.art.coloring", "mimarket://details?id=com.poly4u.puzzle")]
    [InlineData("other", "market://details?id=com.color.by.number.free.sandbox.pixel.art.coloring", "market://details?id=com.poly4u.puzzle")]
    public void MoreGamesRateAndLegalLinksPerStoreBuild(string store, string moreGames, string rate)
    {
        StartOnGrid(ForStore(store));
        Do("click More Games", "click Settings", "click Rate", "click Terms", "click Privacy");
        // Equal on the whole output proves these five clicks print exactly four links, in this
        // order. Opening Settings prints nothing.
        Assert.Equal("Open URL: " + moreGames + "\nOpen URL: " + rate + "\nOpen URL: http://www.studio.example/terms.html\nOpen URL: http://www.studio.example/privacy.html\n", Printed());
    }

    [Fact]
    public void EscapeQuitsAndKeepsTheProgress()
    {
        StartOnGrid();
        FinishPicture(1);
        Do("key Escape");
        Assert.True(Host.quit);
        // Escape has already quit the game and saved its prefs, so the test calls Launch rather
        // than Restart, which would quit once more.
        Launch();
        Assert.Contains("Grid Button <button> | Picture [00001]", Screen);
    }
}
