/*
 * Walks the game from launch through the menus, one mission and back home, calling the scripts'
 * button methods directly and advancing time through Run, which steps the host one frame at a
 * time. After each action, Main runs enough frames for scene loads, Start and coroutines to
 * happen. Show then prints the scene, the time scale, which watched objects are active, the timer,
 * the unlocked missions and the Android calls made since the previous Show.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the game as a player would, doing the engine's part through the stand-in's host side,
/// and prints each step with what the scripts changed.
/// </summary>
public static class Program
{
    public const float Frame = 0.02f;
    static readonly string[] Watched =
    {
        "MainPanel", "PannelLoading", "PausePannel", "completePannel", "failPannel", "KGFMap", "Controls",
    };
    /// <summary>
    /// Count of AndroidSide.Calls already printed, so each Show lists only the new ones.
    /// </summary>
    static int callsShown;

    public static int Main()
    {
        // Set before the first scene is built, since any CallStatic<T> for these names reads them
        // from then on; an unset name answers default(T).
        AndroidSide.Answers["AdSwitch"] = 1;
        AndroidSide.Answers["HbSwitch"] = 0;
        AndroidSide.Channel = "example";
        Scenes.Register();
        EngineHost.LoadFirstScene();
        Run(2f);
        Show("First launch: the main menu opens at once");

        Object.FindObjectOfType<MainMenu>().btnPlay();
        // A load asked for by a button waits for the start of the next Step, so one frame must
        // pass before Show sees the new scene.
        Run(Frame);
        Show("Play: the level selection");

        Object.FindObjectOfType<_LevelSelection>().LoadLevel(2);
        Run(2f);
        Show("LoadLevel(2): Mission1, 2 s in");

        GameManager manager = Object.FindObjectOfType<GameManager>();
        manager.AllPannelButtons("p");
        Run(1f);
        Show("Pause \"p\", 1 s later");
        manager.AllPannelButtons("ru");
        Run(Frame);
        Show("Resume \"ru\"");

        GameObject player = EngineHost.Find("PlayerCar");
        GameObject enemy = EngineHost.Find("EnemyCar");
        RCC_AICarController enemyAI = enemy.GetComponent<RCC_AICarController>();
        Console.WriteLine("   enemy AI " + (enemyAI.enabled ? "awake" : "asleep") + " at " + Distance(player, enemy));
        // The player moves 1 unit toward the enemy, which starts at z 150, each frame until some
        // script enables the AI; nothing else ends this loop.
        while (!enemyAI.enabled)
        {
            player.transform.position += new Vector3(0f, 0f, 1f);
            Run(Frame);
        }
        Show("The cars close in: the enemy's AI wakes at " + Distance(player, enemy));

        player.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        Run(Frame);
        Show("The player's car enters the enemy's trigger");

        manager.AllPannelButtons("h");
        Run(Frame);
        Show("Home \"h\"");
        Run(5f);
        Show("5 s later");

        Object.FindObjectOfType<MainMenu>().btnPlay();
        Run(Frame);
        Show("Play: the level selection again");
        return 0;
    }

    static float Distance(GameObject a, GameObject b)
    {
        return Vector3.Distance(a.transform.position, b.transform.position);
    }

    public static void Run(float seconds)
    {
        // The half-frame margin absorbs float drift in t: Run(0.02f) takes one step and stops at t
        // 0.02, which is not below 0.01, and Run(1f) takes 50 steps.
        for (float t = 0f; t < seconds - Frame / 2; t += Frame)
        {
            EngineHost.Step(Frame);
        }
    }

    static void Show(string step)
    {
        Console.WriteLine("== " + step);
        Console.WriteLine("   scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
        // Range(2, 9) gives LockImage2 to LockImage10; names missing from the current scene drop
        // out as null.
        GameObject[] present = Watched.Concat(Enumerable.Range(2, 9).Select(n => "LockImage" + n)).Select(EngineHost.Find).Where(go => go != null).ToArray();
        Console.WriteLine("   shown: " + string.Join(" ", present.Where(go => go.activeSelf).Select(go => go.name)));
        Console.WriteLine("   hidden: " + string.Join(" ", present.Where(go => !go.activeSelf).Select(go => go.name)));
        GameObject timer = EngineHost.Find("Timer");
        if (timer != null)
        {
            Console.WriteLine("   timer " + timer.GetComponent<UnityEngine.UI.Text>().text);
        }
        Console.WriteLine("   unlocked: " + string.Join(" ", Enumerable.Range(2, 9).Select(n => "Mission" + n).Where(key => PlayerPrefs.GetInt(key) == 1)));
        Console.WriteLine("   Android calls: " + string.Join("; ", AndroidSide.Calls.Skip(callsShown)));
        callsShown = AndroidSide.Calls.Count;
    }
}
