// Plays the host for the tests the way the example does: a fresh start, the example's scene
// builder, frames, touches and clicks, and what the game prints.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static StringWriter Printed;

    public static void Boot(int level, params (string key, int value)[] prefs)
    {
        Engine.Reset();
        Engine.BuildLevel = Scenes.Build;
        Console.SetOut(Printed = new StringWriter());
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Engine.LoadLevel(level);
        Frames(1);
    }

    // The menu, past the first launch's help.
    public static void Menu(params (string key, int value)[] prefs)
    {
        Boot(0, prefs.Append(("Instructions First Time", 1)).ToArray());
    }

    public static void Frames(int count)
    {
        for (; count > 0; count--)
        {
            Engine.Frame();
        }
    }

    // Frames with time for the world board's query continuations to run on the thread pool, which
    // the test runner's own threads must not starve.
    public static void Wait(int count)
    {
        ThreadPool.SetMinThreads(16, 16);
        for (; count > 0; count--)
        {
            Engine.Frame();
            Thread.Sleep(1);
        }
    }

    public static Control Shown(string style, string text = null)
    {
        return Engine.Drawn.FirstOrDefault(c => c.style == style && (text == null || c.text == text));
    }

    public static void Click(string style, int cell = 0, int cells = 1)
    {
        Click(Shown(style), cell, cells);
    }

    public static void Click(Control control, int cell = 0, int cells = 1)
    {
        Assert.NotNull(control);
        Engine.Click(control.rect.x + control.rect.width * (cell + 0.5f) / cells, control.rect.y + control.rect.height / 2);
        Frames(1);
    }

    public static void Swipe(float x, float from, float to, TouchPhase last = TouchPhase.Ended)
    {
        Engine.Finger(TouchPhase.Began, x, from);
        Frames(1);
        Engine.Finger(TouchPhase.Moved, x, to);
        Frames(1);
        Engine.Finger(last, x, to);
        Frames(1);
    }

    public static void Tap(float x, float y)
    {
        Engine.Finger(TouchPhase.Began, x, y);
        Frames(1);
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static bool Shows(string name)
    {
        return Find(name).GetComponent<Renderer>().enabled;
    }

    public static bool Said(string text)
    {
        return Printed.ToString().Contains(text);
    }
}
