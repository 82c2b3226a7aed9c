// The host's part, as Unity would play it: builds the start scene's objects, then runs the player
// (frames, clicks and the screen) on typed commands. It holds no game logic.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Host;

public static class StartScene
{
    /// <summary>
    /// The start scene's objects in the order Unity loads them; MyGame comes last.
    /// </summary>
    public static void Build()
    {
        new GameObject("UIManager").AddComponent<UIManager>();
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ChestShow")).name = "ChestShow";
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ModelShow")).name = "ModelShow";
        new GameObject("UnityAdsManager").AddComponent<UnityAdsManager>();
        new GameObject("MyGame").AddComponent<MyGame>();
        Player.Frame(2);
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        StartScene.Build();
        Console.WriteLine(Player.Show());

        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            try {
                switch (command) {
                    case "":
                        break;
                    case "click":
                        Player.Click(argument);
                        break;
                    case "hold":
                        Player.Hold(argument);
                        break;
                    case "release":
                        Player.Release(argument);
                        break;
                    case "wait":
                        Player.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        Console.WriteLine(Player.Show());
                        break;
                    case "quit":
                        return;
                    default:
                        Console.WriteLine("unknown command: " + command + " (click, hold, release PATH; wait SECONDS; show; quit)");
                        break;
                }
            } catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
