using System.IO;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a data folder of the test's own, and reads the screen.
/// </summary>
static class Game
{
    static Game()
    {
        // The engine logs a script's exception and goes on; a test fails on it instead.
        Application.logMessageReceived += (condition, stackTrace, type) => {
            if (type == LogType.Exception) {
                throw new System.InvalidOperationException(condition + "\n" + stackTrace);
            }
        };
    }

    public static string Start(string folder = null)
    {
        Player.Reset();
        Application.persistentDataPath = folder ?? Directory.CreateTempSubdirectory("cargame").FullName;
        StartScene.Build();
        return Application.persistentDataPath;
    }

    public static string Text(string path)
    {
        return Player.Find(path).GetComponent<Text>().text;
    }

    public static bool Shown(string path)
    {
        GameObject obj = Player.Find(path);
        return obj != null && obj.activeInHierarchy;
    }

    public static int Currency(CurrencyID id)
    {
        return MyGame.data.GetCurrency(id);
    }

    /// <summary>
    /// Taps through a chest show until its popup closes; returns the cards' counts in order.
    /// </summary>
    public static System.Collections.Generic.List<string> OpenChestShow()
    {
        System.Collections.Generic.List<string> cards = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 10; i++) {
            Player.Wait(0.5f);
            if (!Shown("Popup_ChestShow")) {
                break;
            }
            cards.Add(Text("ChestShow/Card/Count"));
            Player.Click("Popup_ChestShow/Button_Any");
        }
        Assert.False(Shown("Popup_ChestShow"));
        return cards;
    }
}
