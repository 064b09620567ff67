/*
 * Drives the whole example through its console. Each test clears PlayerPrefs, seeds saved ints,
 * and feeds clicks, drags, keys and waits to Program.Main as input lines. It then checks the
 * printed scene lines, the saved prefs and the objects left in the last scene. Run cuts the output
 * into one item per command, so test indices count commands: after ToLevel1, item 3 is the first
 * command inside level 1. The tests share static state such as PlayerPrefs, Console and
 * Time.timeScale, and parallel runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Select with no saved level loads level 1, which prints as scene 2. Win moves the lever to
    /// its top band (dy 96) and waits 8 seconds in two steps. In level 1 every ring is passed
    /// during the first wait.
    /// </summary>
    const string ToLevel1 = "click Play; click Select; ", Win = "drag Lever 0 96; wait 4; wait 4; ";

    /// <summary>Runs the example with the typed commands (split at ';') after the saved ints are set.
    /// Item 0 is what the start printed, item k what command k printed, ending with its screen line;
    /// the last item is what quitting printed.</summary>
    static List<string> Run(string commands, bool android = false, params (string key, int value)[] saved)
    {
        // Clearing first keeps prefs written by an earlier test, such as levels or rateus, from
        // changing this run.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Console.SetIn(new StringReader(commands.Replace(";", "\n")));
        try { Program.Main(android ? new[] { "--android" } : new string[0]); }
        finally { Console.SetOut(console); }
        // Item 0 collects the start output. Each line beginning with "scene " closes the current
        // item, so the next command's output opens a new one. For "click Play", item 1 ends with
        // "scene 1: ..." and item 2 holds what quitting printed.
        var printed = new List<string> { "" };
        foreach (var line in output.ToString().Split('\n'))
        {
            // Split drops the '\n', so it is added back; multi-line Contains checks, such as the
            // Android start sequence, rely on it.
            printed[printed.Count - 1] += line + "\n";
            if (line.StartsWith("scene ")) printed.Add("");
        }
        return printed;
    }

    /// <summary>
    /// Reads from whatever scene the last Run left loaded, so it only has meaning right after a
    /// Run.
    /// </summary>
    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void PlayLoadsLevelSelection() => Assert.Contains("scene 1:", Run("click Play")[1]);

    [Fact]
    public void MoreAppsAndFeedbackReachOutside()
    {
        var run = Run("click MoreApps; click FeedBack");
        Assert.Contains("OpenURL " + AdNetworkID_Android.MORE_APPS_URL, run[1]);
        Assert.Contains("Android com.fenrevel.emailcompose.EmailActivity.sendEmail(Feedback, com.publisher.flightgame, 1.0, support@publisher.example)", run[2]);
    }

    [Fact]
    public void RateUsShowsOnEverySecondReturnUntilYes()
    {
        const string back = "click Play; click Select; click Pause; click PauseMainMenu; ";
        // Items 1-4 and 5-8 are two returns, and only the second shows RateUs. Clicking Play at
        // item 9 stays on scene 0 while the dialog is up. No at 10 restarts the count, which shows
        // it again at 18, and Yes at 19 stops it, leaving rateus at 3.
        var run = Run(back + back + "click Play; click No; " + back + back + "click Yes; " + back);
        Assert.DoesNotContain("RateUs", run[4]);
        Assert.Contains("scene 0:  Background  Play  MoreApps  FeedBack  RateUs  Yes  No", run[8]);
        Assert.Contains("scene 0:", run[9]);
        Assert.DoesNotContain("RateUs", run[10] + run[14]);
        Assert.Contains("RateUs", run[18]);
        Assert.Contains("OpenURL market://details?id=com.publisher.flightgame", run[19]);
        Assert.DoesNotContain("RateUs", run[19] + run[23]);
        Assert.Equal(3, PlayerPrefs.GetInt("rateus"));
    }

    [Fact]
    public void AdsAndFlurryRunOnAndroidOnly()
    {
        // Item 1 is the Escape key, items 2-5 go into level 1 and back to the menu, and item 6 is
        // quitting.
        var android = Run("key Escape; " + ToLevel1 + "click Pause; click PauseMainMenu", true);
        Assert.Contains("AdMob: show banner\nFlurry: start session FLURRY_API_KEY\nAndroid com.unity.exitdialog.MainActivity.instance()\nAndroid com.unity.exitdialog.MainActivity.CreateExitDialog()", android[0]);
        Assert.Contains("AdMob: show interstitial\nAndroid com.unity.exitdialog.MainActivity.ShowExitDialog()", android[1]);
        Assert.Contains("AdMob: show interstitial", android[5]);
        Assert.Equal(0, PlayerPrefs.GetInt("ad_flag"));
        Assert.Contains("Flurry: log event End Of Session\nFlurry: end session", android[6]);
        // The desktop run still prints the session end on quit (item 2), but never starts one.
        var desktop = Run("key Escape");
        Assert.DoesNotContain("AdMob", desktop[0] + desktop[1]);
        Assert.DoesNotContain("Flurry: start", desktop[0]);
        Assert.Contains("Flurry: end session", desktop[2]);
    }

    [Fact]
    public void LevelSelectionLocksPointsAndLoads()
    {
        // Level2 is locked, so clicking it shows no Pointer, and Select loads level 1. Scenes are
        // numbered level + 1.
        var first = Run("click Play; click Level2; click Select");
        Assert.Contains("Level1  Level2  Lock2  Level3  Lock3", first[1]);
        Assert.DoesNotContain("Pointer", first[2]);
        Assert.Contains("scene 2:", first[3]);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));

        // With levels 3, Level3 is open and Level4 is locked. After 0.7 seconds the Pointer sits
        // over Level3 and is turned so that its up is +x.
        var run = Run("click Play; click Level1; click Level3; wait 0.7", false, ("levels", 3));
        Assert.Contains("Level3  Level4  Lock4", run[1]);
        Assert.DoesNotContain("Lock3", run[1]);
        Assert.Contains("Pointer", run[2]);
        Assert.Equal(At("Level3").x, At("Pointer").x, 3);
        Assert.Equal(1, GameObject.Find("Pointer").transform.rotation.up.x);
        Assert.Contains("scene 4:", Run("click Play; click Level3; click Select", false, ("levels", 3))[3]);
    }

    [Fact]
    public void BackReturnsToTheMenuAfterHalfASecond()
    {
        // The scene stays at 1 when Back is clicked and only switches to the menu at the 0.5
        // second wait.
        var run = Run("click Play; click Back; wait 0.5");
        Assert.Contains("scene 1:", run[2]);
        Assert.Contains("scene 0:", run[3]);
    }

    /// <summary>
    /// Dragging Level5 left by 200 pans x to 2, and Level7 left by 540 pans it to 4. Rightward or
    /// downward drags leave 0, and a second drag from Level9 keeps 2, on desktop and Android alike.
    /// </summary>
    [Theory]
    [InlineData("drag Level5 -200 0", false, 2)]
    [InlineData("drag Level5 -200 0", true, 2)]
    [InlineData("drag Level7 -540 0", false, 4)]
    [InlineData("drag Level5 200 0", false, 0)]
    [InlineData("drag Level1 0 -200", false, 0)]
    [InlineData("drag Level5 0 -200", false, 0)]
    [InlineData("drag Level5 -200 0; drag Level9 -200 0", false, 2)]
    [InlineData("drag Level5 -200 0; drag Level9 -200 0", true, 2)]
    public void DragInsideTheRectanglePansTheCamera(string drag, bool android, float x)
    {
        Run("click Play; " + drag, android);
        // Comparing ToString output rounds both vectors to one decimal, so any x that formats as
        // 2.0 passes.
        Assert.Equal(new Vector3(x, 1, -10).ToString(), Camera.main.transform.position.ToString());
    }

    [Fact]
    public void LevelTitleSlidesInAndOut()
    {
        // Item 3 is the 2.5 second wait. The title has slid to x 7.06, and by 5.1 seconds it has
        // moved on to 20.9.
        var run = Run(ToLevel1 + "wait 2.5");
        Assert.Contains("Names=l1", run[3]);
        Assert.Equal(7.06f, At("Names").x, 2);
        Run(ToLevel1 + "wait 5.1");
        Assert.Equal(20.9f, At("Names").x, 2);
    }

    [Theory]
    [InlineData(0, 0.8f)]
    [InlineData(5, 0.81f)]
    [InlineData(30, 0.84f)]
    [InlineData(40, 0.86f)]
    [InlineData(60, 0.89f)]
    [InlineData(80, 0.90f)]
    [InlineData(96, 0.94f)]
    public void LeverHeightPicksTheSpeedBand(int dy, float pitch)
    {
        // Higher lever drags pick higher speed bands, seen as the flight camera's engine pitch,
        // from 0.8 at rest to 0.94 at dy 96.
        Run(ToLevel1 + "drag Lever 0 " + dy);
        Assert.Equal(pitch, GameObject.Find("FlightCamera").GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void LeverBackDownStopsThePlane()
    {
        // The plane moves while the lever is up, so z is above 0. Five more seconds with the lever
        // down leave z unchanged and no ring passed.
        Run(ToLevel1 + "drag Lever 0 96; drag Lever 0 -96");
        float stopped = At("Plane").z;
        Assert.Contains("Rings \"0 / 3\"", Run(ToLevel1 + "drag Lever 0 96; drag Lever 0 -96; wait 5")[5]);
        Assert.Equal(stopped, At("Plane").z);
        Assert.True(stopped > 0);
    }

    [Fact]
    public void PassingEveryRingWinsAndUnlocksTheNextLevel()
    {
        // Item 4 is the first 4 second wait, where the third ring is passed. Item 5 shows the
        // completion dialog with 3 seconds and 1000 money, and Next loads scene 3 (level 2).
        var run = Run(ToLevel1 + Win + "click Next");
        Assert.Contains("Rings \"3 / 3\"  Pause  CameraButton  Lever  Plane", run[4]);
        Assert.Contains("GameDialog=LevelComplete  MainMenu  Restart  Next  TimeScore \"3 Sec\"  MoneyScore \"1000\"", run[5]);
        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        Assert.Contains("scene 3:", run[6]);
    }

    [Fact]
    public void WinRulesForUnlockScoreAndNext()
    {
        // Replaying level 1 adds 1000 to the saved score of 1000 and leaves levels at 2.
        var replay = Run(ToLevel1 + Win, false, ("levels", 2), ("Score", 1000));
        Assert.Contains("MoneyScore \"2000\"", replay[5]);
        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        // Panning left by 300 brings Level10 in reach. Winning the last level offers no Next,
        // raises levels to 11 and leaves time stopped.
        var last = Run("click Play; drag Level5 -300 0; click Level10; click Select; " + Win, false, ("levels", 10));
        Assert.Contains("scene 11:", last[4]);
        Assert.Contains("GameDialog=LevelComplete  MainMenu  Restart  TimeScore", last[7]);
        Assert.Equal(11, PlayerPrefs.GetInt("levels"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CountdownEndsInTimesUp()
    {
        // At 99.5 seconds the display reads 1, and the 100 second limit then ends the level with
        // the escape dialog. Restart clears the dialog.
        var run = Run(ToLevel1 + "wait 99.5; wait 3; click Restart");
        Assert.Contains("TimerDisplay \"1\"", run[3]);
        Assert.Contains("GameDialog=ThiefEscaped  MainMenu  Restart  TimeScore \"100 Sec\"  MoneyScore \"0\"", run[4]);
        Assert.DoesNotContain("GameDialog", run[5]);
        var timer = GameObject.Find("TimerGame").GetComponent<Timer>();
        timer.Decrement(10);
        Assert.Equal(10, timer.GetElapsedTime());
    }

    [Fact]
    public void HittingTheTowerExplodesThePlane()
    {
        // In level 2 the plane passes two rings and hits the tower. The plane is replaced by an
        // explosion, and the flight camera is left tilted slightly down.
        var run = Run("click Play; click Level2; click Select; drag Lever 0 96; wait 5", false, ("levels", 2));
        Assert.Contains("Rings \"2 / 3\"", run[5]);
        Assert.Contains("GameDialog=CivilianKilled  MainMenu  Restart  TimeScore", run[5]);
        Assert.Contains("Tower  Explosion(Clone)=Explosion", run[5]);
        Assert.DoesNotContain("Plane", run[5]);
        Assert.Equal(-0.03f, GameObject.Find("FlightCamera").transform.rotation.forward.y, 2);
    }

    [Fact]
    public void PauseResumeCameraAndRestart()
    {
        // While paused, the 5 second wait leaves the timer at 99, and 2 seconds after Resume it
        // reads 97. The camera button toggles InsideCamera on at item 8 and off at item 9, and
        // does nothing while paused at item 11. PauseRestart reloads scene 2 with time running
        // again.
        var run = Run(ToLevel1 + "wait 1.5; click Pause; wait 5; click Resume; wait 2; click CameraButton; click CameraButton; click Pause; click CameraButton; click PauseRestart");
        Assert.Contains("TimerDisplay \"99\"", run[3]);
        Assert.Contains("TimerDisplay \"99\"  Rings \"0 / 3\"  Pause  CameraButton  Lever  PauseDialog  Resume  PauseRestart  PauseMainMenu", run[5]);
        Assert.DoesNotContain("PauseDialog", run[6]);
        Assert.Contains("TimerDisplay \"97\"", run[7]);
        Assert.Contains("InsideCamera", run[8]);
        Assert.DoesNotContain("InsideCamera", run[9] + run[11]);
        Assert.Contains("scene 2:  TimerDisplay \"\"", run[12]);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelAdsRunOnAndroid()
    {
        // Banner hide and show follow Select, Pause and Resume at items 2-4, and reaching 3/3 at
        // item 6 shows Chartboost. Restart at item 8 shows an AdMob interstitial, and Next at item
        // 12 loads a LeadBolt one. Pausing on desktop prints no AdMob line.
        var run = Run(ToLevel1 + "click Pause; click Resume; " + Win + "click Restart; " + Win + "click Next", true);
        Assert.Contains("LeadBolt: load alert", run[1]);
        Assert.Contains("AdMob: hide banner", run[2]);
        Assert.Contains("AdMob: show banner", run[3]);
        Assert.Contains("AdMob: hide banner", run[4]);
        Assert.Contains("Chartboost: show interstitial at Default", run[6]);
        Assert.Contains("AdMob: show interstitial", run[8]);
        Assert.Contains("LeadBolt: load interstitial", run[12]);
        Assert.DoesNotContain("AdMob", Run(ToLevel1 + "click Pause")[3]);
    }
}
