// The start: makes the scene the store talks to and opens the store as the game's store button
// would, then plays the host's part: one command a line (click NAME, key Escape, wait SECONDS),
// a frame after each, and the printed screen.
// Arguments: SCENE TAB [tutorial] [Chinese] [Attack|Defend]
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Reads commands until standard input ends, and after every command, even an unrecognised one,
    /// advances at least one frame unless a wait rounds to zero, then prints the screen.
    /// </summary>
    public static void Main(string[] args)
    {
        Open(args);
        Host.Frame();
        Console.Write(Host.Screen());
        for (string line; (line = Console.ReadLine()) != null; )
        {
            // Splits at the first space only, so a button name may contain spaces; click, key and
            // wait all need that second part.
            string[] command = line.Trim().Split(' ', 2);
            // The click fires before the frame, so the printed screen already shows one Update
            // after it.
            if (command[0] == "click")
                Host.Click(command[1]);
            // Seconds become whole frames, truncated: wait 1 at FrameTime 0.1 gives 10 frames,
            // wait 0.05 gives none.
            int frames = command[0] == "wait" ? (int)(float.Parse(command[1]) / Host.FrameTime) : 1;
            for (int i = 0; i < frames; i++)
                Host.Frame(command[0] == "key" ? Enum.Parse<KeyCode>(command[1]) : KeyCode.None);
            Console.Write("---\n" + Host.Screen());
        }
    }

    public static UIStoreMenu Open(params string[] args)
    {
        // Must come first: it empties the scene and drops the cached saved game, so objects made
        // earlier would not be in the scene.
        Host.LoadScene(args[0]);
        // Options are whole arguments found in any position; with both Attack and Defend, Attack
        // wins.
        LocalizationManager.CurrentLanguage = args.Contains("Chinese") ? "Chinese" : "English";
        UIStoreHeroes.IsUnlockingTutorial = args.Contains("tutorial");
        MainController.worldScreen = args.Contains("Attack") ? WorldScreen.Attack : args.Contains("Defend") ? WorldScreen.Defend : WorldScreen.Main;

        GameObject gameController = new GameObject("GameController") { tag = "GameController" };
        MainController mainController = null;
        UIMapController uiMapController = null;
        // Any scene other than MainScene gets the map's controller. AddComponent runs Awake at
        // once, so the saved characters are loaded before the store is initialized.
        if (args[0] == "MainScene")
        {
            mainController = gameController.AddComponent<MainController>();
            UIController uiController = gameController.AddComponent<UIController>();
            // Parented under GameController, so the counters show on the printed screen.
            uiController.textGems = Label(gameController, "Gems");
            uiController.textUpgradeHeroes = Label(gameController, "UpgradeHeroes");
            gameController.AddComponent<UpgradesController>();
        }
        else
        {
            uiMapController = gameController.AddComponent<UIMapController>();
            uiMapController.textGems = Label(gameController, "Gems");
            uiMapController.textNotifications = Label(gameController, "Notifications");
        }
        SfxUIController sfxUIController = new GameObject("SfxUI").AddComponent<SfxUIController>();

        // The store button's part
        Touch_Battle.IsWindowBigOpen = true;
        Touch_Battle.IsWindowSmallOpen = false;
        Touch_Map.IsWindowOpen = true;
        UIStoreMenu uiStoreMenu = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/WindowStore/CanvasStore"))).GetComponent<UIStoreMenu>();
        // args[1] is parsed as the starting tab's index; only one of mainController and
        // uiMapController is non-null, depending on the scene.
        uiStoreMenu.Initialize(int.Parse(args[1]), mainController, uiMapController, sfxUIController, gameController.AddComponent<CardsController>());
        return uiStoreMenu;
    }

    /// <summary>
    /// Gives an empty Text, found on the printed screen by its name.
    /// </summary>
    static Text Label(GameObject parent, string name)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        text.transform.SetParent(parent.transform);
        return text;
    }
}
