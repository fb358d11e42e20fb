using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start does: a fresh scene on empty prefs, typed commands, and what the game printed.
public abstract class Play : IDisposable
{
    /// <summary>
    /// A fresh prefs file for each test, so no test sees another's saved progress; Dispose deletes
    /// it.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "poly4u-test-" + Guid.NewGuid() + ".txt");
    readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;
    GameConfig config;

    /// <summary>
    /// The game prints ads, toasts and opened links to the console, so each test reads them here.
    /// </summary>
    protected Play() => Console.SetOut(printed);

    public void Dispose()
    {
        // Console.Out is process-wide and shared by every test, which is also why parallel runs
        // are turned off.
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected void Start(GameConfig config = null, string culture = "en-US")
    {
        // Both cultures are set because the consent screen depends on the culture, and so does
        // number formatting.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
        this.config = config ?? Scene.PlayStoreConfig();
        Launch();
    }

    // Closes the game (which saves its prefs) and starts it again.
    protected void Restart()
    {
        // Quitting first saves the prefs, so the next launch reads them back.
        Application.Quit();
        Launch();
    }

    protected void Launch()
    {
        Host.Reset(prefs);
        Scene.Build(config);
        Host.Run(1f);
    }

    // A first start through the terms, the consent screen and the tutorial to the grid.
    protected void StartOnGrid(GameConfig config = null, string culture = "en-US", string consent = "Yes")
    {
        Start(config, culture);
        Do("click Accept");
        // Only some cultures get the consent screen.
        if (Screen.Contains("Consent")) Do("click " + consent);
        Do("click Play");
    }

    protected static GameConfig Config(Action<GameConfig> change)
    {
        GameConfig config = Scene.PlayStoreConfig();
        change(config);
        return config;
    }

    protected static GameConfig ForStore(string store) => Config(c =>
    {
        // Exactly one flag is set for each named store; any other name, such as "other", leaves
        // all of them false.
        c.isPlayStore = store == "play";
        c.isAmazonApp = store == "amazon";
        c.isSamsung = store == "samsung";
        c.isHuawei = store == "huawei";
        c.isMi = store == "mi";
        c.isAptiode = store == "aptoide";
    });

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Scene.Command(command);
    }

    protected static string Screen => Host.Show();

    // What the game printed since the last call.
    protected string Printed()
    {
        string text = printed.ToString();
        // Clearing the buffer means the next call returns only new output.
        printed.GetStringBuilder().Clear();
        return text;
    }

    // Reads the puzzle's turn off the screen and drags it back: horizontally for y, then vertically for x,
    // leaving leftOver degrees of x; returns what is left.
    protected static float TurnBack(float leftOver = 0)
    {
        Match turn = Regex.Match(Screen, @"rotation x (\S+) y (\S+)");
        // The screen is parsed invariantly because in de-DE a comma is the decimal separator.
        float x = float.Parse(turn.Groups[1].Value, CultureInfo.InvariantCulture), y = float.Parse(turn.Groups[2].Value, CultureInfo.InvariantCulture);
        float speed = GameController.instance.rotationCenter.rotateSpeed;
        // The drag is the angle divided by the speed. For example, y = 30 at speed 2 is a 15-pixel
        // drag.
        Drag(y / speed, 0);
        // leftOver takes x's sign, so the turn stops short of zero on the side it started from.
        leftOver = MathF.CopySign(leftOver, x);
        Drag(0, (leftOver - x) / speed);
        return leftOver;
    }

    protected static void Drag(float dx, float dy) =>
        Do(string.Format(CultureInfo.InvariantCulture, "drag 500 500 {0} {1}", 500 + dx, 500 + dy));

    protected static void FinishPicture(int cell)
    {
        Do("click Grid Button " + cell);
        TurnBack();
        Do("click Next");
    }
}
