/*
 * Tests the debug menu through debugManager: the three-second hold that shows the debug button,
 * the DEBUG toggle, the rows it lists and their effects, the error window, and what carries over
 * between starts. Most tests call Play.Open to reach the open menu and then press rows by their
 * label text with Play.Tap, which also lets 0.1 s of game time pass. Stat lines are read from Text
 * components found by object name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugMenuTests
{
    static debugManager debug { get { return debugManager.instance; } }

    /// <summary>
    /// Returns null when no object has that name, so an Assert.Null on the result checks that the
    /// object is absent.
    /// </summary>
    static string Shown(string name) { return GameObject.Find(name)?.GetComponent<Text>().text; }

    [Fact]
    public void HoldingThreeSecondsShowsThenHidesTheDebugButtonAndText()
    {
        Play.Start();
        Assert.False(debug.debugButton.activeSelf);
        // Every hold flips the visibility, so a second hold hides both objects again.
        GameScene.Hold();
        Assert.True(debug.debugButton.activeSelf && debug.debugText.activeSelf);
        GameScene.Hold();
        Assert.False(debug.debugButton.activeSelf || debug.debugText.activeSelf);
    }

    [Fact]
    public void DebugButtonTogglesTheMenuAndTheCountsShow()
    {
        Play.Start();
        // Tap reports false when no element with that label can be tapped, here because the hold
        // has not happened yet.
        Assert.False(GameScene.Tap("DEBUG"));
        GameScene.Hold();
        Play.Tap("DEBUG");
        Assert.NotNull(GameObject.Find("Scroll View"));
        menuStatusManager.instance.popupOpenCount = 2;
        menuStatusManager.instance.menuOpenCount = 1;
        // The counters only reach the text after a frame has run.
        GameScene.Run(0.1f);
        Assert.Equal("POP : 2 MENU : 1", Shown("MenuCount"));
        Play.Tap("DEBUG");
        Assert.Null(GameObject.Find("Scroll View"));
    }

    [Fact]
    public void DebugBuildListsTheRowsAndOtherBuildsHideTheCanvas()
    {
        Play.Open();
        // A debug build lists 18 function rows.
        Assert.Equal(18, UnityEngine.Object.FindObjectsOfType<debugFunctionViewObserver>().Length);

        Play.Start(debugBuild: false);
        Transform canvas = debug.debugButton.transform.parent;
        // Outside debug builds the whole debug canvas is inactive and its list is empty, so a hold
        // cannot bring the button back.
        Assert.False(canvas.gameObject.activeSelf);
        Assert.Empty(canvas.GetChild(0).GetChild(0).GetComponent<DebugFunctionListCreator>().debugFunctions);
        GameScene.Hold();
        Assert.False(GameScene.Tap("DEBUG"));
    }

    [Fact]
    public void CounterRowsRaiseTheirCounters()
    {
        Play.Open();
        Play.Tap("お金+10000");
        Play.Tap("ガチャコイン+100");
        Play.Tap("虹の玉+1");
        Assert.Equal(10000, GameManager.instance.money);
        Assert.Equal(100, GameManager.instance.gachaCoin);
        Assert.Equal(1, rainbowManager.instance.rainbowBall);
    }

    [Fact]
    public void FiveTimesSpeedRunsGameTimeFiveTimesFaster()
    {
        Play.Open();
        Play.Tap("進行度の表示");
        Play.Tap("5倍速モード");
        TimeSpan before = TimeSpan.Parse(Shown("PlayTime"));
        GameScene.Run(2);
        // Two seconds of run time should add ten seconds to the shown play time, checked to
        // whole-second precision.
        Assert.Equal(10, (TimeSpan.Parse(Shown("PlayTime")) - before).TotalSeconds, 0);
    }

    [Fact]
    public void WorkRowRingsThePhoneAndAddsAWorkWhileThereIsRoom()
    {
        Play.Open();
        Play.Tap("おしごと+1");
        // While the book is empty, the work row adds nothing.
        Assert.Empty(workManager.instance.workList);
        Play.Tap("図鑑をフルゲット！");
        Play.Tap("おしごと+1");
        Assert.Single(workManager.instance.workList);
        // When a work is added, the phone's ringing animation object appears.
        Assert.NotNull(GameObject.Find("Game/telephonAnim/ringing"));
        workManager.instance.workMax = 1;
        Play.Tap("おしごと+1");
        // With workMax at 1, another tap cannot add a second work.
        Assert.Single(workManager.instance.workList);
    }

    [Fact]
    public void WitherRowWithersEveryCustomerOnScreen()
    {
        Play.Open();
        customerManager.instance.Entry();
        customerManager.instance.Entry();
        Play.Tap("客を枯れさせる");
        Assert.All(customerManager.instance.customerList, c => Assert.True(c.GetComponent<customer>().IsKare()));
    }

    [Fact]
    public void ReviewAndDialogRowsOpenTheirDialogs()
    {
        Play.Open();
        Play.Tap("レビュー誘導");
        Play.Tap("ダイアログテスト");
        Assert.NotNull(GameObject.Find("ReviewDialog"));
        Assert.NotNull(GameObject.Find("ConnectErrorDialog"));
    }

    [Fact]
    public void BookRowsFillTheBookAsTheStatsShow()
    {
        Play.Open();
        Play.Tap("進行度の表示");
        Play.Tap("図鑑を適当に15個埋める");
        string[] lines = { "GoodsComp", "GachaComp", "CustomerComp", "LetterComp" };
        // Each stat line reads "label : got / total"; the got values of the four lines should add
        // up to the 15 filled entries.
        Assert.Equal(15, lines.Sum(l => int.Parse(Shown(l).Split(" : ")[1].Split(" / ")[0])));
        Play.Tap("図鑑をフルゲット！");
        // After a full fill the customer line shows 26 of 26 followed by a completion time.
        Assert.StartsWith("客 : 26 / 26 00:00:", Shown("CustomerComp"));
    }

    [Fact]
    public void FeverRowsSetTheFeverMode()
    {
        Play.Open();
        Play.Tap("フィーバーモード開始");
        Assert.Equal(GameManager.FEVERMODE.NORMAL, GameManager.instance.feverMode);
        Play.Tap("ウルトラフィーバーモード開始");
        Assert.Equal(GameManager.FEVERMODE.ULTRA, GameManager.instance.feverMode);
    }

    [Fact]
    public void NotificationRowSchedulesThroughTheAndroidPlugin()
    {
        Play.Open();
        Play.Tap("ローカル通知");
        // The row schedules a notification whose logged arguments are 10 and 0.
        Assert.Contains("LocalNotification.addLocalNotification(通知のテストです, Game, 10, 0)", Play.log.ToString());
    }

    [Fact]
    public void StatsAndAutoPlayRowsOpenTheWindowAndAutoActionWaitsSixSeconds()
    {
        Play.Open();
        Play.Tap("進行度の表示");
        Assert.Null(GameObject.Find("Caption"));
        Play.Tap("オートプレイ(原則使用禁止!)");
        Assert.NotNull(GameObject.Find("StatsWindow/Caption"));
        // Auto actions are held back until six seconds of game time have passed, and
        // resetActionWait starts that wait again.
        Assert.False(debug.canAutoAction());
        GameScene.Run(6.1f);
        Assert.True(debug.canAutoAction());
        debug.resetActionWait();
        Assert.False(debug.canAutoAction());
    }

    [Fact]
    public void ErrorWindowShowsInDebugBuildsOnly()
    {
        Play.Start();
        debug.DispError("客数", "マイナス");
        Assert.Equal("マイナス", Shown("ErrorWindow/ErrorDescription"));
        // The same call outside a debug build leaves the error window inactive.
        Play.Start(debugBuild: false);
        debug.DispError("客数");
        Assert.False(debug.refErrorWindow.activeSelf);
    }

    [Fact]
    public void PlayTimeAndCompletionComeBackAtTheNextStart()
    {
        Play.Open();
        Play.Tap("図鑑をフルゲット！");
        GameScene.Run(2);
        string[] compTime = debug.compTime.ToArray();
        // Filling the book sets a completion flag and time for every category.
        Assert.All(debug.isComp, Assert.True);
        Host.Quit();

        Play.Start(keepSave: true);
        Assert.Equal(compTime, debug.compTime);
        Assert.All(debug.isComp, Assert.True);
        // The saved play time is expected to be at least five seconds when read back.
        Assert.True(TimeSpan.Parse(debug.refPlayTime.text).TotalSeconds >= 5);
    }
}
