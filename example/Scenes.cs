using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list and each scene's objects, as the engine's scenes would hold them. Blank
/// GameObjects stand for panels and art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.AddScene("_MainMenu", MainMenuScene);
        EngineHost.AddScene("_LevelSelection", LevelSelectionScene);
        for (int n = 1; n <= 10; n++)
        {
            EngineHost.AddScene("Mission" + n, MissionScene);
        }
    }

    public static GameObject Blank(string name, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject();
        go.name = name;
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// An object holding the script, each of whose GameObject and Transform fields is a blank
    /// object of the field's name, as the scene sets them. Panels start hidden.
    /// </summary>
    public static T Add<T>(string tag = "Untagged") where T : Component
    {
        T script = Blank(typeof(T).Name, true, tag).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, Blank(field.Name, !field.Name.EndsWith("Pannel")));
            }
            if (field.FieldType == typeof(Transform))
            {
                field.SetValue(script, Blank(field.Name).transform);
            }
        }
        return script;
    }

    static void MainMenuScene()
    {
        MainMenu menu = Blank("MainMenu").AddComponent<MainMenu>();
        menu.MainPanel = Blank("MainPanel", false);
        menu.PannelLoading = Blank("PannelLoading", false);
    }

    static void LevelSelectionScene()
    {
        _LevelSelection selection = Blank("LevelSelection").AddComponent<_LevelSelection>();
        selection.PannelLoading = Blank("PannelLoading", false);
        for (int n = 2; n <= 10; n++)
        {
            typeof(_LevelSelection).GetField("LockImage" + n).SetValue(selection, Blank("LockImage" + n));
        }
    }

    // The map, controls, lights and health bar start shown.
    static void MissionScene()
    {
        GameManager manager = Add<GameManager>();
        manager.timer = 180f;
        manager.timerText = Blank("Timer").AddComponent<Text>();

        GameObject enemy = Blank("EnemyCar", true, "Enemy");
        enemy.transform.position = new Vector3(0f, 0f, 150f);
        enemy.AddComponent<Collider>();
        enemy.AddComponent<RCC_AICarController>();

        GameObject player = Blank("PlayerCar", true, "Player");
        player.AddComponent<Collider>();
        CarMovement car = player.AddComponent<CarMovement>();
        car.player = player;
        car.enemyCar = enemy;
        car.CompletePannel = manager.completePannel;
        car.Controls = manager.Controls;
        car.KGFMap = manager.KGFMap;
        car.FailPAnnel = manager.failPannel;
    }
}
