using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the saved settings are one per process, as on a device.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with its log kept for the test.</summary>
static class Play
{
    public static StringWriter log;

    public static void Start(bool debugBuild = true, bool keepSave = false)
    {
        Host.Reset();
        if (!keepSave) PlayerPrefs.DeleteAll();
        Debug.isDebugBuild = debugBuild;
        Console.SetOut(log = new StringWriter());
        GameScene.Build();
        GameScene.Run(0.1f);
    }

    /// <summary>A start with the debug menu opened: the hold, then the debug button.</summary>
    public static void Open()
    {
        Start();
        GameScene.Hold();
        Assert.True(GameScene.Tap("DEBUG"));
        GameScene.Run(0.1f);
    }

    public static void Tap(string label)
    {
        Assert.True(GameScene.Tap(label), label);
        GameScene.Run(0.1f);
    }
}
