using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the engine does: the build list, each scene's objects, then frames.
static class Play
{
    public const float Frame = 0.02f;

    public static void Start()
    {
        EngineHost.Reset();
        EngineHost.AddScene("_MainMenu", () =>
        {
            MainMenu menu = Blank("MainMenu").AddComponent<MainMenu>();
            menu.MainPanel = Blank("MainPanel", false);
            menu.PannelLoading = Blank("PannelLoading", false);
        });
        EngineHost.AddScene("_LevelSelection", null);
        for (int n = 1; n <= 10; n++)
        {
            EngineHost.AddScene("Mission" + n, Mission);
        }
        EngineHost.LoadFirstScene();
        EngineHost.Step(Frame);
    }

    static void Mission()
    {
        GameManager manager = Blank("GameManager").AddComponent<GameManager>();
        foreach (FieldInfo field in typeof(GameManager).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(manager, Blank(field.Name, !field.Name.EndsWith("Pannel")));
            }
        }
        manager.timer = 180f;
        manager.timerText = Blank("Timer").AddComponent<Text>();
    }

    public static GameObject Blank(string name, bool active = true)
    {
        GameObject go = new GameObject();
        go.name = name;
        go.SetActive(active);
        return go;
    }

    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Step(Frame);
    }

    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - Frame / 2; t += Frame)
        {
            EngineHost.Step(Frame);
        }
    }

    public static bool Shown(string name)
    {
        return EngineHost.Find(name).activeSelf;
    }
}
