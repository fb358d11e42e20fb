/*
 * Each test reaches past the buttons into the game's statics and private state, then calls its
 * rules directly or through a few clicks. It checks the outcome on the text screen and in the
 * printed output. Rows of data pin each branch to a concrete input, so a changed threshold, store
 * or culture rule fails one named row.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules and branches that play rests on.
public class RuleTests : Play
{
    [Theory]
    [InlineData(4, false, 0, "")]
    [InlineData(5, false, 0, "rate")]
    [InlineData(5, true, 0, "")]
    [InlineData(5, false, CUtils.MAX_RATE_PROMPT, "")]
    [InlineData(14, false, 0, "interstitial")]
    [InlineData(16, false, 0, "rate")]
    [InlineData(7, true, 0, "interstitial")]
    public void RatePromptAfterFinishedPictures(int finished, bool rated, int prompts, string shown)
    {
        StartOnGrid();
        if (rated) CUtils.SetRateGame();
        for (int i = 0; i < prompts; i++) CUtils.addRatePromptCount();
        // complete_count is a private instance field, so reflection sets the number of finished
        // pictures without playing them.
        typeof(GameController).GetField("complete_count", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GameController.instance, finished);
        Printed();
        GameController.instance.promptRateIfRequired();
        // Runs one second of game time, so anything the prompt sets off within that second is on
        // screen or printed before the checks.
        Host.Run(1f);
        Assert.Equal(shown == "rate", Screen.Contains("Rate Dialog"));
        Assert.Equal(shown == "interstitial", Printed().Contains("interstitial shown"));
    }

    [Theory]
    [InlineData("play", "en-US", "playstore-interstitial", "AdMob: interstitial shown (playstore-interstitial)")]
    [InlineData("play", "zh-CN", "playstore-interstitial", "Mintegral: interstitial video shown (huawei-mintegral-full)")]
    [InlineData("huawei", "en-US", "huawei-interstitial", "Mintegral: interstitial video shown (huawei-mintegral-full)")]
    [InlineData("amazon", "zh-CN", "amazon-interstitial", "AdMob: interstitial shown (amazon-interstitial)")]
    [InlineData("play", "en-US", "", "EasyMobile: UnityAds interstitial shown")]
    public void InterstitialWaterfall(string store, string culture, string playstoreInterstitial, string shown)
    {
        GameConfig config = ForStore(store);
        config.admob.playstore.Interstitial = playstoreInterstitial;
        StartOnGrid(config, culture);
        Printed();
        Assert.True(AdmobController.instance.ShowInterstitial());
        // Trim drops the final newline. Equal then proves exactly one network showed the ad.
        Assert.Equal(shown, Printed().Trim());
    }

    [Theory]
    [InlineData("zh-CN", "playstore-reward", "Mintegral: rewarded video shown (huawei-mintegral-reward)")]
    [InlineData("en-US", "", "EasyMobile: UnityAds rewarded ad shown")]
    public void RewardedVideoWaterfallUnlocksThePicture(string culture, string admobUnit, string shown)
    {
        StartOnGrid(Config(c => c.admob.playstore.Reward = admobUnit), culture);
        Do("click Grid Button 5");
        Printed();
        Do("click Watch Video");
        Assert.Equal(shown, Printed().Trim());
        Assert.Contains("RotationCenter rotation", Screen);
        // The unlock is saved under the picture's five-digit number.
        Assert.True(CUtils.GetBool("adUnlocked_00005", false));
    }

    [Theory]
    [InlineData("amazon")]
    [InlineData("play")]
    [InlineData("samsung")]
    [InlineData("huawei")]
    [InlineData("mi")]
    [InlineData("aptoide")]
    [InlineData("other")]
    public void AdUnitsOfTheStoreBuild(string store)
    {
        StartOnGrid(ForStore(store));
        Do("click Grid Button 1");
        // Banner units take the store's name, except play, which maps to playstore, and other,
        // which maps to others. For example, aptoide expects [banner aptoide-banner].
        Assert.Contains("[banner " + (store == "play" ? "playstore" : store == "other" ? "others" : store) + "-banner]", Screen);
    }

    [Fact]
    public void InterstitialsAreSpacedAndGoneWithAdsRemoved()
    {
        StartOnGrid();
        Printed();
        // true shows the ad even inside the interval. Later calls with false wait until
        // INTERSTITIAL_INTERVAL seconds have passed, so nothing is shown one second early and an
        // ad is shown right at the interval.
        CUtils.ShowInterstitialAd(true);
        Assert.Contains("interstitial shown", Printed());
        Host.Run(CUtils.INTERSTITIAL_INTERVAL - 1);
        CUtils.ShowInterstitialAd(false);
        Assert.Empty(Printed());
        Host.Run(1f);
        CUtils.ShowInterstitialAd(false);
        Assert.Contains("interstitial shown", Printed());
        CUtils.SetRemoveAds(true);
        // With ads removed, even a forced show prints nothing.
        CUtils.ShowInterstitialAd(true);
        Assert.Empty(Printed());
    }

    [Fact]
    public void PictureFinishesOnlyUnderTheFinishAngle()
    {
        StartOnGrid();
        Do("click Grid Button 1");
        float finishAngle = GameController.instance.rotationCenter.finishAngle;
        // Leaves the picture finishAngle + 0.5 degrees off on x, just outside the finish.
        float leftOver = TurnBack(finishAngle + 0.5f);
        Assert.DoesNotContain("Next", Screen);
        // TurnBack shows that one pixel turns rotateSpeed degrees, so this drag turns one degree
        // back toward zero and leaves finishAngle - 0.5, which finishes the picture.
        Drag(0, -System.MathF.Sign(leftOver) / GameController.instance.rotationCenter.rotateSpeed);
        Assert.Contains("Next <button>", Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Image0"));
    }

    [Fact]
    public void BackEndsPlayWithoutFinishing()
    {
        StartOnGrid();
        // Both drags come after Back, on the menu: 252 pixels across and 280 down. They must
        // neither turn the picture nor finish it.
        Do("click Grid Button 1", "click Back", "drag 500 500 752 500", "drag 500 500 500 780");
        Assert.Equal(0, PlayerPrefs.GetInt("Image0"));
        Assert.Equal(0, Quaternion.Angle(Quaternion.identity, GameController.instance.rotationCenter.transform.rotation));
    }
}
