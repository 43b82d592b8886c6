// The start: a development build of the game on the stand-in engine. Each argument is input:
// "hold" holds a finger on the screen for 3 seconds, any other taps the button with that label.
// After each, it prints what appeared on (+) and left (-) the screen.
// At the end the game is closed as the device closes it, so what it saves is there next time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

Debug.isDebugBuild = true;
GameScene.Build();
GameScene.Run(1);
HashSet<string> screen = GameScene.Screen();
foreach (string arg in args)
{
    Console.WriteLine("> " + arg);
    if (arg == "hold") GameScene.Hold();
    else if (!GameScene.Tap(arg)) Console.WriteLine("no button labelled " + arg + " is shown");
    GameScene.Run(1);
    HashSet<string> now = GameScene.Screen();
    foreach (string shown in now.Except(screen)) Console.WriteLine("  + " + shown);
    foreach (string gone in screen.Except(now)) Console.WriteLine("  - " + gone);
    screen = now;
}
Host.Quit();
