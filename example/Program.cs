// The start: plays the host for the game's scripts. It builds level 0, runs frames, builds each
// level the game loads, keeps the preferences in playerprefs.txt in the folder it starts from, and
// reads typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

Engine.BuildLevel = Scenes.Build;
Engine.PrefsFile = "playerprefs.txt";
Engine.LoadLevel(0);
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "frames":
                for (int n = int.Parse(words[1]); n > 0 && !Engine.HasQuit; n--)
                {
                    Engine.Frame();
                    // A moment for the game's work on the thread pool (the world board's queries),
                    // which a phone's frame would give it.
                    Thread.Sleep(1);
                }
                break;
            case "touch":
                Engine.Finger(Enum.Parse<TouchPhase>(words[1], true), Number(words[2]), Number(words[3]));
                break;
            case "click":
                Engine.Click(Number(words[1]), Number(words[2]));
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "wheel":
                Engine.Wheel(Number(words[1]));
                break;
            case "network":
                Engine.Network = Enum.Parse<Connection>(words[1], true);
                break;
            case "show":
                Console.WriteLine("level " + Engine.Level + ", screen:");
                Engine.Drawn.ForEach(control => Console.WriteLine("  " + control));
                Console.WriteLine("objects:");
                Engine.Objects.ToList().ForEach(o => Console.WriteLine("  " + Engine.Describe(o)));
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("commands: frames N | touch began|moved|stationary|ended X Y | click X Y | key escape | wheel D | network on|off|slow | show");
    }
}

static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
